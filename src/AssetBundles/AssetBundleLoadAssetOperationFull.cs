/*
 * Loads one named asset or every asset of a type from a bundle, in an instance that Init fills and
 * Reset clears for reuse. On its first Update, the operation asks AssetManager for the loaded
 * bundle and starts the engine's async request. Because Update always returns false, AssetManager
 * does not keep it for later frames, and the request finishes by itself. Callers poll IsDone and
 * then read results through the GetAsset methods.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AssetBundles
{
    /// <summary>
    /// Loads one asset, or with loadAll every asset of a type, from a bundle that AssetManager has
    /// loaded. Update starts the bundle request; the operation is done when the request is.
    /// </summary>
    public class AssetBundleLoadAssetOperationFull : AssetBundleLoadAssetOperation
    {
        protected string m_AssetBundleName;
        protected string m_AssetName;
        protected Type m_Type;
        protected bool m_LoadAll;
        /// <summary>
        /// Filled by GetLoadedAssetBundle when the bundle is absent, and null once it is found.
        /// </summary>
        protected string m_DownloadingError;
        protected AssetBundle m_Bundle;
        protected AssetBundleRequest m_Request;

        public AssetBundleLoadAssetOperationFull()
        {
        }

        public void Init(string bundleName, string assetName, Type type, bool loadAll)
        {
            m_AssetBundleName = bundleName;
            m_AssetName = assetName;
            m_Type = type;
            m_LoadAll = loadAll;
        }

        public override void Reset()
        {
            ResetSubCount();
            m_AssetBundleName = null;
            m_AssetName = null;
            m_Type = null;
            m_LoadAll = false;
            m_DownloadingError = null;
            m_Bundle = null;
            m_Request = null;
        }

        public override bool Update()
        {
            // A request that has already started is never started twice.
            if (m_Request != null)
            {
                return false;
            }
            LoadedWWW loaded = AssetManager.GetLoadedAssetBundle(m_AssetBundleName, out m_DownloadingError);
            if (loaded == null)
            {
                return false;
            }
            m_Bundle = loaded.m_AssetBundle;
            // With loadAll, m_AssetName is not used; every asset of m_Type is requested.
            m_Request = m_LoadAll ? m_Bundle.LoadAllAssetsAsync(m_Type) : m_Bundle.LoadAssetAsync(m_AssetName, m_Type);
            return false;
        }

        public override bool IsDone()
        {
            // The operation is finished with an error only when no request was ever started. The
            // error is logged on each IsDone call.
            if (m_Request == null && m_DownloadingError != null)
            {
                Debug.LogError(m_DownloadingError);
                return true;
            }
            return m_Request != null && m_Request.isDone;
        }

        public override T GetAsset<T>()
        {
            if (m_Request == null)
            {
                return null;
            }
            if (m_LoadAll)
            {
                // Returns the first loaded asset that is a T, or null when there is none.
                return Array.Find(m_Request.allAssets, a => a is T) as T;
            }
            return m_Request.asset as T;
        }

        /// <summary>
        /// With loadAll, the asset of that name among those loaded; one the request did not list is
        /// asked of the bundle directly.
        /// </summary>
        public T GetAsset<T>(string name) where T : UnityEngine.Object
        {
            if (m_Request == null || !m_LoadAll)
            {
                return GetAsset<T>();
            }
            T found = Array.Find(m_Request.allAssets, a => a is T && a.name == name) as T;
            if (found == null && m_Bundle != null)
            {
                // This is a synchronous load straight from the bundle, used when the name was not
                // among the requested assets.
                found = m_Bundle.LoadAsset(name, typeof(T)) as T;
            }
            return found;
        }

        public T[] GetAssets<T>() where T : UnityEngine.Object
        {
            List<T> list = new List<T>();
            if (m_Request != null)
            {
                // In the single-asset case, a null asset fails the type test, so the result is an
                // empty array.
                foreach (UnityEngine.Object asset in m_LoadAll ? m_Request.allAssets : new UnityEngine.Object[] { m_Request.asset })
                {
                    if (asset is T)
                    {
                        list.Add((T)asset);
                    }
                }
            }
            return list.ToArray();
        }
    }
}
