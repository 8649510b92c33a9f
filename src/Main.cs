using System;
using System.Text;
using System.IO;
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using System.Collections.Generic;
using XLua;
using UnityEngine.Video;
using DG.Tweening;
using System.Security.Cryptography;
#if UNITY_IOS && !UNITY_EDITOR
using UnityEngine.iOS;
#endif

using System.Platform;
using AssetBundles;
using System.Linq;

class Main : MonoBehaviour
{
    public static Texture2D m_defaultTexture;
    public static Texture2D m_defaultHead;
    public static Texture2D m_defaultCard;
    public static Texture2D m_defaultItem;
    public static Sprite m_defaultsprite = null;
    private XLua.LuaEnv _luaenv = new XLua.LuaEnv();
    public XLua.LuaEnv LuaEnv
    {
        get { return _luaenv; }
    }
    public static Main Instance = null;
    //3d兼容背景
    public static Transform m_common3dbg;
    public bool m_zhengdangflag = true;
    public float screenMatch;

    GameObject m_goCameraBG = null;
    public GameObject m_loading;

    public static void AddWaitOther()
    {
        m_waitother++;
        SetZhengDang(true);
    }
    public static void SubWaitOther()
    {
        m_waitother--;
        if (m_waitother <= 0)
        {
            m_waitother = 0;
            SetZhengDang(false);
        }
    }
    public static void ClearZhengDang()
    {
        m_waitother = 0;
        SetZhengDang(false);
    }
    public static void SetZhengDang(bool flag)
    {
        if (Instance.m_zhengdangflag && !flag)
        {
            if (!NSocket._waitflag)
            {
                if (m_waitother == 0)
                {
                    Instance.m_zhengdangflag = flag;
                    EventSystem.current = mEventSystem;
                    Instance.m_loading.SetActive(false);
                }
            }

        }
        else if (flag && !Instance.m_zhengdangflag)
        {
            Instance.m_zhengdangflag = flag;
            EventSystem.current = null;
            Instance.m_loading.SetActive(true);
        }
    }

    GameObject easyTouch = null;

    private static int m_waitother = 0;
    static int eventsystem_cout = 0;
    private static bool m_eventsystem_flag = true;
    private static Transform m_UIRoot = null;
    private static Camera m_UIRootcamera = null;
    public static Camera UIRootCamera()
    {
        if (null == m_UIRootcamera)
        {
            m_UIRootcamera = GetUIRoot().GetComponent<Camera>();
        }
        return m_UIRootcamera;
    }
    private static EventSystem mEventSystem = null;

    public static Transform GetUIRoot()
    {
        if (m_UIRoot == null)
        {
            m_UIRoot = GameObject.Find("UIRoot").transform;
            DontDestroyOnLoad(m_UIRoot);
            Instance.m_loading = m_UIRoot.Find("Canvas/loading").gameObject;
        }
        else
        {
            return m_UIRoot;
        }
        if (!mEventSystem)
        {
            GameObject e = GameObject.Find("EventSystem");
            if (e != null)
            {
                mEventSystem = e.GetComponent<EventSystem>();
                DontDestroyOnLoad(e);
            }
        }
        return m_UIRoot;
    }

    public static EventSystem eventSystem()
    {
        if (!mEventSystem)
        {
            GameObject e = GameObject.Find("EventSystem");
            if (e != null)
            {
                mEventSystem = e.GetComponent<EventSystem>();
                DontDestroyOnLoad(e);
            }
        }
        return mEventSystem;
    }
    public static void AddEventSystemCount()
    {
        eventsystem_cout++;
        SetEventSystem(true);
    }
    public static void SubEventSystemCount()
    {
        eventsystem_cout--;
        if (eventsystem_cout <= 0)
        {
            eventsystem_cout = 0;
            SetEventSystem(false);
        }
    }
    public static void SetEventSystem(bool flag)
    {
        if (m_eventsystem_flag && !flag)
        {
            if (eventsystem_cout == 0)
            {
                m_eventsystem_flag = flag;
                EventSystemState(true);
            }

        }
        else if (flag && !m_eventsystem_flag)
        {
            m_eventsystem_flag = flag;
            EventSystemState(false);
        }
    }
    private static void EventSystemState(bool p_state)
    {
        EventSystem sys = eventSystem();
        sys.gameObject.SetActive(p_state);
        if (Proxy<SystemActiveProxy>.Instance.m_open_log == true)
        {
            Debug.LogError("############ EventSystem gameobject setactive " + p_state);
        }
    }

