using AssetBundles;
using Debug = LogHelper;

using UnityEngine;
using UnityEngine.UI;

using System;

internal class UnityEngineHelper
{
    #region LoadAssetBundle
    /// <summary>
    /// The asset bundle name and the resource name are taken to be the same.
    /// </summary>
    public static void LoadAssetBundleGo(string p_res_name, Action<string, GameObject> p_callback)
    {
        LoadAssetBundleGo(p_res_name, p_res_name, p_callback);
    }

    public static void LoadAssetBundleGo(string p_ab_name, string p_res_name, Action<string, GameObject> p_callback)
    {
        ResourceManager.Instance.LoadPrefabGO(p_ab_name, p_res_name, p_callback, LoadAssetBundleError);
    }

    /// <summary>
    /// If the bundle is already loaded, the callback runs when the resource is found in it, and the
    /// given error callback when it is not. Otherwise the bundle is loaded and the given error
    /// callback is used, or the shared logging handler when none is given.
    /// </summary>
    public static void LoadAssetBundleAsset(string p_ab_name, string p_res_name, Action<string> p_callback, Action<string> p_error_callback = null)
    {
        string _loaded_ab_name = null;
        LoadedWWW www2 = AssetManager.GetLoadedAssetBundle(p_ab_name, out _loaded_ab_name);
        if (www2 != null)
        {
            if (ResourceManager.Instance.IsHavePrefab(p_ab_name, p_res_name))
            {
                p_callback(p_res_name);
            }
            else if (p_error_callback != null)
            {
                p_error_callback(p_res_name);
            }
        }
        else
        {
            if (p_error_callback == null)
            {
                ResourceManager.Instance.LoadPrefabAB(p_res_name, p_callback, LoadAssetBundleError);
            }
            else
            {
                ResourceManager.Instance.LoadPrefabAB(p_res_name, p_callback, p_error_callback);
            }
        }
    }

    public static void LoadAssetBundleError(string p_name)
    {
        Debug.LogError("LoadAssetBundleError: " + p_name);
    }
    #endregion LoadAssetBundle
}
