/*
 * Runs a loading sequence that starts when a loading notification carries an ILoader. The loader
 * becomes the current one, and a curtain panel, a general panel or no panel is shown. The previous
 * loader then unloads its items, and the current loader's items load: one scene prefab through the
 * ResourceManager, then other assets one at a time from a queue. Each finished item raises a
 * counter, which is reported as progress; when the counter equals the list size, the loader is
 * told, the curtain is lowered, and the current loader becomes the previous one. While a current
 * loader exists, new loading messages are ignored.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;
using UnityEngine.UI;
using Game;
using Game.PVE;
using Game.Loading;

internal class LoadingProxy : Proxy<LoadingProxy>
{
    /// <summary>
    /// CURTAIN_IN_TIME is the delay given to TimerManager after the curtain-in notification, before
    /// unloading or loading starts; CURTAIN_OUT_TIME likewise delays LetCurtainOutFinish after the
    /// curtain-out notification.
    /// </summary>
    protected const float CURTAIN_IN_TIME = 2.0f;
    protected const float CURTAIN_OUT_TIME = 1.0f;

    public const bool OPEN_LOADING_TRACE = false;

    //============================================================

    private ILoader m_pre_loader = null;
    /// <summary>
    /// m_cur_loader is non-null only between OnLoadingMessage and LetCurtainOutFinish, and that
    /// null check gates new loads; m_pre_loader keeps the last finished loader for unloading,
    /// Clear, IsInTrial and IsInPVE.
    /// </summary>
    private ILoader m_cur_loader = null;
    /// <summary>
    /// Number of items finished in the current load, checked against TotalLoadingCount by
    /// CheckComplete.
    /// </summary>
    private int m_loaded_count = 0;
    protected string m_cur_loading_ui = string.Empty;

    /// <summary>
    /// Created lazily by PreRender and destroyed in CheckComplete; UserPreRender returns false
    /// here, so these stay null on the shown paths.
    /// </summary>
    private GameObject m_pre_render_root = null;
    private Camera m_pre_render_camera = null;

    //============================================================

    Queue<ILoadingItemInfo> queue = new Queue<ILoadingItemInfo>();

    public LoadingProxy()
    {
    }

    /// <summary>
    /// The loading notification's Body must be the next ILoader; loading_let_curtain_out lets a
    /// loader with UseCustomCurtainFinish lower the curtain itself.
    /// </summary>
    public override void Init()
    {
        Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.loading, OnLoadingMessage, null);
        Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.loading_let_curtain_out, LoadingLetCurtainOut, null);
    }

    private void OnLoadingMessage(INotification p_notification)
    {
        // The camera background is turned on even when the request is then rejected; CheckComplete
        // turns it off.
        Main.EnableCameraBG(true);

        // A request made during a load is dropped, not queued.
        if (CurLoader != null)
        {
            LogHelper.Log("Loading is still running: " + CurLoader.GetDescription());
            return;
        }

        // A null Body reaches the null check below; a Body of another type makes this cast throw.
        ILoader t_loader = (ILoader)p_notification.Body;

        if (t_loader == null)
        {
            LogHelper.LogError("Loader is null.");
            return;
        }

        LogHelper.Log("Next Loader: " + t_loader.GetDescription());

        m_cur_loader = t_loader;
        // Resets the counter and reports start progress: 0 for a non-empty list, 1.0 for an empty
        // one.
        LoadedCount = 0;
        UpdateLoadingProgress();

        // A loader with its own UI gets no panel, so CurLoadingUIName is emptied and loading
        // continues at once.
        if (CurLoader.UseCustomUI())
        {
            CurLoadingUIName = string.Empty;
            LetCurtainInFinish(null);
        }
        else
        {
            if (CurLoader.UseCurtain())
            {
                CurLoadingUIName = GetCurtainLoadingUIName();
            }
            else
            {
                CurLoadingUIName = GetGeneralLoadingUIName();
            }

            // The panel asset shares its name with its asset bundle; LoadUICallback continues once
            // it is loaded.
            UnityEngineHelper.LoadAssetBundleAsset(CurLoadingUIName, CurLoadingUIName, LoadUICallback, null);
        }
    }

    private void LoadUICallback(string p_res_name)
    {
        // With a curtain, the panel is opened and told to close in, and work resumes after
        // CURTAIN_IN_TIME through the timer.
        if (CurLoader.UseCurtain())
        {
            GlobalFunction.OpenPanel(CurLoadingUIName);
            GlobalFunction.SendNotification(ENotificationIDs.loading_ui_let_curtain_in, null);
            TimerManager.instance.AddTimerAction(CURTAIN_IN_TIME, LetCurtainInFinish, null, false);
        }
        else
        {
            GlobalFunction.OpenPanel(CurLoadingUIName);
            LetCurtainInFinish(null);
        }
    }

    /// <summary>
    /// When a previous loader exists it unloads first, and OnExecuteUnload later starts the current
    /// load; otherwise the load starts directly with a null previous loader.
    /// </summary>
    protected void LetCurtainInFinish(object p_obj)
    {
        GlobalFunction.SendNotification(ENotificationIDs.loading_ui_let_circle_rolling, null);

        if (PreLoader != null)
        {
            PreLoader.OnStartUnload(OnExecuteUnload, CurLoader);
        }
        else
        {
            CurLoader.OnStartLoad(OnExecuteLoad, PreLoader);
        }
    }

    //============================================================

    protected ILoader PreLoader
    {
        get { return m_pre_loader; }
    }

    public ILoader CurLoader
    {
        get { return m_cur_loader; }
    }

    private int LoadedCount
    {
        get { return m_loaded_count; }
        // The value is kept even when it exceeds the total; only an error is logged.
        set
        {
            m_loaded_count = value;

            if (m_loaded_count > TotalLoadingCount)
            {
                LogHelper.LogError("LoadedCount > TotalLoadingCount: " + m_loaded_count + ", " + TotalLoadingCount);
            }
        }
    }

    private int TotalLoadingCount
    {
        // Recomputed from GetLoadList on every read, so scene prefab items count toward the total
        // too.
        get
        {
            if (CurLoader == null)
                return 0;

            List<ILoadingItemInfo> t_loading_item_list = CurLoader.GetLoadList();

            if (t_loading_item_list == null)
            {
                LogHelper.LogError("loading_item_list is null.");
                return 0;
            }

            return t_loading_item_list.Count;
        }
    }

    protected string CurLoadingUIName
    {
        get { return m_cur_loading_ui; }
        set { m_cur_loading_ui = value; }
    }

    //============================================================

    private void OnExecuteUnload()
    {
        // The previous loader runs its own unload step first, then each item it lists for
        // unloading against the next loader is unloaded.
        if (PreLoader != null)
        {
            PreLoader.OnUnload(CurLoader);
        }

        if (PreLoader != null)
        {
            List<ILoadingItemInfo> t_unload_list = PreLoader.GetUnloadList(CurLoader);

            if (t_unload_list != null)
            {
                t_unload_list.ForEach((t_item_info) =>
                {
                    t_item_info.Unload();
                });
            }
        }

        // The current loader's OnStartLoad runs one frame after the unloads.
        TimerManager.instance.AddFrameTimerAction(1, (a) =>
        {
            CurLoader.OnStartLoad(OnExecuteLoad, PreLoader);
        }, null, false);

    }

    private void OnExecuteLoad()
    {
        // SkipLoading goes straight to OnLoadComplete and bypasses CheckComplete, so
        // OnLoadABFinish is not called and the camera background stays on.
        if (CurLoader.SkipLoading)
        {
            OnLoadComplete();
            return;
        }

        List<ILoadingItemInfo> t_loading_item_list = CurLoader.GetLoadList();

        if (t_loading_item_list == null)
        {
            LogHelper.LogError("LoadingItemInfoList is null.");
            return;
        }

        ILoadingItemInfo t_scene_item_info = null;

        // Finds the scene prefab item; if there are several, an error is logged and the last one
        // wins, and only that one is loaded as a scene.
        for (int i = 0; i < t_loading_item_list.Count; i++)
        {
            ILoadingItemInfo t_loading_item_info = t_loading_item_list[i];
            if (t_loading_item_info.AssetType == LoadingAssetType.Scene_Prefab)
            {
                if (t_scene_item_info == null)
                {
                    t_scene_item_info = t_loading_item_info;
                }
                else
                {
                    LogHelper.LogError("Scene.AB already founded: " + t_scene_item_info.GetDescription() + " ==> " + t_loading_item_info.GetDescription());
                    t_scene_item_info = t_loading_item_info;
                }
            }
        }

        if (t_scene_item_info == null)
        {
            LoadNormalAsset();
        }
        else
        {
            LoadSceneAsset(t_scene_item_info);
        }
    }

    private void CheckComplete()
    {
        // Completion needs exact equality. For example, one scene plus three assets gives a total
        // of 4; the scene sets the count to 1, and each asset adds one until it reaches 4.
        if (LoadedCount == TotalLoadingCount)
        {
            if (UserPreRender())
            {
                if (m_pre_render_root != null)
                {
                    m_pre_render_root.SetActive(false);
                    GameObjectHelper.DestroyGameObject(m_pre_render_root);
                }

                m_pre_render_root = null;
                m_pre_render_camera = null;
            }

            Main.EnableCameraBG(false);

            // The loader finishes its own work, then calls OnLoadComplete.
            CurLoader.OnLoadABFinish(OnLoadComplete, PreLoader);
        }
    }

    private void OnLoadComplete()
    {
        // A loader with UseCustomCurtainFinish must later send loading_let_curtain_out itself; a
        // loader without a curtain skips the curtain-out delay.
        if (CurLoader.UseCurtain())
        {
            if (CurLoader.UseCustomCurtainFinish)
            {
                LogHelper.Log("LoadignProxy.UseCustomCurtainFinish: " + CurLoader.GetDescription());
            }
            else
            {
                LoadingLetCurtainOut(null);
            }
        }
        else
        {
            LetCurtainOutFinish(null);
        }
    }

    protected void LoadingLetCurtainOut(object p_obj)
    {
        GlobalFunction.SendNotification(ENotificationIDs.loading_ui_let_curtain_out, null);
        TimerManager.instance.AddTimerAction(CURTAIN_OUT_TIME, LetCurtainOutFinish, null, false);
    }

    protected void LetCurtainOutFinish(object p_obj)
    {
        // After this swap CurLoader is null, so new loading messages are accepted, and PreLoader
        // is the loader that just finished.
        m_pre_loader = CurLoader;
        m_cur_loader = null;

        if (PreLoader != null)
        {
            // A custom-UI loader opened no panel, so there is nothing to close. The bundle
            // unloaded is the general loading UI one, whatever name CurLoadingUIName held.
            if (PreLoader.UseCustomUI())
            {

            }
            else
            {
                GlobalFunction.ClosePanel(CurLoadingUIName);
                AssetBundles.AssetManager.UnloadAssetBundle(GetGeneralLoadingUIName(), true);
            }

            // OnLoadingFinish and the UI finish notification run one frame after the panel closes.
            TimerManager.instance.AddFrameTimerAction(1, (obj) =>
            {
                PreLoader.OnLoadingFinish();

                //通知UI
                GlobalFunction.SendNotification(ENotificationIDs.loading_ui_finish, null);
            }, null, false);
        }
    }

    //============================================================

    private void LoadSceneAsset(ILoadingItemInfo p_scene_item_info)
    {
        // Success and failure both lead on to progress update and normal assets, so a failed scene
        // does not stop the load.
        ResourceManager.Instance.LoadScene(
                              p_scene_item_info.ABName,
                              p_scene_item_info.AssetName,
                              p_scene_item_info.IsAdditive,
                              OnSceneLoadComplete, null, OnSceneLoadError
                              );
    }

    private void OnSceneLoadComplete(object p_object)
    {
        UpdateSceneLoadedProgress();
        LoadNormalAsset();
    }

    private void UpdateSceneLoadedProgress()
    {
        // Sets the count, rather than adding to it, to the number of scene prefab items,
        // duplicates included. In the example above, progress becomes 1/4 = 0.25.
        List<ILoadingItemInfo> t_loading_item_list = CurLoader.GetLoadList();

        if (t_loading_item_list == null)
        {
            LogHelper.LogError("LoadingItemInfoList is null.");
            return;
        }

        int t_already_loaded = 0;

        for (int i = 0; i < t_loading_item_list.Count; i++)
        {
            ILoadingItemInfo t_loading_item_info = t_loading_item_list[i];
            if (t_loading_item_info.AssetType == LoadingAssetType.Scene_Prefab)
            {
                t_already_loaded++;
            }
        }

        LoadedCount = t_already_loaded;
        UpdateLoadingProgress();

        // If every item is a scene prefab, the load completes here; the LoadNormalAsset call that
        // follows then enqueues nothing, and LoadNext returns.
        CheckComplete();
    }

    private void OnSceneLoadError(string p_error)
    {
        LogHelper.LogError("LoadingProxy.OnSceneLoadError( " + p_error + " )");
        UpdateSceneLoadedProgress();
        LoadNormalAsset();
    }

    //============================================================

    private void LoadNormalAsset()
    {
        List<ILoadingItemInfo> t_loading_item_list = CurLoader.GetLoadList();

        if (t_loading_item_list == null)
        {
            LogHelper.LogError("LoadingItemInfoList is null.");
            return;
        }

        // An empty list completes at once, because a count of 0 equals a total of 0.
        if (t_loading_item_list.Count == 0)
        {
            CheckComplete();
            return;
        }

        for (int i = 0; i < t_loading_item_list.Count; i++)
        {
            ILoadingItemInfo t_loading_item_info = t_loading_item_list[i];
            if (t_loading_item_info.AssetType == LoadingAssetType.Scene_Prefab)
            {
                continue;
            }
            // Scene prefab items were handled by LoadSceneAsset, so only the rest go into the
            // shared queue.
            queue.Enqueue(t_loading_item_info);
        }

        LoadNext();
    }

    /// <summary>
    /// Requests are serial: each success or error callback dequeues the next item before counting
    /// its own.
    /// </summary>
    void LoadNext()
    {
        if (queue.Count == 0)
        {
            return;
        }
        ILoadingItemInfo t_loading_item_info = queue.Dequeue();

        UnityEngineHelper.LoadAssetBundleAsset(t_loading_item_info.ABName, t_loading_item_info.AssetName, OnNormalAssetLoaded, OnNormalAssetError);

    }

    private void OnNormalAssetLoaded(string p_res_name)
    {
        // The next request is started before this asset is counted, so a load in flight never
        // leaves the queue idle.
        LoadNext();

        if (UserPreRender())
        {
            List<ILoadingItemInfo> t_loading_item_list = CurLoader.GetLoadList();

            if (t_loading_item_list == null)
            {
                LogHelper.LogError("LoadingItemInfoList is null.");
                return;
            }

            for (int i = 0; i < t_loading_item_list.Count; i++)
            {
                ILoadingItemInfo t_loading_item_info = t_loading_item_list[i];
                if (t_loading_item_info.AssetType == LoadingAssetType.Scene_Prefab)
                {
                    continue;
                }
                // Finds the list entry by asset name so that entry can be pre-rendered before it
                // counts as done.
                if (t_loading_item_info.AssetName == p_res_name)
                {
                    PreRender(t_loading_item_info);
                    return;
                }
            }
        }
        else
        {
            // Without pre-rendering, the asset counts as finished as soon as it has loaded.
            OneAssetLoadedCompletely();
        }
    }

    private void OnNormalAssetError(string p_res_name)
    {
        Debug.LogError(CommonMsgConfig.instance.GetString(1105) + p_res_name);
        // A failed asset is still counted, so the total can be reached and the load can finish.
        LoadNext();

        OneAssetLoadedCompletely();
    }

    //============================================================

    private void PreRender(ILoadingItemInfo p_item_info)
    {
        if (p_item_info == null)
        {
            LogHelper.LogError("PreRender, param is null.");
            return;
        }

        if (p_item_info.AssetType == LoadingAssetType.Scene_Prefab)
        {
            LogHelper.LogError("PreRender is Scene, return.");
            return;
        }

        // The root sits at the origin and keeps the pre-render camera and every pre-rendered
        // object under it, so one destroy in CheckComplete removes them all.
        if (m_pre_render_root == null)
        {
            m_pre_render_root = new GameObject("PreRenderRoot");
            TransformHelper.ResetLocalTransform(m_pre_render_root);
        }

        if (m_pre_render_camera == null)
        {
            GameObject t_pre_render_camera = new GameObject("PreRender.Camera");
            t_pre_render_camera.transform.parent = m_pre_render_root.transform;
            TransformHelper.ResetLocalTransform(t_pre_render_camera);

            m_pre_render_camera = t_pre_render_camera.AddComponent<Camera>();
            // A culling mask of -1 covers every layer, and a depth of -100 orders this camera
            // before cameras with a higher depth. Placed at z = 20 and looking at the root, it
            // sees the objects reset to the root's origin.
            m_pre_render_camera.cullingMask = -1;
            m_pre_render_camera.depth = -100.0f;
            m_pre_render_camera.farClipPlane = 100.0f;
            m_pre_render_camera.nearClipPlane = 0.3f;

            t_pre_render_camera.transform.position = new Vector3(0.0f, 0.0f, 20.0f);
            t_pre_render_camera.transform.LookAt(m_pre_render_root.transform, Vector3.up);
        }

        UnityEngineHelper.LoadAssetBundleGo(p_item_info.ABName, p_item_info.AssetName, PreRenderLoaded);
    }

    private void PreRenderLoaded(string p_res_name, GameObject p_go)
    {
        if (p_go == null)
        {
            LogHelper.LogError("p_go is null: " + p_res_name);
            return;
        }

        p_go.SetActive(true);

        // Canvases are switched to camera space on the pre-render camera so UI prefabs are drawn
        // by it too.
        p_go.transform.parent = m_pre_render_root.transform;

        Canvas t_canvas = p_go.GetComponent<Canvas>();

        if (t_canvas != null)
        {
            t_canvas.renderMode = RenderMode.ScreenSpaceCamera;
            t_canvas.worldCamera = m_pre_render_camera;
        }

        TransformHelper.ResetLocalTransform(p_go);

        // RenderTracing is given OnPreRendered, the callback that counts this item as finished.
        RenderTracing t_tracing = p_go.AddComponent<RenderTracing>();
        t_tracing.Init(p_res_name, OnPreRendered);
    }

    private void OnPreRendered(string p_res_name)
    {
        OneAssetLoadedCompletely();
    }

    private void OneAssetLoadedCompletely()
    {
        LoadedCount = LoadedCount + 1;
        UpdateLoadingProgress();
        CheckComplete();
    }

    //============================================================

    public static bool IsInTrial()
    {
        // Checks the exact type of the last finished loader, so subclasses do not match; during a
        // load this still reflects the previous load.
        if (Proxy<LoadingProxy>.Instance == null)
        {
            LogHelper.LogError("LoadingProxy is null.");
            return false;
        }

        if (Proxy<LoadingProxy>.Instance.PreLoader == null)
        {
            LogHelper.LogError("LoadingProxy.PreLoader is null. ");
            return false;
        }

        if (Proxy<LoadingProxy>.Instance.PreLoader.GetType() == typeof(CTrialLoader))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Same check as IsInTrial, against PVELoader.
    /// </summary>
    public static bool IsInPVE()
    {
        if (Proxy<LoadingProxy>.Instance == null)
        {
            LogHelper.LogError("LoadingProxy is null.");
            return false;
        }

        if (Proxy<LoadingProxy>.Instance.PreLoader == null)
        {
            LogHelper.LogError("LoadingProxy.PreLoader is null. ");
            return false;
        }

        if (Proxy<LoadingProxy>.Instance.PreLoader.GetType() == typeof(PVELoader))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returning false keeps every normal asset on the direct counting path, and PreRender is not
    /// reached.
    /// </summary>
    protected bool UserPreRender()
    {
        return false;
    }

    private void UpdateLoadingProgress()
    {
        // An empty total reports full progress and avoids dividing by zero; otherwise, for
        // example, 3 of 4 items gives 0.75.
        if (TotalLoadingCount <= 0)
        {
            CurLoader.UpdateProgress(1.0f);
        }
        else
        {
            CurLoader.UpdateProgress(LoadedCount / (float)TotalLoadingCount);
        }
    }

    private string GetGeneralLoadingUIName()
    {
        return "ui_general_loading";
    }

    private string GetCurtainLoadingUIName()
    {
        return "ui_loading_mubu";
    }

    /// <summary>
    /// Unloads the previous loader's items with a null next loader, then forgets it. It does
    /// nothing when there is no previous loader and leaves any current load untouched.
    /// </summary>
    public override void Clear()
    {
        if (m_pre_loader == null)
            return;

        m_pre_loader.OnUnload(null);

        List<ILoadingItemInfo> t_unload_list = m_pre_loader.GetUnloadList(null);

        if (t_unload_list != null)
        {
            t_unload_list.ForEach((t_item_info) =>
            {
                t_item_info.Unload();
            });
        }

        m_pre_loader = null;
    }
}
