/*
 * Loads prefabs, scenes, shaders, typed assets and raw files through AssetManager, running each
 * load as a coroutine on one persistent host object and reporting the result through callbacks.
 * Instance creates that object lazily. Init marks it to survive scene loads and initializes
 * AssetManager before reporting completion. Each async load returns without calling either
 * callback when AssetManager gives back no request; otherwise it waits on the request, calls the
 * success or error callback, and then hands the request to AssetManager.Collect. Instantiated
 * prefabs get a PrefabAutoDestroy component that carries their bundle name.
 */
using UnityEngine;
using System.Collections;
using System;
using AssetBundles;


/// <summary>
/// 资源加载管理器
/// </summary>
public class ResourceManager : MonoBehaviour
{
    /// <summary>
    /// Both are set lazily by Instance: m_object is the host GameObject that Init passes to
    /// DontDestroyOnLoad, so Init relies on Instance having been read first.
    /// </summary>
    private static ResourceManager m_instance = null;
    static GameObject m_object;

    public void Init(Action Complete)
    {
        DontDestroyOnLoad(m_object);
        StartCoroutine(Initialize(Complete));
    }

    private IEnumerator Initialize(Action Complete)
    {
        AssetManager.SetSourceAssetBundleURL(ResourcePath.GetBaseURL());

        var request = AssetManager.Initialize(this.gameObject);

        // A null request leaves nothing to wait for, and Complete still runs in both cases.
        if (request != null)
            yield return StartCoroutine(request);
        if (Complete != null)
        {
            Complete();
        }
    }

    /// <summary>
    /// 主要用于淡出，或者爆炸神效等
    /// </summary>
    public void LoadPrefabGO(string ABName, Action<string, GameObject> OnPackCompleted, Action<string> OnPackError = null)
    {
        // Uses the bundle name as the asset name, so the prefab must be named like its bundle.
        LoadPrefabGO(ABName, ABName, OnPackCompleted, OnPackError);
    }

    public void LoadPrefabGO(string ABName, string AssetName, Action<string, GameObject> OnPackCompleted, Action<string> OnPackError = null)
    {

        string Path;
        LoadedWWW www = AssetManager.GetLoadedAssetBundle(ABName, out Path);

        // If the bundle is already loaded, the prefab is instantiated at once and OnPackCompleted
        // runs before this method returns. If GetPrefabGO returns null here, OnPackError runs
        // instead.
        if (www != null)
        {
            GameObject go = ResourceManager.Instance.GetPrefabGO(ABName, AssetName);

            if (go)
            {
                OnPackCompleted(AssetName, go);
            }
            else if (null != OnPackError)
            {
                OnPackError(AssetName);
            }
            return;
        }

        // On this path the callbacks run from the coroutine, and neither of them runs if
        // AssetManager returns no request.
        StartCoroutine(LoadPrefabGOAsync(ABName, AssetName, OnPackCompleted, false, OnPackError));


    }

    protected IEnumerator LoadPrefabGOAsync(string assetBundleName, string assetName, Action<string, GameObject> OnPackCompleted, bool needkeepbound, Action<string> OnPackError)
    {
        var request = AssetManager.LoadAssetAsync(assetBundleName, assetName, typeof(GameObject), false);

        if (request == null)
            yield break;

        yield return StartCoroutine(request);

        GameObject prefab = request.GetAsset<GameObject>();
        if (prefab != null)
        {
            GameObject go = GameObject.Instantiate(prefab) as GameObject;


            // Tags the instance with its bundle name, the same way GetPrefabGO tags its instances.
            PrefabAutoDestroy pad = go.AddComponent<PrefabAutoDestroy>();
            pad.Assetboundname = assetBundleName;

            if (OnPackCompleted != null)
                OnPackCompleted(assetName, go);
        }
        else
        {
            if (null != OnPackError)
                OnPackError(assetName);
        }

        AssetManager.Collect(request);
    }

    /// <summary>
    /// Reports whether the bundle is already loaded and holds a GameObject by that name, and logs
    /// an error on either miss; it loads the asset from the bundle at once but instantiates
    /// nothing.
    /// </summary>
    public bool IsHavePrefab(string ABName, string prefabName)
    {
        string Path;
        LoadedWWW www = AssetManager.GetLoadedAssetBundle(ABName, out Path);
        if (www == null)
        {
            Debug.LogError(ABName + " : " + Path);
            return false;
        }


        GameObject original = www.m_AssetBundle.LoadAsset<GameObject>(prefabName);
        if (original == null)
        {
            Debug.LogError(string.Format("没有加载到 ABName:{0} prefabName:{1}", ABName, prefabName));
            return false;
        }

        return true;
    }