    public static void EnableCameraBG(bool b)
    {
        GameObject go = Instance.m_goCameraBG;
        if (go != null)
        {
            go.SetActive(b);
        }
    }
    public static void SetAdaptDepth(float p_depth)
    {
        Transform trans = Instance.transform.Find("CanvasAdapt/CameraAdapt");
        if (trans == null)
        {
            Debug.LogWarning("######### CameraAdapt not find transform...");
            return;
        }
        Camera t_camera = trans.GetComponent<Camera>();
        if (t_camera != null)
        {
            t_camera.depth = p_depth;
        }
    }

    void Awake()
    {
        Instance = this;
        CameraAdopter.Start();
    }

    void Start()
    {
        screenMatch = (float)Screen.width / Screen.height > 1.775f ? 1 : 0;
        var canvasScaler = GameObject.Find("BG_Canvas").GetComponent<UnityEngine.UI.CanvasScaler>();
        if (null != canvasScaler)
        {
            canvasScaler.screenMatchMode = UnityEngine.UI.CanvasScaler.ScreenMatchMode.MatchWidthOrHeight;
            canvasScaler.matchWidthOrHeight = screenMatch;
        }

        if (m_goCameraBG == null)
        {
            m_goCameraBG = new GameObject("CameraBG");
            Camera _tempcamera = m_goCameraBG.AddComponent<Camera>();
            _tempcamera.clearFlags = CameraClearFlags.SolidColor;
            _tempcamera.backgroundColor = Color.black;
            _tempcamera.cullingMask = 0;
            _tempcamera.depth = -10;
            DontDestroyOnLoad(m_goCameraBG);
            CameraAdopter.AdoptCamera(_tempcamera);
        }
        easyTouch = GameObject.Find("Easytouch");
        if (easyTouch)
        {
            DontDestroyOnLoad(easyTouch);
        }

        Application.targetFrameRate = 60;
        Application.runInBackground = true;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
#if !UNITY_EDITOR
        Input.multiTouchEnabled = false;
#endif
        DontDestroyOnLoad(gameObject);

        m_defaultsprite = Resources.Load<Sprite>("notfount");
        m_defaultTexture = m_defaultsprite.texture;
        m_defaultHead = Resources.Load<Texture2D>("deflut_head");
        m_defaultCard = Resources.Load<Texture2D>("defult_card");
        m_defaultItem = Resources.Load<Texture2D>("defult_item");
        BuglyAgent.InitWithAppId("YOUR_BUGLY_APP_ID");
        BuglyAgent.EnableExceptionHandler();
        PlatformTool.instance.RemoveStartLogo();
        PlatformWeb.Instance.Init();

        GameObject temp = GameObject.Find("/UIRoot");
        if (temp != null)
        {
            var debugInfo = temp.transform.Find("Debug_Info");
            var debugInfoBtn = temp.transform.Find("Canvas/Debug_Btn");

            if (debugInfo != null) debugInfo.gameObject.SetActive(false);
            if (debugInfoBtn != null) debugInfoBtn.gameObject.SetActive(false);
        }

        PlatformAPI.Instance.PostEvent(APIEvent.Init, null);
        PlatformTool.instance.RemoveStartLogo();

        Proxy<LoginProxy>.Instance.TestNetwork();

        //初始化界面
        ViewControl.instance.Init();
        //初始化ui摄像机
        GetUIRoot();
        //启动定时器管理器
        TimerManager.instance.Start();
        NetDataMgr.instance.Init();
        DOTween.Init();

        CBattleEnterEffect.instance.Init();
        CTrialManager.instance.Init();
        CMD5Config.instance.Init();
        CGMCommand.instance.Init();


        ResourceManager.Instance.Init(ResourceManagerInitComplete);
    }

    public bool StopAllUpdate { get; set; }

