/*
 * Loads every game configuration table at startup and then brings up the rest of the game.
 * InitData fills a list of config singletons, stores its size as both the remaining and the total
 * count, and loads BaseConfig first. BaseConfig's callback starts a coroutine that calls LoadData
 * on each listed config, with LoadConfigComplete as the callback. Each completion lowers the
 * remaining count and sends a progress fraction to the startup screen. When the count reaches
 * zero, the startup panel closes, controllers and proxies are initialized, the database is opened
 * and login begins; ClearProxy later calls Clear on the same proxies.
 */
using Battle;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameProxy : Proxy<GameProxy>
{
    /// <summary>
    /// Set by the first BaseConfigLoaded call, so the config coroutine is started at most once.
    /// </summary>
    private bool m_IsStart = false;
    
    /// <summary>
    /// Configs still waiting for their LoadData callback; LoadConfigComplete counts it down, and
    /// zero means startup may continue.
    /// </summary>
    private int m_configNum = 0;

    /// <summary>
    /// Fixed denominator for the progress fraction; unlike m_configNum it is not changed after
    /// InitConfigProxyList.
    /// </summary>
    private int m_totalConfigNum = 0;

    /// <summary>
    /// Configs to load; LoadConfig clears the list and sets it to null once every entry has been
    /// started.
    /// </summary>
    private List<IConfig> m_configProxyList=new List<IConfig>();

    /// <summary>
    /// Proxies built by InitProxy; it stays null until then, so ClearProxy must not run before
    /// startup has finished.
    /// </summary>
    private List<IProxy> proxyList;

    public GameProxy()
    {
    }

    public void InitData()
    {
        //初始化Config配置文件
        Proxy<GameProxy>.Instance.InitConfigProxyList();
    }
    
    /// <summary>
    /// The order of the entries is the order in which LoadConfig starts their loads.
    /// </summary>
    public void InitConfigProxyList()
    {
        m_configProxyList.Add(BattleSceneConfig.instance);
        m_configProxyList.Add(BattleActorConfig.instance);
        m_configProxyList.Add(BattleSkillConfig.instance);
        m_configProxyList.Add(BattleSkillExConfig.instance);
        m_configProxyList.Add(BattleSuperSkillExConfig.instance);
        m_configProxyList.Add(BattleSkillBulletExConfig.instance);
        m_configProxyList.Add(BattleFightsConfig.instance);
        m_configProxyList.Add(BattleCameraConfig.instance);
        m_configProxyList.Add(BattleSkillBuffConfig.instance);
        m_configProxyList.Add(BattleSkillEffectConfig.instance);
        m_configProxyList.Add(BasicEffectConfig.instance);
        m_configProxyList.Add(CommonMsgConfig.instance);
        m_configProxyList.Add(StoryConfig.instance);
        m_configProxyList.Add(StoryFsmConfig.instance);
        m_configProxyList.Add(Trigger.TriggerConfig.instance);

        m_configProxyList.Add(ActorConfig.instance);
        m_configProxyList.Add(ActorSkinConfig.instance);
        m_configProxyList.Add(ActorSkillTemplateConfig.instance);
        m_configProxyList.Add(BaseAttrTemplateConfig.instance);
        m_configProxyList.Add(GrowAttrTemplateConfig.instance);
        m_configProxyList.Add(PartnerConfig.instance);
        m_configProxyList.Add(PartnerLvConfig.instance);
        m_configProxyList.Add(PartnerSkinConfig.instance);
        m_configProxyList.Add(PartnerStarGrowConfig.instance);
        m_configProxyList.Add(PartnerStarLimitLvConfig.instance);
        m_configProxyList.Add(PartnerUpStarConfig.instance);
        m_configProxyList.Add(PlayerExpConfig.instance);
        m_configProxyList.Add(SoulPetAttrTemplateConfig.instance);
        m_configProxyList.Add(SoulPetConfig.instance);
        m_configProxyList.Add(SoulPetSkillTemplateConfig.instance);
        m_configProxyList.Add(SoulPetLvConfig.instance);
        m_configProxyList.Add(MonsterConfig.instance);
        m_configProxyList.Add(ComposePartnerConfig.instance);
        m_configProxyList.Add(EquipSuitConfig.instance);
        m_configProxyList.Add(EquipLvConfig.instance);
        m_configProxyList.Add(GoodsConfig.instance);
        m_configProxyList.Add(TrumpAttrTemplateConfig.instance);
        m_configProxyList.Add(SceneNodeConfig.instance);
        m_configProxyList.Add(SceneNodeLineConfig.instance);
        m_configProxyList.Add(SceneTemplateConfig.instance);
        m_configProxyList.Add(SceneInstanceConfig.instance);
        m_configProxyList.Add(SceneConfig.instance);
        m_configProxyList.Add(WonderlandNodeConfig.instance);
        m_configProxyList.Add(WonderlandNodeLineConfig.instance);
        m_configProxyList.Add(WonderlandInstanceConfig.instance);
        m_configProxyList.Add(WonderlandConfig.instance);
        m_configProxyList.Add(WonderlandBoxConfig.instance);
        m_configProxyList.Add(WonderlandSwitchConfig.instance);
        m_configProxyList.Add(WonderlandSwitchGroupConfig.instance);
        m_configProxyList.Add(WonderlandMineConfig.instance);
        m_configProxyList.Add(MiniGameMainConfig.instance);
        m_configProxyList.Add(MiniGameDropGoldLevelConfig.instance);
        m_configProxyList.Add(MiniGameDropStoneLevelConfig.instance);
        m_configProxyList.Add(MiniGameDropTemplateConfig.instance);
        m_configProxyList.Add(MiniGameDropSequenceConfig.instance);
        m_configProxyList.Add(TrialBuffConfig.instance);
        m_configProxyList.Add(TrialConfig.instance);
        m_configProxyList.Add(TrialFloorConfig.instance);
        m_configProxyList.Add(TrialJieJieMonConfig.instance);
        m_configProxyList.Add(TrialRewardTypeConfig.instance);
        m_configProxyList.Add(TrialSceneNodeConfig.instance);
        m_configProxyList.Add(TrialBoxConfig.instance);
        m_configProxyList.Add(TrialShopConfig.instance);
        m_configProxyList.Add(TaskConfig.instance);
        m_configProxyList.Add(TaskNewsConfig.instance);
        m_configProxyList.Add(TaskBoardConfig.instance);
        m_configProxyList.Add(AchievementConfig.instance);
        m_configProxyList.Add(AchievementChapterConfig.instance);
        m_configProxyList.Add(ActivePointConfig.instance);
        m_configProxyList.Add(BranchTaskConfig.instance);
        m_configProxyList.Add(BranchSubTaskConfig.instance);
        m_configProxyList.Add(BranchSceneInstanceConfig.instance);
        m_configProxyList.Add(RewardConfig.instance);
        m_configProxyList.Add(AreaConfig.instance);
        m_configProxyList.Add(MailConfig.instance);
        m_configProxyList.Add(DungeonConfig.instance);
        m_configProxyList.Add(DungeonTimesConfig.instance);
        m_configProxyList.Add(DrawConsumeConfig.instance);
        m_configProxyList.Add(FriendConfig.instance);
        m_configProxyList.Add(ShopConfig.instance);
        m_configProxyList.Add(ScoreConfig.instance);
        m_configProxyList.Add(CreateRoleConfig.instance);
        m_configProxyList.Add(ExpDoubleConfig.instance);
        m_configProxyList.Add(ExpTrainConfig.instance);
        m_configProxyList.Add(ExpUpConfig.instance);
        m_configProxyList.Add(ArenaConfig.instance);
        m_configProxyList.Add(SystemActiveConfig.instance);
        m_configProxyList.Add(GuideGroupConfig.instance);
        m_configProxyList.Add(GuideSubConfig.instance);
        m_configProxyList.Add(EnergyBaseConfig.instance);
        m_configProxyList.Add(EnergyBuyConfig.instance);
        m_configProxyList.Add(ChooseGiveConfig.instance);


        // Both counters are set before LoadBaseConfig, so they are ready before any config
        // callback can arrive.
        m_configNum = m_configProxyList.Count;
        m_totalConfigNum = m_configProxyList.Count;

        //加载配置文件
        Proxy<GameProxy>.Instance.LoadBaseConfig();
    }

    //加载baseConfig
    public void LoadBaseConfig()
    {
        // BaseConfig is loaded on its own first; the configs in the list are only started from its
        // callback.
        BaseConfig.instance.LoadData(BaseConfigLoaded);
    }

    /// <summary>
    /// Neither parameter is consulted, so the list is loaded whether or not BaseConfig reported
    /// success.
    /// </summary>
    public void BaseConfigLoaded(bool b, string str)
    {
        if (!m_IsStart)
        {
            m_IsStart = true;

            // Runs on ResourceManager's coroutine host so the loads can be spread over several
            // frames.
            ResourceManager.Instance.StartCoroutine(LoadConfig());
        }
    }

    private IEnumerator LoadConfig()
    {
        for (int i = 0; i < m_configProxyList.Count; i++)
        {
            m_configProxyList[i].LoadData(LoadConfigComplete);
            // Yields after the loads with index 0, 6, 12 and so on: the first frame starts one
            // load and each later frame starts six, for example indices 1 to 6, then 7 to 12.
            if (i % 6 == 0)
            {
                yield return null;
            }
        }
        // Entries are released only after every load has been started; from here on, progress
        // comes from the two counters alone.
        m_configProxyList.Clear();
        m_configProxyList = null;
    }

    private void LoadConfigComplete(bool isSuccess, string path)
    {
        // isSuccess is not checked, so a failed load still counts toward completion.
        m_configNum--;

        //刷新界面
        float t_percent = (float)(m_totalConfigNum - m_configNum) / (float)m_totalConfigNum;
        // The fraction counts finished loads: with a total of 10 and 6 still pending, (10 - 6) /
        // 10 = 0.4 is sent to the startup screen.
        GlobalFunction.SendNotification(ENotificationIDs.ui_game_startup_refresh, t_percent);

        // Startup continues only on the callback that brings the count to exactly zero; any extra
        // callbacks fall through to the error log below.
        if (m_configNum == 0)
        {
            GlobalFunction.ClosePanel("ui_game_startup");
            BaseConfig.instance.Destroy();
            // Controllers are initialized before proxies, and SqliteProxy and LoginProxy are in
            // the proxy list, so both have had Init called before the database is opened and the
            // login behaviour tree is started with the OpenDB result.
            InitController();
            InitProxy();
            bool t_open_db = Proxy<SqliteProxy>.Instance.OpenDB();
            //开始游戏
            Proxy<LoginProxy>.Instance.BehaviorTreeStart(t_open_db);
        }
        // Reached only if callbacks outnumber the configs that were listed.
        if (m_configNum < 0)
        {
            Debug.LogError(" m_configproxylist num error");
        }
    }

    /// <summary>
    /// Starts the battle manager and the story proxy; GameStoryProxy.Init creates the story state
    /// that its other methods rely on.
    /// </summary>
    private void InitController()
    {
        BattleManager.instance.Init();

        Proxy<GameStoryProxy>.Instance.Init();
    }

    private void InitProxy()
    {
        // The list includes this GameProxy, so its own Init runs with the rest and ClearProxy also
        // clears it.
        proxyList = new List<IProxy>
        {
            this,
            Proxy<AchievementProxy>.Instance,
            Proxy<ArenaProxy>.Instance,
            Proxy<BagProxy>.Instance,
            Proxy<BranchTaskBehaviorTreeProxy>.Instance,
            Proxy<BranchTaskProxy>.Instance,
            Proxy<BulletinProxy>.Instance,
            Proxy<CardProxy>.Instance,
            Proxy<ChooseGiveProxy>.Instance,
            Proxy<CreateRoleProxy>.Instance,
            Proxy<DungeonProxy>.Instance,
            Proxy<EnergyProxy>.Instance,
            Proxy<ExpRoomProxy>.Instance,
            Proxy<FriendProxy>.Instance,
            Proxy<GuideProxy>.Instance,
            Proxy<LoadingProxy>.Instance,
            Proxy<LoginProxy>.Instance,
            Proxy<MailProxy>.Instance,
            Proxy<MainMenuProxy>.Instance,
            Proxy<MiniGameProxy>.Instance,
            Proxy<PlayerProxy>.Instance,
            Proxy<Game.PVE.PVEProxy>.Instance,
            Proxy<PVPGlobalProxy>.Instance,
            Proxy<PVPProxy>.Instance,
            Proxy<RealtimePvpProxy>.Instance,
            Proxy<RedPointProxy>.Instance,
            Proxy<RewardProxy>.Instance,
            Proxy<ShopProxy>.Instance,
            Proxy<SignInProxy>.Instance,
            Proxy<SqliteProxy>.Instance,
            Proxy<SystemActiveProxy>.Instance,
            Proxy<TaskNewsProxy>.Instance,
            Proxy<TaskProxy>.Instance,
            Proxy<TriggerMsgProxy>.Instance,
            Proxy<TriggerProxy>.Instance,
            Proxy<WonderlandProxy>.Instance,
            Proxy<WorldMapProxy>.Instance,
            Proxy<SettingProxy>.Instance
        };

        // Init is called in list order.
        for (int i = 0; i < proxyList.Count; i++)
        {
            proxyList[i].Init();
        }
    }

    /// <summary>
    /// Calls Clear on each proxy registered by InitProxy, in the same order.
    /// </summary>
    public void ClearProxy()
    {
        for (int i = 0; i < proxyList.Count; i++)
        {
            proxyList[i].Clear();
        }
    }

}