    /// <summary>
    /// 主要用于淡出，或者爆炸神效等
    /// </summary>


    public GameObject GetPrefabGO(string ABName, string prefabName)
    {
        string Path;
        LoadedWWW www = AssetManager.GetLoadedAssetBundle(ABName, out Path);
        if (www == null)
        {
            Debug.LogError(ABName + " : " + Path);
            return null;
        }


        GameObject original = www.m_AssetBundle.LoadAsset<GameObject>(prefabName);
        if (original == null)
        {

            Debug.LogError(string.Format("没有加载到 ABName:{0} prefabName:{1}", ABName, prefabName));
            return null;
        }
        // Reached only when the prefab was found, so a failed lookup adds no retain on the
        // bundle's dependencies.
        AssetManager.AddRetainDependencies(ABName);
        // Each call returns a new instance, and the caller owns it.
        GameObject go = GameObject.Instantiate(original) as GameObject;


        PrefabAutoDestroy pad = go.AddComponent<PrefabAutoDestroy>();
        pad.Assetboundname = ABName;
        return go;

    }

    /// <summary>
    /// Loads the asset named like the bundle, but passes only the bundle name to the callbacks and
    /// instantiates nothing.
    /// </summary>
    public void LoadPrefabAB(string ABName, Action<string> OnPackCompleted, Action<string> OnPackError = null)
    {
        StartCoroutine(LoadPrefabABAsync(ABName, OnPackCompleted, OnPackError));
    }

    protected IEnumerator LoadPrefabABAsync(string assetBundleName, Action<string> OnPackCompleted, Action<string> OnPackError)
    {
        var request = AssetManager.LoadAssetAsync(assetBundleName, assetBundleName, typeof(GameObject), false);

        if (request == null)
            yield break;

        yield return StartCoroutine(request);

        GameObject prefab = request.GetAsset<GameObject>();

        if (prefab != null)
        {
            if (OnPackCompleted != null)
                OnPackCompleted(assetBundleName);
        }
        else
        {
            if (null != OnPackError)
                OnPackError(assetBundleName);
        }

        AssetManager.Collect(request);
    }

    /// <summary>
    /// The obj argument plays no part in loading; it is handed unchanged to OnSceneLoadCompleted.
    /// </summary>
    public void LoadScene(string ABName, string LevelName, bool IsAdditive, Action<object> OnSceneLoadCompleted, object obj, Action<string> OnSceneLoadError = null)
    {
        StartCoroutine(InitializeLevelAsync(ABName, LevelName, IsAdditive, OnSceneLoadCompleted, obj, OnSceneLoadError));
    }

    /// <summary>
    /// 预加载全部shader，避免拖慢游戏中的首个渲染线程
    /// </summary>
    public void PreLoadAllShader(string assetbundleName, Action<string> loadComplete, Action<string> loadErro)
    {
        StartCoroutine(LoadAllShaderAsync(assetbundleName, loadComplete, loadErro));
    }

    protected IEnumerator LoadAllShaderAsync(string assetBundleName, Action<string> OnPackCompleted, Action<string> OnPackError)
    {
        // Requested with an empty asset name and the load-all flag true, then read back with
        // GetAssets<Shader>, so only Shader assets are passed on.
        var request = AssetManager.LoadAssetAsync(assetBundleName, string.Empty, typeof(System.Object), true);

        if (request == null)
            yield break;

        yield return StartCoroutine(request);

        UnityEngine.Object[] objs = request.GetAssets<Shader>();
        AssetManager.KeepAllShader(objs);

        // Runs after the bundle's shaders are loaded, so they are among the shaders Unity warms
        // up.
        Shader.WarmupAllShaders();

        // Completion is reported whenever a request was returned, whether or not any shader was
        // found.
        if (OnPackCompleted != null)
            OnPackCompleted(assetBundleName);

        AssetManager.Collect(request);
    }