    void Update()
    {
        TimerManager.instance.Update();
        if (StopAllUpdate) return;

        NSocket.GetInstance().Update();
        CameraAdopter.Update();

        Proxy<LoginProxy>.Instance.Update();
        Proxy<BranchTaskBehaviorTreeProxy>.Instance.Update();

    }

    private void ResourceManagerInitComplete()
    {
        ResourceManager.Instance.LoadLuaAsync("CheckPoint.lua", (AssetBundles.LoadedWWW res)=> {
            var _res = res.m_normalres as LuaRes;
            _luaenv.DoString(_res.m_data);
            AssetBundles.AssetManager.UnloadNormalRes("CheckPoint.lua");
            cp = _luaenv.Global.Get<CheckPoint>("CheckPoint");

            cp.url = "http://203.0.113.10/api/test/log_load.php";

            cp.deviceIMEI = SystemInfo.deviceUniqueIdentifier;
            cp.client = SystemInfo.operatingSystem.Replace(" ", string.Empty);

            var md5 = MD5.Create();
            var bytes = md5.ComputeHash(Encoding.UTF8.GetBytes(cp.deviceIMEI + cp.md5Key));
            var sBuilder = new StringBuilder();
            for (int i = 0; i < bytes.Length; i++)
            {
                sBuilder.Append(bytes[i].ToString("x2"));
            }
            cp.sign = sBuilder.ToString();
            this.SetCheckPoint(1);
            if (Proxy<LoginProxy>.Instance.serverlist != null && Proxy<LoginProxy>.Instance.serverlist.list != null && Proxy<LoginProxy>.Instance.serverlist.list.Length > 0)
            {
                this.SetCheckPoint(2);
            }
        }, null);

        InitResidentRes();
        ResourceManager.Instance.PreLoadAllShader("allshader", (string str) => { }, null);
        ResourceManager.Instance.LoadPrefabAB("screenshoteffect", (string str) => { }, null);
        ResourceManager.Instance.LoadPrefabAB("screenshoteffect_pve", (string str) => { }, null);
        SetUICameraRect();
        PlayCG();
    }

    private List<int> cpList = new List<int>();
    private CheckPoint cp = null;
    public void SetCheckPoint(int op)
    {
        if (Proxy<LoginProxy>.Instance.hasAccount)
        {
            return;
        }
        if (cp == null)
        {
            return;
        }

        if (!string.IsNullOrEmpty(Proxy<LoginProxy>.Instance.GameServer.account))
        {
            cp.accname = Proxy<LoginProxy>.Instance.GameServer.account;
        }

        if (!cpList.Contains(op))
        {
            cpList.Add(op);
            this.StartCoroutine(SendCheckPoint(cp.getUrlStr(op.ToString())));
        }
    }

    IEnumerator SendCheckPoint(string url)
    {
        Debug.Log(url);
        using (UnityWebRequest www = UnityWebRequest.Get(url))
        {
            yield return www.SendWebRequest();
            if (www.isNetworkError || www.isHttpError)
            {
                Debug.Log(www.error);
            }
            else
            {
                Debug.Log(www.downloadHandler.text);
            }
        }
        yield break;
    }

    private void PlayCG()
    {
        GameObject temp = GameObject.Find("StartUpCG");
        bool isMobile = false;
        if (isMobile)
        {
            StartCoroutine(PlayStartupCGMobile(temp));
        }
        else
        {
            DestroyImmediate(temp);
            GlobalFunction.OpenPanel("ui_game_startup");
        }
    }

