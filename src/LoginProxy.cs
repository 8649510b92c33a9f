/*
 * Drives account login and reconnection over the game socket, using a reconnect behavior tree (bt)
 * that BehaviorTreeStart must create before most members are used and that Update ticks each
 * frame. StartLogin picks a gate from the HTTP server list, starts web login and connects to the
 * gate. That first connection, made while _gameServer.ip is empty, asks for a login host, and
 * s2c_get_login_host then reconnects to the game server it names. Once the game server is
 * connected, web login has succeeded and the server list has arrived, network_web_logined is
 * raised, which sends c2s_login and starts a 10-second heartbeat. A successful s2c_login uploads
 * PVE data, and SetSyncState sets bt.isLoginSuccess when all three uploads are answered.
 */
using Battle;
using Game.PVE;
using Game.Wonderland;
using ProtoBuf;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using System.Platform;

public class LoginProxy : Proxy<LoginProxy>
{
    /// <summary>
    /// Read by BehaviorTreeStart: when true, the tree's hasAccount flag is forced to false whatever
    /// the caller passes.
    /// </summary>
    private readonly bool _isShowLoginPanel;
    public string accountName = string.Empty;
    /// <summary>
    /// ip, port and sign come from s2c_get_login_host; account and gate come from StartLogin or
    /// BackgroundLogin. OnSocketConnected treats an empty ip as "connected to the gate, login host
    /// still unknown".
    /// </summary>
    private GameServerInfo _gameServer = new GameServerInfo();
    /// <summary>
    /// Snapshot taken on each c2s_login; BackgroundLogin finds its gate again by matching the gate
    /// name stored here.
    /// </summary>
    public GameServerInfo recentAccount;
    private eNetWorkState _netWorkState;
    /// <summary>
    /// Server time of the last server-list poll; Update compares against it to space polls at least
    /// 10 units of server time apart.
    /// </summary>
    private int netWorkTimeout = 0;
    public Dictionary<string, List<GameServerInfo>> gateDic = new Dictionary<string, List<GameServerInfo>>();
    /// <summary>
    /// Filled by OnHttpRespone; StartLogin indexes into its list and BackgroundLogin searches it,
    /// so both need a poll to have succeeded first.
    /// </summary>
    public ServerListInfo serverlist;
    public int serverIndex;
    private ServerListInfoItem gateServer;
    /// <summary>
    /// Id of the looping heartbeat timer, 0 when none is running; OnSocketClosed removes it and
    /// resets it to 0.
    /// </summary>
    private int _heartTimer;
    /// <summary>
    /// This flag and the next both gate network_web_logined together with a successful web login;
    /// OnSocketConnected and OnHttpRespone each run the same check, so whichever completes the set
    /// raises it.
    /// </summary>
    public bool m_GameServerConnected;
    public bool m_GameServerListReceived;
    public bool IsLocalGameEntered = false;
    /// <summary>
    /// Created by BehaviorTreeStart; every member below that reads or writes bt fields needs it to
    /// exist, and only hasAccount and the NetWorkState setter check for null.
    /// </summary>
    private BT.Reconnect bt;

    public readonly NetProtocal.serviceNo[] reconnectCMDArr = new NetProtocal.serviceNo[]
    {
        NetProtocal.serviceNo.c2s_major_switch,
        NetProtocal.serviceNo.c2s_major_skill_switch,
        NetProtocal.serviceNo.c2s_major_switch_skin,
        NetProtocal.serviceNo.c2s_pet_switch,
        NetProtocal.serviceNo.c2s_pet_up_lv,
        NetProtocal.serviceNo.c2s_partner_up_lv,
        NetProtocal.serviceNo.c2s_partner_up_star,
        NetProtocal.serviceNo.c2s_partner_wake,
        NetProtocal.serviceNo.c2s_partner_switch_skin,
        NetProtocal.serviceNo.c2s_partner_lock,
        NetProtocal.serviceNo.c2s_trump_up_lv,
        NetProtocal.serviceNo.c2s_trump_equip,
        NetProtocal.serviceNo.c2s_trump_unequip,
        NetProtocal.serviceNo.c2s_task_secret_reward,
        NetProtocal.serviceNo.c2s_buy_dungeon_challenge_count
    };

