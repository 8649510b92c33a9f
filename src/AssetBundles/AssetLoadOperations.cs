/*
 * Load operations that can be yielded from a coroutine. Each one compares the sub-loads it waits
 * for, m_needsubcount, with those already finished, m_loadedsubcount, and reports completion
 * through IsDone, which MoveNext negates. Once its sub-loads finish, NormalResOperation looks up
 * its LoadedWWW entry by name, and the level operation starts an asynchronous scene load. The
 * manifest operation stores the AssetBundleManifest on AssetManager and then unloads its bundle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine;
namespace AssetBundles
{


	public abstract class AssetLoadOperation : IEnumerator
	{
        public byte m_needsubcount = 0;
        public byte m_loadedsubcount = 0;
		public abstract void Reset();
		public abstract bool Update();

		public abstract bool IsDone();

		/// <summary>
		/// With no sub-loads registered, both counts are zero, so this is already true.
		/// </summary>
		public bool LoadFinish()
        {
            return (m_loadedsubcount >= m_needsubcount);
        }

        public void ResetSubCount()
        {
            m_needsubcount = 0;
            m_loadedsubcount = 0;
        }

		#region IEnumerator interface

		public object Current
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// A coroutine that yields this object keeps waiting while this returns true, that is until
		/// IsDone.
		/// </summary>
		public bool MoveNext()
		{
			return !IsDone();
		}
		#endregion

	}


	public abstract class AssetBundleLoadAssetOperation : AssetLoadOperation
	{
		public abstract T GetAsset<T>() where T : UnityEngine.Object;
	}


    public class NormalResOperation : AssetLoadOperation
    {
        protected string m_resname;
		protected string m_DownloadingError;
		protected AsyncOperation m_Request;
        public LoadedWWW m_loaded;


        public NormalResOperation()
        {
           
        }

        public override void Reset()
        {
            ResetSubCount();
            m_resname = null;
            m_DownloadingError = null;
            m_Request = null;
            m_loaded = null;

        }

        public void SetResName(string resname)
        {
            m_resname = resname;
        }

		/// <summary>
		/// Returning false ends updating; TryGetValue leaves m_loaded null if the name is not in
		/// the table.
		/// </summary>
		public override bool Update()
		{
			if (LoadFinish())
			{
				AssetManager.m_LoadedAssetBundles.TryGetValue(m_resname, out m_loaded);
				return false;
			}
			return !IsDone();
		}

		/// <summary>
		/// An error counts as done only while sub-loads are still outstanding; otherwise completion
		/// is just LoadFinish.
		/// </summary>
		public override bool IsDone()
		{

			if (!LoadFinish() && m_DownloadingError!=null)
			{
				return true;
			}
			
			return LoadFinish();
		}
    }


    public class AssetBundleLoadLevelOperation : AssetLoadOperation
    {
        protected string m_AssetBundleName;
		protected string m_LevelName;
		protected bool m_IsAdditive;
		protected string m_DownloadingError;
		protected AsyncOperation m_Request;

        public AssetBundleLoadLevelOperation()
        {
           
        }

        public override void Reset()
        {
            ResetSubCount();
            m_AssetBundleName = null;
            m_LevelName = null;
            m_IsAdditive = false;
			m_DownloadingError = null;
            m_Request = null;
        }

        public void Init(string assetbundleName, string levelName, bool isAdditive)
        {
            m_AssetBundleName = assetbundleName;
            m_LevelName = levelName;
            m_IsAdditive = isAdditive;
        }

        public override bool Update()
        {
            // Once the scene request exists, no second one is started, and progress is read
            // through IsDone.
            if (m_Request != null)
			{
                return false;
            }
            if (LoadFinish())
            {
			    // Additive keeps the scenes already open; Single replaces them.
			    if (m_IsAdditive)
                {
				    m_Request = SceneManager.LoadSceneAsync(m_LevelName, LoadSceneMode.Additive);
                }
                else
                {
                    m_Request = SceneManager.LoadSceneAsync(m_LevelName, LoadSceneMode.Single);
                }
                return false;
            }
            return !IsDone();
        }

        public override bool IsDone()
		{
			// Return if meeting downloading error.
			// m_DownloadingError might come from the dependency downloading.
			if (m_Request == null && m_DownloadingError != null)
			{
				Debug.LogError(m_DownloadingError);
				return true;
			}

			// Without a request and without an error, the operation is not done even if its
			// sub-loads have finished.
			return m_Request != null && m_Request.isDone;
		}
    }

    

	public class AssetBundleLoadManifestOperation : AssetBundleLoadAssetOperationFull
	{		
		public AssetBundleLoadManifestOperation(string bundleName, string assetName, System.Type type)
		{
            Init(bundleName, assetName, type, false);
        }

        public override bool Update()
		{
            base.Update();

            // Once the base request completes, the manifest asset is stored on AssetManager before
            // its bundle is unloaded; returning true keeps this operation updating until then.
            if (m_Request != null && m_Request.isDone)
            {
                AssetManager.AssetBundleManifestObject = GetAsset<AssetBundleManifest>();
                AssetManager.UnloadAssetBundle(m_AssetBundleName, false);
                return false;
            }
            return true;
		}

	}
   
}