    IEnumerator PlayStartupCGMobile(GameObject obj)
    {
        if (obj == null)
        {
            yield break;
        }
        DestroyImmediate(obj);
        Handheld.PlayFullScreenMovie("video/test_video.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFit);
        yield return new WaitForEndOfFrame();
        GlobalFunction.OpenPanel("ui_game_startup");
    }

    void PlayStartupCG(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }
        VideoPlayer videoPlayer = obj.GetComponent<VideoPlayer>();
        videoPlayer.enabled = true;
        videoPlayer.playOnAwake = false;
        videoPlayer.targetCamera = UIRootCamera();
        videoPlayer.renderMode = VideoRenderMode.CameraNearPlane;
#if UNITY_STANDALONE_WIN || UNITY_EDITOR
        videoPlayer.url = ResourcePath.GetVideoPath("test_video.mp4");
#elif UNITY_ANDROID
        videoPlayer.url = ResourcePath.GetVideoPath("test_video.mp4");
#endif
        videoPlayer.prepareCompleted += delegate (VideoPlayer source) { source.Play(); };
        videoPlayer.loopPointReached += delegate (VideoPlayer source)
        {
            source.Stop();
            DestroyImmediate(obj);
            GlobalFunction.OpenPanel("ui_game_startup");
        };
        videoPlayer.Prepare();
        EventTriggerListener listener = obj.AddComponent<EventTriggerListener>();
        listener.onClick += delegate (GameObject go)
        {
            videoPlayer.Stop();
            DestroyImmediate(obj);
            GlobalFunction.OpenPanel("ui_game_startup");
        };
    }
    void InitResidentRes()
    {
        AssetManager.AddResidentResName("ui_common_atlas");
        AssetManager.AddResidentResName("allshader");
        AssetManager.AddResidentResName("commonab");
        AssetManager.AddResidentResName("screenshoteffect_pve");
        AssetManager.AddResidentResName("screenshoteffect");
        AssetManager.AddResidentResName("fonts");
        AssetManager.AddResidentResName("c_h_pve_wanglu");
    }
    void OnApplicationQuit()
    {
        PlatformAPI.Instance.onDestroy();
        Destroy();
    }

    void Destroy()
    {
        if (easyTouch)
        {
            Destroy(easyTouch);
        }
        NSocket.GetInstance().Destroy();
        Proxy<SqliteProxy>.Instance.CloseDB();
        DebugLog.Destory();
        _luaenv.Dispose();
    }

    void SetUICameraRect()
    {
        Camera _ui_camera = UIRootCamera();

        if (_ui_camera == null)
        {
            Debug.LogWarning("######### SetUICameraRect not find ui camera...");
            return;
        }

        CameraAdopter.AdoptCamera(_ui_camera);

        Transform action_trans = GetUIRoot().Find("CanvasAdapt/PanelAdapt");
        if (action_trans == null)
        {
            Debug.LogWarning("######### SetUICameraRect not find transform...");
            return;
        }
        UnityEngine.UI.Image t_image = action_trans.GetComponent<UnityEngine.UI.Image>();
        if (t_image != null)
        {
            t_image.type = UnityEngine.UI.Image.Type.Tiled;
            GlobalFunction.ChangeSprite(t_image, "ui_jiemian_lianxu", "ui_atlas_dantu", false, false, (UnityEngine.UI.Image a) =>
            {
                t_image.color = Color.white;
            });
        }
    }
}

class ConvertEndian
{
    public static short Convert(short value)
    {
        var i = (short)((short)((value & 0x00FF) << 8) | // lo byte to hi byte
                                (short)((value >> 8) & 0x00FF));             // hi byte to lo byte
        return i;
    }

    public static ushort Convert(ushort value)
    {
        var i = (ushort)(((value & 0x00FF) << 8) | ((value >> 8) & 0x00FF));
        return i;
    }

    public static int Convert(int value)
    {
        var i = (int)(Convert((ushort)(value & 0x0000FFFF)) << 16
            | Convert((ushort)((value >> 16) & 0x0000FFFF)));
        return i;
    }

    public static uint Convert(uint value)
    {
        var i = (uint)(Convert((ushort)(value & 0x0000FFFF)) << 16
            | Convert((ushort)((value >> 16) & 0x0000FFFF)));
        return i;
    }

    public static long Convert(long value)
    {
        var i = (long)((long)Convert((uint)(value & 0x00000000FFFFFFFF)) << 0x20
            | Convert((uint)((value >> 0x20) & 0x00000000FFFFFFFF)));
        return i;
    }

    public static ulong Convert(ulong value)
    {
        var i = (ulong)((ulong)Convert((uint)(value & 0x00000000FFFFFFFF)) << 0x20
            | Convert((uint)((value >> 0x20) & 0x00000000FFFFFFFF)));
        return i;
    }

}