    public void LoadCommonRes<T>(string assetbundleName, string assetName, Action<string, T> loadComplete, Action<string> loadError = null) where T : UnityEngine.Object
    {
        StartCoroutine(LoadCommonResAsync(assetbundleName, assetName, loadComplete, loadError));
    }
    protected IEnumerator LoadCommonResAsync<T>(string assetBundleName, string assetName, Action<string, T> OnPackCompleted, Action<string> OnPackError) where T : UnityEngine.Object
    {
        //加载Sprite并且设置bLoadAll为True时机会缓存整个图集

        bool bLoadAll = false;
        // Only the short type name is compared: LoadCommonRes<Sprite> sets bLoadAll to true, while
        // LoadCommonRes<Texture2D> leaves it false.
        switch (typeof(T).Name)
        {
            case "Sprite":
                bLoadAll = true;
                break;
            default:
                break;
        }
        AssetBundleLoadAssetOperationFull request = null;
        request = AssetManager.LoadAssetAsync(assetBundleName, assetName, typeof(T), bLoadAll);

        if (request == null)
            yield break;

        yield return StartCoroutine(request);

        // The asset is read back by name, which matters when bLoadAll loaded more than one asset.
        T val = request.GetAsset<T>(assetName);
        if (val != null)
        {
            if (OnPackCompleted != null)
                OnPackCompleted(assetName, val);
        }
        else
        {
            if (null != OnPackError)
                OnPackError(assetName);
        }

        AssetManager.Collect(request);
    }

    protected IEnumerator InitializeLevelAsync(string sceneAssetBundle, string levelName, bool isAdditive, Action<object> OnSceneLoadCompleted, object obj, Action<string> OnSceneLoadError)
    {
        AssetBundleLoadLevelOperation request = null;
        request = AssetManager.LoadLevelAsync(sceneAssetBundle, levelName, isAdditive);

        // 场景加载好似乎不会报错，所有回调在此
        if (request == null)
        {
            // A null request is the only error path; once a request exists, completion is reported
            // after it finishes.
            if (OnSceneLoadError != null)
                OnSceneLoadError(levelName);
            yield break;
        }

        yield return StartCoroutine(request);

        if (OnSceneLoadCompleted != null)
        {
            OnSceneLoadCompleted(obj);
        }

        AssetManager.Collect(request);
    }
    // 不会自动清除,不能随便进行加载卸载
    public Shader GetShader(string shadername)
    {
        return AssetManager.GetShader(shadername);
    }
    // 不会自动清除,不能随便进行加载卸载
    public Material GetMaterial(string shadername)
    {
        return AssetManager.GetMaterial(shadername);
    }

    #region 框架暂时不使用unity WWW做资源加载
    /// <summary>
    /// These three entry points share LoadNormalResAsync and differ only in the resource type they
    /// pass.
    /// </summary>
    public void LoadBytesAsync(string flilename, Action<LoadedWWW> onloaded, Action<string> errorload = null)
    {
        StartCoroutine(LoadNormalResAsync(flilename, EResType.E_BYTES, onloaded, errorload));
    }
    public void LoadLuaAsync(string flilename, Action<LoadedWWW> onloaded, Action<string> errorload)
    {
        StartCoroutine(LoadNormalResAsync(flilename, EResType.E_LUA, onloaded, errorload));
    }

    public void LoadTexture(string filename, Action<LoadedWWW> onloaded, Action<string> errorload)
    {
        StartCoroutine(LoadNormalResAsync(filename, EResType.E_TEXTURE, onloaded, errorload));
    }
    protected IEnumerator LoadNormalResAsync(string name, EResType t, Action<LoadedWWW> onloaded, Action<string> errload)
    {
        NormalResOperation request = null;
        request = AssetManager.LoadNormalAssetAsync(name, t);

        if (request == null)
            yield break;

        yield return StartCoroutine(request);

        NormalResOperation res = (request as NormalResOperation);

        if (res.m_loaded != null)
        {
            // The callback runs before the unload below, so for bytes and Lua it is the place to
            // read the loaded data; textures are not unloaded here.
            if (onloaded != null)
                onloaded.Invoke(res.m_loaded);

            //手动释放资源的一方只有代码数值，非资源
            if (t == EResType.E_BYTES || t == EResType.E_LUA)
                AssetBundles.AssetManager.UnloadNormalRes(name);
        }
        else
        {
            if (errload != null)
                errload.Invoke(name);
        }

        AssetManager.Collect(res);
    }
    #endregion
    public static ResourceManager Instance
    {
        get
        {
            // The first read creates a GameObject named ResourceManager and adds this component to
            // it; later reads return the same component.
            if (m_instance == null)
            {
                m_object = new GameObject("ResourceManager");
                m_instance = m_object.AddComponent(typeof(ResourceManager)) as ResourceManager;
            }
            return m_instance;
        }
    }
}
