using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The reconnect state machine (src/BT/Reconnect.cs on the generated reconnect tree): the branches
// the start tests do not reach. The game's configs and proxies are set up once, as the start does
// before it builds the tree; each test drives a tree of its own (state ids in comments).
public class ReconnectTests : IDisposable
{
    internal static readonly Lazy<bool> s_Game = new Lazy<bool>(InitGame);
    private readonly string m_folder = Path.Combine(Path.GetTempPath(), "reconnect-" + Guid.NewGuid().ToString("N"));
    private BT.Reconnect m_tree;

    public ReconnectTests()
    {
        Assert.True(s_Game.Value);
        Player.Reset();
        // As between two accounts (LoginProxy.QuitGameAndRelogin): every proxy starts again.
        Proxy<GameProxy>.Instance.ClearProxy();
        Singleton<TimerManager>.Destory();
        Environment.SetEnvironmentVariable("GAME_PERSISTENT_DATA", m_folder);
        SqliteTests.NewSqliteProxy();
        Proxy<SqliteProxy>.Instance.OpenDB();

        // The scene object Main and its loading mask, as run/ builds them (Awake only: no frames run).
        GameObject root = new GameObject("UIRoot");
        GameObject canvas = new GameObject("Canvas");
        canvas.transform.SetParent(root.transform, false);
        GameObject loading = new GameObject("loading");
        loading.transform.SetParent(canvas.transform, false);
        root.AddComponent<Main>().m_loading = loading;

        // A game server that refuses: every reconnect attempt fails.
        Proxy<LoginProxy>.Instance.GameServer.ip = "127.0.0.1";
        Proxy<LoginProxy>.Instance.GameServer.port = GameProcess.FreePort();
    }

    public void Dispose()
    {
        NSocket.GetInstance().Destroy();
        Proxy<SqliteProxy>.Instance.CloseDB();
        Singleton<TimerManager>.Destory();
        Player.Reset();
    }

    // Offline with an account (34, as the start leaves it without a server): an action that needs
    // the network asks to log in (42); logging in while the network is still down says so and
    // stays offline (54, 85, 34).
    [Fact]
    public void OfflineNetworkActionAsksToLogInAndStaysOfflineWithoutNetwork()
    {
        // The player row as the first start leaves it.
        Proxy<SqliteProxy>.Instance.s2c_get_player_info(new NetProtocal.s2c_get_player_info { id = 10001, nickname = "Hero", gold = 1000, major_id = 1, partner_skin_list = { 201 } });
        Start(true, eNetWorkState.eFail, 34);
        Assert.Equal("Hero", Proxy<PlayerProxy>.Instance.PlayerInfo.name);
        m_tree.NetworkAction = new BT.CacheAction();
        Tick(42);
        m_tree._set_clickBtnId(1);
        Tick(34);
    }

    // A connection lost in game (22) is retried once per timeout (18); after the fourth failed
    // attempt the box asks (7), and giving up goes back to the main menu offline (10, 22).
    [Fact]
    public void GivingUpAfterTheRetriesGoesBackOffline()
    {
        Start(false, eNetWorkState.eOk, 46);
        m_tree.needCreateRoleState = 0;
        Tick(90);
        m_tree.isLoginSuccess = true;
        Tick(74);
        m_tree.gameStartState = 1;
        Tick(22);
        m_tree.needNetwork = true;
        Tick(18);
        for (int attempt = 2; attempt <= 4; attempt++)
        {
            TimerManager timers = Singleton<TimerManager>.instance;
            timers.UpdateServerTime(timers.GetServerTimeLong() + 11000);
            Tick(attempt < 4 ? 18 : 7);
        }
        Assert.Equal(4, m_tree._get_curRetryTimes());
        m_tree._set_clickBtnId(2);
        Tick(22);
        Assert.False(m_tree.needNetwork);
        Assert.Equal(NSocket.EStatus.e_closed, NSocket.GetInstance().GetStatus());
    }

    private void Start(bool hasAccount, eNetWorkState network, int state)
    {
        m_tree = new BT.Reconnect();
        m_tree.hasAccount = hasAccount;
        m_tree.netWorkState = network;
        m_tree.btsetcurrent("reconnect/Reconnect");
        Tick(state);
    }

    private void Tick(int state)
    {
        m_tree.btexec();
        Assert.Equal(state, m_tree.CurrentStateId);
    }


    // What the start does before it builds the tree: config.bytes, every config, the proxies.
    private static bool InitGame()
    {
        Player.Reset();
        Environment.SetEnvironmentVariable("GAME_PERSISTENT_DATA", Path.Combine(Path.GetTempPath(), "reconnect-init-" + Guid.NewGuid().ToString("N")));
        SqliteTests.NewSqliteProxy();
        string assets = Path.Combine(AppContext.BaseDirectory, "assets");
        ConfigMaker.Make(assets);
        AssetBundles.AssetManager.SetSourceAssetBundleURL(assets);
        Proxy<GameProxy>.Instance.InitData();
        FieldInfo tree = typeof(LoginProxy).GetField("bt", BindingFlags.NonPublic | BindingFlags.Instance);
        for (int i = 0; i < 100 && tree.GetValue(Proxy<LoginProxy>.Instance) == null; i++)
        {
            Player.Frame();
        }
        return tree.GetValue(Proxy<LoginProxy>.Instance) != null;
    }
}