    /// <summary>
    /// Forwards straight to the behavior tree, so BehaviorTreeStart must have run.
    /// </summary>
    public bool m_CanTouchEnter
    {
        get { return bt.canTouchEnter; }
        set { bt.canTouchEnter = value; }
    }

    public bool HasLocalAccount { get { return bt.hasAccount; } }

    /// <summary>
    /// The setter mirrors the value into the tree when it exists; BehaviorTreeStart copies
    /// _netWorkState in, so a state set before the tree exists is not lost.
    /// </summary>
    public eNetWorkState NetWorkState
    {
        set
        {
            _netWorkState = value;
            if (bt != null)
                bt.netWorkState = value;
        }
        get { return _netWorkState; }
    }
    public GameServerInfo GameServer
    {
        get { return _gameServer; }
    }

    public ServerListInfoItem GateServer
    {
        get { return gateServer; }
    }

    /// <summary>
    /// Registers the four server-message handlers and three socket/web notifications; it must run
    /// before any of these arrive or they go unhandled here.
    /// </summary>
    public override void Init()
    {
        RegisterNetMsg<NetProtocal.s2c_get_login_host>(NetProtocal.serviceNo.s2c_get_login_host, s2c_get_login_host);
        RegisterNetMsg<NetProtocal.s2c_login>(NetProtocal.serviceNo.s2c_login, s2c_login);
        RegisterNetMsg<NetProtocal.s2c_heart_check>(NetProtocal.serviceNo.s2c_heart_check, s2c_heart_check);
        RegisterNetMsg<NetProtocal.s2c_game_loaded>(NetProtocal.serviceNo.s2c_game_loaded, s2c_game_loaded);
        Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.network_connected, OnSocketConnected);
        Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.network_closed, OnSocketClosed);
        Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.network_web_logined, OnLoginWebSuccess);
    }

    /// <summary>
    /// Each call builds a new tree, loads the reconnect/Reconnect file and makes it current. The
    /// SDK login event is posted only when the SDK is neither logging in nor already logged in, so
    /// repeated calls do not start a second login.
    /// </summary>
    public void BehaviorTreeStart(bool hasAccount)
    {
        bt = new BT.Reconnect();
        bt.netWorkState = _netWorkState;
        bt.hasAccount = _isShowLoginPanel ? false : hasAccount; //是否是角色新账户
        string btname = "reconnect/Reconnect";
        bt.btload(btname); //加载行为树文件
        bt.btsetcurrent(btname); //设置当前行为树
        if (!PlatformAPI.Instance.IsLogining && !PlatformAPI.Instance.IsLoginSucess)
            PlatformAPI.Instance.PostEvent(APIEvent.Login);
    }

    /// <summary>
    /// Null-tolerant version of HasLocalAccount: returns false before the tree exists.
    /// </summary>
    public bool hasAccount
    {
        get
        {
            if (bt == null)
                return false;
            return bt.hasAccount;
        }
    }

    /// <summary>
    /// Fetches the server list over HTTP; the body is handled by OnHttpRespone.
    /// </summary>
    public void TestNetwork()
    {
        Debug.Log("--------------------SERVER_INTERNET");
        HttpMgr.Instance.HttpGet("http://203.0.113.10/get_server_list.php", null, OnHttpRespone);
    }

    /// <summary>
    /// Must be called every frame by the owner. Example: state is not eOk and the last poll was at
    /// server time 100; at 105 nothing happens, at 111 the difference 11 exceeds 10, so the list is
    /// polled and 111 is stored. Because netWorkTimeout starts at 0, the first bad-state frame
    /// polls at once whenever server time is above 10.
    /// </summary>
    public void Update()
    {
        if (bt != null)
            bt.btexec();
        if (NetWorkState != eNetWorkState.eOk && Singleton<TimerManager>.instance.GetServerTime() - netWorkTimeout > 10)
        {
            TestNetwork();
            netWorkTimeout = Singleton<TimerManager>.instance.GetServerTime();
        }
    }

    /// <summary>
    /// With no game-server ip yet, this connection is to the gate, so it only asks for the login
    /// host; the game-server reconnect made by s2c_get_login_host comes back here with ip set.
    /// </summary>
    private void OnSocketConnected(INotification noti)
    {
        if (string.IsNullOrEmpty(_gameServer.ip))
        {
            c2s_get_login_host();
            return;
        }
        m_GameServerConnected = true;
        PlatformProxy.OnConnectGameSuccess();
        // If web login or the server list is still missing, nothing is raised here; OnHttpRespone
        // repeats this check when the list arrives.
        if (PlatformWeb.Instance.m_LoginSucceed && Instance.m_GameServerListReceived)
            GlobalFunction.SendNotification(ENotificationIDs.network_web_logined);
    }

    /// <summary>
    /// Also called by Clear with a null notification, which is fine because the parameter is not
    /// read. Resetting _heartTimer to 0 keeps a later close from removing a stale timer id.
    /// </summary>
    private void OnSocketClosed(INotification notification)
    {
        m_GameServerConnected = false;
        PlatformProxy.OnConnectGameFail();
        if (_heartTimer > 0)
            Singleton<TimerManager>.instance.RemoveTimer(_heartTimer);
        _heartTimer = 0;
    }

    /// <summary>
    /// Runs only when web login and the game-server connection are both done. After a 0.1 s delay
    /// it sends c2s_login, sends one heartbeat at once, then repeats it every 10 s, keeping the
    /// timer id for OnSocketClosed.
    /// </summary>
    private void OnLoginWebSuccess(INotification notification)
    {
        if (!PlatformWeb.Instance.m_LoginSucceed || !m_GameServerConnected)
            return;
        Singleton<TimerManager>.instance.AddTimerAction(0.1f, a =>
        {
            c2s_login();
            SendHeartCheck(null);
            _heartTimer = Singleton<TimerManager>.instance.AddLoopTimerAction(10, SendHeartCheck);
        });
    }

    private void SendHeartCheck(object p_obj)
    {
        NSocket.GetInstance().SendData(NetProtocal.serviceNo.c2s_heart_check, null, true);
    }

    /// <summary>
    /// Quitting is allowed only when no loading curtain object is present and either the main menu
    /// or the settings switch-account button is found; otherwise a tip is shown and false is
    /// returned.
    /// </summary>
    public bool CanQuitGame()
    {
        GameObject mubu = GameObject.Find("ui_loading_mubu");
        if (mubu == null)
        {
            GameObject g = GameObject.Find("UIRoot/ui_main_menu(Clone)");
            if (g != null)
                return true;
            g = GameObject.Find("UIRoot/ui_setting(Clone)/root/b_btn_switch_account");
            if (g != null)
                return true;
        }
        GlobalFunction.ShowTipsWords("Can't logout at right now");
        return false;
    }

    /// <summary>
    /// Loading is asynchronous. The scene object is kept in ui_login.mSceneObj so s2c_login can
    /// destroy it after a successful login; its background music plays only if it carries a
    /// SceneObjPlayAudio, and the camera under dummy/Camera is adapted.
    /// </summary>
    public void ShowLoginBg()
    {
        ResourceManager.Instance.LoadPrefabGO("s_first_battle_denglu",
             (name, go) =>
             {
                 ui_login.mSceneObj = go;
                 SceneObjPlayAudio mSceneAudio = go.GetComponent<SceneObjPlayAudio>();
                 if (mSceneAudio != null)
                 {
                     AudioManager.Instance.PlayAudio(AudioManager.AudioType.eBGMusic,
                             mSceneAudio.mAudioName, 
                             AudioManager.AudioSpaceType.e2D, 
                             AudioManager.AudioCreateType.eOnly,
                             true, 
                             mSceneAudio.mDelayTime);
                 }

                 Transform tParent = go.transform.Find("dummy/Camera");
                 Camera cam = tParent.GetComponent<Camera>();
                 CameraAdopter.AdoptCamera(cam);
            
             });
    }

    public void QuitGameAndRelogin()
    {
        // When the socket is not connected, only a tip is shown and possibly a fresh SDK login is
        // started; none of the teardown below runs.
        NSocket instance = NSocket.GetInstance();
        if (instance.GetStatus() != NSocket.EStatus.e_connected)
        {
            GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(1142));
            if (!IsLocalGameEntered && !PlatformAPI.Instance.IsLogining && !PlatformAPI.Instance.IsLoginSucess)
            {
                GlobalFunction.ClosePanel("ui_black_bg");
                // IsLogining is set before the black panel opens, so calls made during the 0.5 s
                // delay fail the guard above and do not queue a second Login.
                PlatformAPI.Instance.IsLogining = true;
                ui_black_bg.OpenPanel((a, b) =>
                    {
                        Singleton<TimerManager>.instance.AddTimerAction(0.5f, c =>
                        {
                            PlatformAPI.Instance.Login();
                        });
                    });
            }
            return;
        }
        // The socket is closed before game data, tables, UI, fog, audio and the PVE/Wonderland
        // managers are cleared, so no reply lands on half-cleared state.
        instance.Closed();
        Proxy<GameProxy>.Instance.ClearProxy();
        Proxy<SqliteProxy>.Instance.DeleteAllTable(false, true);
        Singleton<ViewControl>.instance.CloseAllOpenedUI();
        RenderSettings.fog = false;
        AudioManager.Instance.StopAndDisposeAll();
        if (PVEManager.GetInstance != null)
        {
            PVEManager.Instance.Dispose();
        }
        if (Game.Wonderland.WonderlandManager.GetInstance != null)
        {
            Game.Wonderland.WonderlandManager.Instance.Dispose();
        }
        GlobalFunction.SendNotification(ENotificationIDs.ui_guide_hide);
        // The tree is reset to network OK and no account, all tree files are reloaded, and
        // reconnect/Reconnect is made current again, so the flow restarts from the account step.
        bt.Reset();
        bt.netWorkState = eNetWorkState.eOk;
        bt.hasAccount = false;
        string btname = "reconnect/Reconnect";
        bt.btreloadall();
        bt.btsetcurrent(btname);
        if (!IsLocalGameEntered && !PlatformAPI.Instance.IsLogining && !PlatformAPI.Instance.IsLoginSucess)
        {
            GlobalFunction.ClosePanel("ui_black_bg");
            PlatformAPI.Instance.IsLogining = true;
            ui_black_bg.OpenPanel((a, b) =>
            {
                Singleton<TimerManager>.instance.AddTimerAction(0.5f, c =>
                {
                    PlatformAPI.Instance.Login();
                });
            });
        }
        IsLocalGameEntered = false;
    }

    /// <summary>
    /// The parsed value is assigned before it is checked, so a null or empty result still replaces
    /// serverlist, while m_GameServerListReceived keeps its previous value.
    /// </summary>
    private void OnHttpRespone(string respone)
    {
        serverlist = JsonUtility.FromJson<ServerListInfo>(respone);
        if (serverlist == null)
        {
            Debug.LogError("http://203.0.113.10/get_server_list.php" + Singleton<CommonMsgConfig>.instance.GetString(1143));
            return;
        }
        if (serverlist.list.Length == 0)
        {
            Debug.LogError("http://203.0.113.10/get_server_list.php" + Singleton<CommonMsgConfig>.instance.GetString(53));
            return;
        }
        m_GameServerListReceived = true;
        GlobalFunction.SendNotification(ENotificationIDs.network_receive_serverlist);
        if (PlatformWeb.Instance.m_LoginSucceed && Instance.m_GameServerConnected)
            GlobalFunction.SendNotification(ENotificationIDs.network_web_logined);
    }

    /// <summary>
    /// serverIndex must be a valid index into serverlist.list. With an SDK, login goes through the
    /// SDK and the web login; without one, the account and gate names stand in as the PC user id
    /// and name. The socket then connects to the gate, and OnSocketConnected asks for the login
    /// host while _gameServer.ip is empty.
    /// </summary>
    public void StartLogin(int serverIndex, string name)
    {
        if (serverlist == null)
        {
            Debug.LogError("[Unity]Error in StartLogin, have no serverlist.");
            return;
        }
        this.serverIndex = serverIndex;
        accountName = name;
        gateServer = serverlist.list[serverIndex];
        _gameServer.account = name;
        _gameServer.gate = gateServer.name;
        if (PlatformAPI.HasSDK)
        {
            if (!PlatformAPI.Instance.IsInitSucess)
                PlatformAPI.Instance.PostEvent(APIEvent.Init);
            if (!PlatformAPI.Instance.IsLoginSucess)
            {
                PlatformAPI.Instance.PostEvent(APIEvent.Login);
                // Returning here skips the gate connection below, so this call does not connect
                // while the SDK login is still pending.
                return;
            }
            PlatformWeb.Instance.HttpStartLogin();
        }
        else
        {
            PlatformWeb.Instance.m_PlatformUserIDForPC = _gameServer.account;
            PlatformWeb.Instance.m_PlatformUserNameForPC = _gameServer.gate;
            PlatformWeb.Instance.HttpStartLogin();
        }
        //创建socket
        NSocket socket = NSocket.GetInstance();
        socket.SetIpAddress(gateServer.ip, gateServer.port);
        socket.ConnectServer();
    }

    /// <summary>
    /// Sent on the gate connection; the reply is handled by s2c_get_login_host.
    /// </summary>
    public void c2s_get_login_host()
    {
        NetProtocal.c2s_get_login_host _c2s_get_login_host = new NetProtocal.c2s_get_login_host();
        NSocket.GetInstance().SendData(NetProtocal.serviceNo.c2s_get_login_host, _c2s_get_login_host, true);
    }

    /// <summary>
    /// A non-ok code shows the error and leaves the gate connection as it is. On ok, the gate
    /// socket is closed if open, the game server's ip, port and sign are stored, and a new
    /// connection is made, which OnSocketConnected then treats as the game-server connection
    /// because ip is now set.
    /// </summary>
    public void s2c_get_login_host(object msg)
    {
        NetProtocal.s2c_get_login_host _s2c_get_login_host = msg as NetProtocal.s2c_get_login_host;

        if (_s2c_get_login_host.code != NetProtocal.e_code.ok) //可能是没有账号
        {
            ErrorMsg.ShowErrMsg(_s2c_get_login_host.code);
            return;
        }

        Main.Instance.SetCheckPoint(5);
        //关闭之前的连接
        var socket = NSocket.GetInstance().Socket;
        if (socket != null && socket.Connected)
            socket.Close();

        _gameServer.ip = _s2c_get_login_host.ip;
        _gameServer.port = _s2c_get_login_host.port;
        _gameServer.sign = _s2c_get_login_host.sign;
        NSocket.GetInstance().SetIpAddress(_gameServer.ip, _gameServer.port);
        NSocket.GetInstance().ConnectServer();
    }

    public void c2s_login()
    {
        // Cleared so that the next s2c_game_loaded runs its first-load branch again.
        bt.isSocketPackageFinish = false;
        int platformID = 0;
        // A missing or unparsable platformID file leaves platformID at 0.
        int.TryParse(PlatformAPI.LoadPersistentFile("platformID"), out platformID);

        NetProtocal.c2s_login _c2s_login = new NetProtocal.c2s_login()
        {
            token = PlatformAPI.LoadPersistentFile("accessToken"),
            platformID = platformID,
            channelID = PlatformAPI.LoadPersistentFile("channelID"),
            deviceIMEI = PlatformAPI.LoadPersistentFile("deviceIMEI"),
            client = PlatformAPI.LoadPersistentFile("clientType")
        };
        recentAccount = new GameServerInfo()
        {
            account = _gameServer.account,
            sign = _gameServer.sign,
            gate = gateServer == null ? string.Empty : gateServer.name
        };
        // An empty token is only logged; the request is still sent.
        if (string.IsNullOrEmpty(_c2s_login.token))
        {
            Debug.LogError("[Unity] Error in null token.");
        }
        NSocket.GetInstance().SendData(NetProtocal.serviceNo.c2s_login, _c2s_login, true);
    }

    /// <summary>
    /// ok closes the login scene and panel, sets needCreateRoleState to 0, saves the account and
    /// starts the data upload; e_user_not_found opens role creation and sets it to 1; any other
    /// code shows its error.
    /// </summary>
    public void s2c_login(object msg)
    {
        NetProtocal.s2c_login _s2c_login = msg as NetProtocal.s2c_login;
        switch (_s2c_login.code)
        {
            case NetProtocal.e_code.ok:
                if (ui_login.mSceneObj != null)
                {
                    GameObject.Destroy(ui_login.mSceneObj);
                    ui_login.mSceneObj = null;
                }
                GlobalFunction.ClosePanel("ui_login");
                bt.needCreateRoleState = 0;
                SqliteProxy sendproxy = Proxy<SqliteProxy>.Instance;
                sendproxy.SaveAccount();
                UploadData();
                break;
            case NetProtocal.e_code.e_user_not_found:
                GlobalFunction.ClosePanel("ui_login");
                GlobalFunction.OpenPanel("ui_create_role");
                bt.needCreateRoleState = 1;
                break;
            default:
                ErrorMsg.ShowErrMsg(_s2c_login.code);
                return;
        }
    }

    /// <summary>
    /// One slot per upload reply: [0] save PVE task, [1] upload PVE, [2] PVE battle reward; 1 means
    /// answered.
    /// </summary>
    private int[] syncState = new int[3];

    /// <summary>
    /// 上传需要的数据，登录完成后再显示UI
    /// </summary>
    private void UploadData()
    {
        // All slots are reset before the three uploads are sent. When c2s_pve_battle_reward
        // returns true, slot 2 is marked at once, so login success then waits only for the other
        // two replies.
        syncState = new int[3];
        Proxy<TaskProxy>.Instance.c2s_save_pve_task();
        Proxy<RewardProxy>.Instance.c2s_upload_pve(null);
        Proxy<BranchTaskProxy>.Instance.UpToServer();
        if (Proxy<RewardProxy>.Instance.c2s_pve_battle_reward())
            syncState[2] = 1;
    }

    /// <summary>
    /// Called with each upload reply. Example: slot 2 was pre-set, s2c_save_pve_task sets slot 0,
    /// s2c_upload_pve sets slot 1, the loop finds no zero and bt.isLoginSuccess becomes true. Any
    /// other message type only re-runs the check.
    /// </summary>
    public void SetSyncState(IExtensible s2c)
    {
        if (s2c is NetProtocal.s2c_save_pve_task)
            syncState[0] = 1;
        else if (s2c is NetProtocal.s2c_upload_pve)
            syncState[1] = 1;
        else if (s2c is NetProtocal.s2c_pve_battle_reward)
            syncState[2] = 1;
        for (int i = 0; i < 3; i++)
        {
            if (syncState[i] == 0)
                return;
        }
        bt.isLoginSuccess = true;
    }

    /// <summary>
    /// Each heartbeat reply re-syncs server time, which Update uses to space its server-list polls.
    /// </summary>
    private void s2c_heart_check(NetProtocal.s2c_heart_check s2c)
    {
        Singleton<TimerManager>.instance.UpdateServerTime(s2c.long_time);
    }

    /// <summary>
    /// Only the first reply after c2s_login sets isSocketPackageFinish, stops the login wait timer
    /// and broadcasts ALL_INFO_UPDATE; every reply passes is_wait to the tree and BattleManager.
    /// </summary>
    private void s2c_game_loaded(NetProtocal.s2c_game_loaded s2c)
    {
        if (!bt.isSocketPackageFinish)
        {
            bt.isSocketPackageFinish = true;
            Singleton<TimerManager>.instance.RemoveTimer(bt.LoginWaitTimer);
            GlobalFunction.SendNotification(ENotificationIDs.ALL_INFO_UPDATE);
        }
        bt.gameStartState = s2c.is_wait;
        BattleManager.instance.OnGameLoaded(s2c.is_wait);
    }

    /// <summary>
    /// Needs serverlist and recentAccount, the latter set by c2s_login. The gate is found by name;
    /// if none matches, an error is logged and nothing connects.
    /// </summary>
    public void BackgroundLogin()
    {
        gateServer = System.Array.Find(serverlist.list,
            info => info.name == recentAccount.gate);
        if (gateServer == null)
        {
            Debug.LogError("[Unity]BackgroundLogin have no serverlist.");
            return;
        }
        _gameServer.account = recentAccount.account;
        _gameServer.gate = gateServer.name;
        NSocket.GetInstance().SetIpAddress(gateServer.ip, gateServer.port);
        NSocket.GetInstance().ConnectServer();
    }

    /// <summary>
    /// Reconnects straight to the last game server given by the login host, skipping the gate.
    /// </summary>
    public void Reconnect()
    {
        NSocket.GetInstance().SetIpAddress(_gameServer.ip, _gameServer.port);
        NSocket.GetInstance().ConnectServer();
    }

    /// <summary>
    /// When connected, the action runs now and the tree's needNetwork flag is set; otherwise it is
    /// stored in the tree for later, and a later call replaces any action already stored.
    /// </summary>
    public void DoNetworkAction(System.Action<object> action, object param = null)
    {
        if (NSocket.GetInstance().GetStatus() == NSocket.EStatus.e_connected)
        {
            action(param);
            NeedNetwork = true;
        }
        else
        {
            bt.NetworkAction = new BT.CacheAction
            {
                action = action,
                param = param
            };
        }
    }

    public bool NeedNetwork
    {
        set { bt.needNetwork = value; }
        get { return bt.needNetwork; }
    }

    public void CloseNetworkPanel()
    {
        NeedNetwork = false;
    }

    /// <summary>
    /// Resets network state and both connection flags, then reuses OnSocketClosed to stop the
    /// heartbeat and report the connection as failed.
    /// </summary>
    public override void Clear()
    {
        _netWorkState = eNetWorkState.eNone;
        netWorkTimeout = 0;
        PlatformWeb.Instance.m_LoginSucceed = false;
        Instance.m_GameServerConnected = false;
        OnSocketClosed(null);
    }

    #region Internal Class

    /// <summary>
    /// Filled by JsonUtility from the server-list body, so field names must match the JSON keys and
    /// the class needs Serializable.
    /// </summary>
    [System.Serializable]
    public class ServerListInfo
    {
        public string type;
        public ServerListInfoItem[] list;
    }

    [System.Serializable]
    public class BaseServerInfo
    {
        public string ip;
        public int port;
    }

    [System.Serializable]
    public class ServerListInfoItem : BaseServerInfo
    {
        public int id;      //服务器ID，逻辑中没有使用到
        public string name;
    }

    /// <summary>
    /// Shared by _gameServer and recentAccount; ip and port come from the inherited fields.
    /// </summary>
    [System.Serializable]
    public class GameServerInfo : BaseServerInfo
    {
        public string gate;
        public string sign;//命令验签的签名
        public string account;
    }

    #endregion Internal Class
}
