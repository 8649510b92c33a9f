using Assets.Game.Proxy.Player;
using Battle;
using Game;
using Game.Graph;
using Game.PVE;
using Game.Trial;
using Newtonsoft.Json;
using NetProtocal;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Events;

#if UNITY_EDITOR
using UnityEditor;
#endif

public class CTrialManager : Singleton<CTrialManager>
{
    public class CSettlementInfo
    {
        public int m_iScoreTotal;
        public int m_iScoreBase;
        public int m_iScoreExplore;
        public int m_iScoreClearance;
        public int m_iRoleAlive;
        public List<CTrialPackage.CRewardScore> m_listRewards;

        public void CalculateScoreTotal()
        {
            m_iScoreTotal = m_iScoreBase;
            m_iScoreTotal += m_iScoreExplore;
            m_iScoreTotal += m_iScoreClearance;
            m_iScoreTotal += m_iRoleAlive;
            for (int i = 0; i < m_listRewards.Count; i++)
            {
                m_iScoreTotal += m_listRewards[i].m_iScore;
            }
        }
    }
    private class CBoxInfo
    {
        public bool m_bIsSeal;
        public int m_iNodeID = -1;
        public int m_iBoxID = -1;
    }

    private class CNodeInfo
    {
        public int m_iNodeID = -1;
        public bool m_bIsFinish;
        public bool m_bIsReward;
        public CMonsterInfo m_MonsterInfo;
    }

    private class CMonsterInfo
    {
        public bool m_bIsBoss;
        public int m_iDifficulty = -1;
        public List<List<int>> m_listBatch;
    }

    public class CBattleRole
    {
        public BattleActorType eType;
        public long lID;
        public CBattleRole(BattleActorType type, long id)
        {
            eType = type;
            lID = id;
        }
    }

    // 试炼信息
    public class CTrialInfo
    {
        public int m_iTrialID = -1;
        public bool m_bIsEntered;
        public bool m_bIsPassed;
    }


    private int m_iCurrentTrialID = -1;                     // 当前试炼ID
    private int m_iCurrentFloor = -1;                       // 当前层数
    private int m_iCurrentMajorID = -1;                     // 当前出战主角ID
    private bool m_bCurrentMajorIsDead = false;             // 当前主角是否死亡
    private int m_iBattleResultBuffID = -1;                 // 战斗结果的Buff

    private CTrialPackage m_Package = new CTrialPackage();  // 物品包裹
    private List<long> m_listPartners = new List<long>();     // 出战灵将ID
    private List<p_trial_event_info> m_listEventsCache;    // 事件缓存
    private List<p_trial_shop> m_listShops = new List<p_trial_shop>();     // 商店列表

    private Dictionary<int, CBoxInfo> m_dicBoxInfos = new Dictionary<int, CBoxInfo>();     // 箱子信息
    private Dictionary<int, CNodeInfo> m_dicNodeInfos = new Dictionary<int, CNodeInfo>();  // 节点信息
    private Dictionary<int, CTrialInfo> m_dicTrialInfo = new Dictionary<int, CTrialInfo>();// 试炼信息
    private Dictionary<int, int> m_dicCapturedNodes = new Dictionary<int, int>();          // 已探索节点
    private Dictionary<int, int> m_dicMainNode = new Dictionary<int, int>();               // 节点信息

    private CTrialScene m_Scene;                                   // 试炼场景
    private List<int> m_listTrialList = new List<int>();           // 试炼列表
    private List<CBattleRole> m_listBattleRole = new List<CBattleRole>(); // 战斗角色

    public int LockGroup = -1;

    public const int c_iTrialTriggerIdStart = 100000000;
    public const int c_iTrialTriggerIdBattleWin = 100000000;
    public const int c_iTrialTriggerIdBattleLose = 100000001;
    public const int c_iTrialTriggerIdStartEvent = 100000010;

    #region property
    public int CurrentTrialID
    {
        get { return m_iCurrentTrialID; }
    }
    public int CurrentFloorIndex
    {
        get { return m_iCurrentFloor; }
    }
    public int CurrentFloorID
    {
        get { return m_iCurrentTrialID + m_iCurrentFloor; }
    }
    public int CurrentMajorID
    {
        get { return m_iCurrentMajorID; }
    }
    public float CurrentFloorExplorePer
    {
        get { return m_dicCapturedNodes.Count * 0.1f; }
    }
    public int CurrentExitNodeID
    {
        get { return m_Scene != null ? m_Scene.CurrentExitNodeID : -1; }
    }
    public CTrialScene CurrentScene
    {
        get { return m_Scene; }
    }
    public List<CBattleRole> BattleRole
    {
        get { return m_listBattleRole; }
    }
    public bool CurrentMajorIsDead
    {
        get { return m_bCurrentMajorIsDead; }
        set { m_bCurrentMajorIsDead = value; }
    }
    public CTrialPackage Package
    {
        get { return m_Package; }
    }
    public List<int> TrialList
    {
        get { return m_listTrialList; }
    }

    public bool IsMainNode(int iNodeID)
    {
        return m_dicMainNode.ContainsKey(iNodeID);
    }
    #endregion

    #region public

    public List<p_trial_event_info> EventsCache
    {
        get { return m_listEventsCache; }
        set { m_listEventsCache = value; }
    }

    public long[] Partners
    {
        get { return m_listPartners.ToArray(); }
    }

    public bool CheckTrialEntered(int iTrialID)
    {
        CTrialInfo trialInfo;
        if (m_dicTrialInfo.TryGetValue(iTrialID, out trialInfo))
        {
            return trialInfo.m_bIsEntered;
        }
        return false;
    }

    public bool CheckRoleDead()
    {
        // 检查主角是否死亡
        if (CurrentMajorIsDead)
        {
            return true;
        }

        // 检查灵将是否死亡
        for (int i = 0; i < m_listPartners.Count; i++)
        {
            PartnerInfo partnerInfo = Proxy<PlayerProxy>.Instance.GetPartnerInfo(m_listPartners[i]);
            if (partnerInfo == null)
            {
                continue;
            }

            if (partnerInfo.curHp <= 0)
                return true;
        }
        return false;
    }

    public bool Visible
    {
        get { return m_Scene.Visible; }
        set { m_Scene.Visible = value; }
    }

    public void SetCurrentNodeCaptured(bool b)
    {
        if (m_Scene == null || m_Scene.PlayerTraveller == null)
            return;
        INode node = m_Scene.DefaultSectionManager.GetNode(m_Scene.PlayerTraveller.NodeId);
        if (node == null)
            return;
        Game.Trial.TrialNode n = (Game.Trial.TrialNode)node;
        n.IsCaptured = b;
    }

    // 初始化
    public void Init()
    {
        // 注册网络回调
        Singleton<NetDataMgr>.instance.RegisterNetMsg<s2c_trial_register>(serviceNo.s2c_trial_register, OnEnter);                   // 进入试炼
        Singleton<NetDataMgr>.instance.RegisterNetMsg<s2c_trial_camp_battle>(serviceNo.s2c_trial_camp_battle, OnBattle);             // 战斗
        Singleton<NetDataMgr>.instance.RegisterNetMsg<s2c_trial_battle_result>(serviceNo.s2c_trial_battle_result, OnBattleResult);   // 战斗结果
        Singleton<NetDataMgr>.instance.RegisterNetMsg<s2c_trial_next_floor>(serviceNo.s2c_trial_next_floor, OnNextFloor);            // 下一层
        Singleton<NetDataMgr>.instance.RegisterNetMsg<s2c_trial_open_box>(serviceNo.s2c_trial_open_box, OnOpenBox);                  // 打开宝箱
        Singleton<NetDataMgr>.instance.RegisterNetMsg<s2c_trial_buji>(serviceNo.s2c_trial_buji, OnSupply);                           // 补给
        Singleton<NetDataMgr>.instance.RegisterNetMsg<s2c_trial_jiachi>(serviceNo.s2c_trial_jiachi, OnBlessing);                     // 祈福
        Singleton<NetDataMgr>.instance.RegisterNetMsg<s2c_trial_jiachi_select>(serviceNo.s2c_trial_jiachi_select, OnBlessingSelected);// 祈福结果
        Singleton<NetDataMgr>.instance.RegisterNetMsg<s2c_trial_shop_list>(serviceNo.s2c_trial_shop_list, OnShopList);               // 进入商店
        Singleton<NetDataMgr>.instance.RegisterNetMsg<s2c_trial_shop_buy>(serviceNo.s2c_trial_shop_buy, OnShopBuy);                  // 购买商店商品
        Singleton<NetDataMgr>.instance.RegisterNetMsg<s2c_trial_open_jiejie>(serviceNo.s2c_trial_open_jiejie, OnOpenMysteryArea);    // 打开获取神秘区域
        Singleton<NetDataMgr>.instance.RegisterNetMsg<s2c_trial_reward>(serviceNo.s2c_trial_reward, OnReward);                       // 获得奖励
        Singleton<NetDataMgr>.instance.RegisterNetMsg<s2c_trial_exit>(serviceNo.s2c_trial_exit, OnExit);                             // 退出试炼
        Singleton<NetDataMgr>.instance.RegisterNetMsg<s2c_trial_use_recover>(serviceNo.s2c_trial_use_recover, OnUseRecover);         // 使用回复道具
        Singleton<NetDataMgr>.instance.RegisterNetMsg<s2c_trial_refresh_hp>(serviceNo.s2c_trial_refresh_hp, OnRefreshHP);            // 更新试炼中血量
        Singleton<NetDataMgr>.instance.RegisterNetMsg<s2c_trial_reconnect>(serviceNo.s2c_trial_reconnect, OnReconnect);              // 重连返回
        // 观察者
        Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.network_closed, OnNetworkClosed);

        // 注册节点信息
        m_dicMainNode.Clear ();
		m_dicMainNode.Add (0, 0);
        m_dicMainNode.Add (10, 10);
        m_dicMainNode.Add (20, 20);
        m_dicMainNode.Add (21, 21);
        m_dicMainNode.Add (30, 30);
        m_dicMainNode.Add (31, 31);
        m_dicMainNode.Add (32, 32);
        m_dicMainNode.Add (40, 40);
        m_dicMainNode.Add (41, 41);
        m_dicMainNode.Add (42, 42);
        m_dicMainNode.Add (43, 43);
        m_dicMainNode.Add (50, 50);
        m_dicMainNode.Add (51, 51);
        m_dicMainNode.Add (52, 52);
        m_dicMainNode.Add (53, 53);
        m_dicMainNode.Add (54, 54);

        // 注册试炼列表
        m_listTrialList.Add(1000);
    }

    // 清空
    public void Clear()
    {
        m_iCurrentTrialID = -1;
        m_iCurrentFloor = -1;
        m_listEventsCache = null;
        if (m_Scene != null)
            m_Scene.Dispose();
        m_Scene = null;

        m_Package.Clear();

        m_listPartners.Clear();
        m_listShops.Clear();
        m_dicBoxInfos.Clear();
        m_dicNodeInfos.Clear();

        m_listTrialList.Clear();
        m_listBattleRole.Clear();

        Proxy<TriggerProxy>.Instance.ClearAllDynamicTrigger(Trigger.DynamicTriggerType.Trial);

        // 反注册观察者
        Singleton<NotificationCenter>.instance.RemoveObserver(this, ENotificationIDs.network_closed, OnNetworkClosed);
    }

    // 创建动态触发器
    public void CreateDynamicTrigger()
    {
        // 战斗胜利
        Trigger.TriggerInfo infoWin = new Trigger.TriggerInfo();
        infoWin.id = c_iTrialTriggerIdBattleWin;
        infoWin.msg = Trigger.MessageType.TrainBattleWin;
        infoWin.param = string.Empty;
        Proxy<TriggerProxy>.Instance.AddDynamicTrigger(infoWin, Trigger.DynamicTriggerType.Trial);
        // 战斗失败
        Trigger.TriggerInfo infoLose = new Trigger.TriggerInfo();
        infoLose.id = c_iTrialTriggerIdBattleLose;
        infoLose.msg = Trigger.MessageType.TrainBattleLose;

        infoLose.param = string.Empty;
        Proxy<TriggerProxy>.Instance.AddDynamicTrigger(infoLose, Trigger.DynamicTriggerType.Trial);
    }

    // 销毁动态触发器
    public void DeleteDynamicTrigger()
    {
        Proxy<TriggerProxy>.Instance.RemoveDynamicTrigger(c_iTrialTriggerIdBattleWin, Trigger.DynamicTriggerType.Trial);
        Proxy<TriggerProxy>.Instance.RemoveDynamicTrigger(c_iTrialTriggerIdBattleLose, Trigger.DynamicTriggerType.Trial);
    }

    // 获取当前节点的批次列表
    public List<List<BattleActorInfo>> GetCurrentNodeBatchList()
    {
        CNodeInfo nodeInfo = null;
        if (!m_dicNodeInfos.TryGetValue(m_Scene.PlayerTraveller.NodeId, out nodeInfo))
        {
            UnityEngine.Debug.LogError("GetCurrentNodeBatchList() not found node id : " + m_Scene.PlayerTraveller.NodeId);
            return null;
        }

        if (nodeInfo.m_MonsterInfo == null)
        {
            UnityEngine.Debug.LogError("GetCurrentNodeBatchList() node_info.m_MonsterInfo = null");
            return null;
        }

        CMonsterInfo monsterInfo = nodeInfo.m_MonsterInfo;
        List<List<BattleActorInfo>> listResult = new List<List<BattleActorInfo>>();
        for (int i = 0; i < monsterInfo.m_listBatch.Count; i++)
        {
            List<BattleActorInfo> listBatch = new List<BattleActorInfo>();
            for (int j = 0; j < monsterInfo.m_listBatch[i].Count; j++)
            {
                TDStruct.Monster tdStruct = Singleton<MonsterConfig>.instance.Get(monsterInfo.m_listBatch[i][j]);
                if (tdStruct == null)
                {
                    UnityEngine.Debug.LogError("GetCurrentNodeBatchList() not found monster id : " + monsterInfo.m_listBatch[i][j]);
                    continue;
                }
                listBatch.Add(new BattleActorInfo(tdStruct));
            }
            listResult.Add(listBatch);
        }
        return listResult;
    }

    // 获取结算信息
    public CSettlementInfo GetSettlementInfo()
    {
        if (m_iCurrentTrialID == -1)
        {
            return null;
        }

        CSettlementInfo infoResult = new CSettlementInfo();
        infoResult.m_iScoreBase = m_Package.Score;
        infoResult.m_iScoreExplore = m_Package.ScoreExplore + CalculateLastFloorExploreScore();
        infoResult.m_listRewards = m_Package.GetRewardsScore();

        TDStruct.Trial tdData = Singleton<TrialConfig>.instance.GetTrialById(m_iCurrentTrialID);
        if (tdData != null)
        {
            if (!CheckRoleDead())
            {
                infoResult.m_iRoleAlive = tdData.No_casualties_score;
            }
            infoResult.m_iScoreClearance = tdData.Complete_score;
        }

        infoResult.CalculateScoreTotal();
        return infoResult;
    }

    // 停止角色移动
    public void StopPlayerTraveller()
    {
        if (m_Scene != null)
            m_Scene.PlayerTraveller.Stop();
    }

    #endregion public

    #region 请求与可用性检查
    public void RequestEnter(int iTrialID, int iMajorID, List<long> listPartnerId)
    {
        m_iCurrentTrialID = iTrialID;
        m_iCurrentFloor = 1;
        c2s_trial_register enter = new c2s_trial_register();
        enter.trial_id = m_iCurrentTrialID;
        enter.major_id = iMajorID;

        enter.partner_unique_id_list = new List<long>();
        for (int i = 0; i < listPartnerId.Count; i++)
        {
            enter.partner_unique_id_list.Add(listPartnerId[i]);
        }
        NSocket.GetInstance().SendData(serviceNo.c2s_trial_register, enter);
    }

    public void RequestExit()
    {
        c2s_trial_exit exit = new c2s_trial_exit();
        exit.trial_id = m_iCurrentTrialID;
        NSocket.GetInstance().SendData(serviceNo.c2s_trial_exit, exit);
    }

    #endregion 请求与可用性检查

    #region 特效

    /// <summary>
    /// 计算上一层的探索分数
    /// </summary>
    /// <returns></returns>
    private int CalculateLastFloorExploreScore()
    {
        TDStruct.Trial trialData = Singleton<TrialConfig>.instance.GetTrialById(m_iCurrentTrialID);
        if (trialData == null)
        {
            return 0;
        }

        if (m_iCurrentFloor == -1)
        {
            return 0;
        }

        if (trialData.Floor_count != m_iCurrentFloor)     // 到达最大层数视为上一层
        {
            return 0;
        }

        if (m_dicCapturedNodes.Count < 10)
        {
            return 0;
        }
        TDStruct.TrialFloorMon trialFloorMon = Singleton<TrialFloorConfig>.instance.GetTrialFloorMonById(CurrentFloorID);
        if (trialFloorMon == null)
        {
            return 0;
        }
        return trialFloorMon.Perfect_score;
    }

    /** 飞行特效类型 */
    public enum FlyEffectType
    {
        eWorld2UI,
        eWorld2World,
    }
    /**
     * 
     *  特效飞行
     * */

    void PlayFlyEffect(GameObject obj, Vector3 startPos, Vector3 endPos, Camera uiCamera, Camera worldCamera, FlyEffectType flyEffectType, UnityAction pCallBack)
    {
        if (obj == null) return;

        switch (flyEffectType)
        {
            case FlyEffectType.eWorld2UI:
                    if (uiCamera != null && worldCamera != null)
                    {
                        Vector3 vOut = worldCamera.WorldToScreenPoint(startPos);
                        Vector3 vUiPos = uiCamera.ScreenToWorldPoint(vOut);

                        GlobalFunction.ChangeLayer(obj, LayerMask.NameToLayer("UI"), true);
                        obj.transform.position = vUiPos;

                        float timing = 0;
                        int timerID = 0;
                        timerID = Singleton<TimerManager>.instance.AddLoopFrameTimerAction(
                        1,
                        (object obj1) =>
                        {
                            timing += Time.deltaTime;
                            obj.transform.position = Vector3.Lerp(vUiPos, endPos, timing);

                            if (timing >= 1)
                            {
                                if (pCallBack != null)
                                {
                                    pCallBack.Invoke();
                                }
                                Singleton<TimerManager>.instance.RemoveTimer(timerID);
                            }
                        },
                        null);
                    }
                break;

            case FlyEffectType.eWorld2World:

                    float timing1 = 0;
                    int timerID1 = 0;
                    timerID1 = Singleton<TimerManager>.instance.AddLoopFrameTimerAction(
                    1,
                    (object obj1) =>
                    {
                        timing1 += Time.deltaTime;
                        obj.transform.position = Vector3.Lerp(startPos, endPos, timing1);

                        if (timing1 >= 1)
                        {
                            if (pCallBack != null)
                            {
                                pCallBack.Invoke();
                            }
                            Singleton<TimerManager>.instance.RemoveTimer(timerID1);
                        }
                    },
                    null);
                break;

        }
    }

    void PlayBoxItemEffect(TDStruct.TrialRewardType rewardConfigData, Action<int> pCallBack, UnityAction pAllCallBack, bool bLastItem)
    {
        if (rewardConfigData == null)
        {
            return;
        }

        string objPath = rewardConfigData.Scene_obj;

        // 加载消耗物品
        UnityEngineHelper.LoadAssetBundleGo(objPath, (name, newObj) =>
        {
            float flyMin = -3.0f;
            float flyMax = 3.0f;
            float randomCutX = UnityEngine.Random.Range(flyMin, flyMax);
            float randomCutZ = UnityEngine.Random.Range(flyMin, flyMax);

            GameObject layerObj = m_Scene.DefaultSectionManager.GetLayerGo(Game.Graph.LayerEnum.Terrain) as GameObject;

            //设置父物体
            newObj.transform.parent = layerObj.transform;

            // 坐标设置
            newObj.transform.position = m_Scene.PlayerTraveller.Position + new Vector3(randomCutX, 0, randomCutZ);

            // 飞行特效
            Animation anim = newObj.GetComponentInChildren<Animation>();
            if (anim != null)
            {
                string animName = rewardConfigData.Scene_obj_drop_anim;
                anim.Play(animName);


                int animationTimerID = 0;
                animationTimerID = Singleton<TimerManager>.instance.AddLoopTimerAction(
                    0.1f, 
                    (object obj) => 
                    {
                    if (anim.IsPlaying(animName) == false)
                    {
                        anim.Stop();
                        Singleton<TimerManager>.instance.RemoveTimer(animationTimerID);

                        //下落到地面之后显示物体
                        Singleton<TimerManager>.instance.AddTimerAction(0.15f, (object tmp) =>
                        {
                            if (newObj == null)
                                return;
                                            Transform tran = newObj.transform.Find("wupin/tuowei");
                                            if (tran != null)
                                            {
                                                tran.gameObject.SetActive(true);
                                            }                            
                                        }, null);


                        switch (rewardConfigData.Type)
                        {
                            case "qifengfu":// 祈福符
                            case "recover":// 回复品
                            case "score":// 月影币
                            {
                                ui_trial_main mainUIPanel = (ui_trial_main)Singleton<ViewControl>.instance.GetOpenedPanel("ui_trial_main");
                                if (mainUIPanel == null)
                                {
                                    break;
                                }

                                Vector3 vUITargetPos = Vector3.zero;
                                if (rewardConfigData.Type == "qifengfu")
                                {
                                    vUITargetPos = mainUIPanel.qifengfuNum.transform.position;
                                }
                                else if (rewardConfigData.Type == "recover")
                                {
                                    vUITargetPos = mainUIPanel.right_yao.transform.position;
                                }
                                else if (rewardConfigData.Type == "score")
                                {
                                    vUITargetPos = mainUIPanel.crystalNum.transform.position;
                                }

                                PlayFlyEffect(newObj, newObj.transform.position, vUITargetPos, Main.UIRootCamera(), Camera.main, FlyEffectType.eWorld2UI, () =>
                                {
                                    if (pCallBack != null)
                                    {
                                        pCallBack(rewardConfigData.Reward_id);
                                    }
                                    if (bLastItem && pAllCallBack != null)
                                        pAllCallBack();
                                    GameObject.DestroyImmediate(newObj);
                                });
                                break;
                            }
                            default:
                            {
                                PlayFlyEffect(newObj, newObj.transform.position, m_Scene.PlayerTraveller.Position, null, null, FlyEffectType.eWorld2World, () =>
                                {
                                    if (pCallBack != null)
                                    {
                                        pCallBack(rewardConfigData.Reward_id);
                                    }

                                    if (bLastItem && pAllCallBack != null)
                                        pAllCallBack();
                                    GameObject.DestroyImmediate(newObj);
                                });
                                break;
                            }
                        }
                    }
                },null,-1,false);
            }
        });
    }

    public void PlayBoxEffect(List<p_trial_reward> itemList, int addScore, Action<int> pCallBack, UnityAction pAllCallBack)
    {
        if (addScore > 0)
        {
            TDStruct.TrialRewardType rewardConfigData = Singleton<TrialRewardTypeConfig>.instance.GetRewardByType("score");
            if (rewardConfigData != null)
            {
                int newNum = addScore / 20;
                int remNum = addScore % 20;
                if (remNum > 0)
                    newNum++;
                for (int i = 0; i < newNum; ++i)
                {
                    p_trial_reward itemNew = new p_trial_reward();
                    itemNew.reward_id = rewardConfigData.Reward_id;
                    itemNew.num = addScore;
                    itemList.Add(itemNew);
                }

            }
        }
        for (int i = 0; i < itemList.Count; ++i)
        {

            TDStruct.TrialRewardType rewardConfigData = Singleton<TrialRewardTypeConfig>.instance.GetRewardById(itemList[i].reward_id);
            if (rewardConfigData != null)
            {
                if (rewardConfigData.Type == "score")
                {
                    PlayBoxItemEffect(rewardConfigData, pCallBack, pAllCallBack, ((i == itemList.Count - 1) ? true : false));
                }
                else
                {

                    for (int k = 0; k < itemList[i].num; ++k)
                    {
                        PlayBoxItemEffect(rewardConfigData, pCallBack, pAllCallBack, ((i == itemList.Count - 1) ? true : false));
                    }
                }
            }
        }
    }


    #endregion

    #region 请求需求
    // 战斗
    public void RequestBattle()
    {
        c2s_trial_camp_battle battle = new c2s_trial_camp_battle();
        battle.formation = new p_formation();
        battle.formation.major_id = m_iCurrentMajorID;
        battle.formation.partner_pos = new List<p_partner_pos>();
        for (int i = 0; i < m_listBattleRole.Count; i++)
        {
            if (m_listBattleRole[i] == null)
            {
                continue;
            }

            if (m_listBattleRole[i].eType == BattleActorType.Partner)
            {
                p_partner_pos pos = new p_partner_pos();
                pos.formation_pos = i + 1;
                pos.partner_unique_id = m_listBattleRole[i].lID;
                battle.formation.partner_pos.Add(pos);
            }
        }
        battle.pos = m_Scene.PlayerTraveller.NodeId;
        battle.trial_id = m_iCurrentTrialID;

        NSocket.GetInstance().SendData(serviceNo.c2s_trial_camp_battle, battle);
    }
    [ObsoleteAttribute]
    // 战斗结束
    public void RequestBattleFinish()
    {
        c2s_trial_battle msg = new c2s_trial_battle();
        msg.pos = m_Scene.PlayerTraveller.NodeId;
        msg.trial_id = m_iCurrentTrialID;
        for (int i = 0; i < m_listBattleRole.Count; i++)
        {
            if (m_listBattleRole[i] == null)
            {
                continue;
            }

            if (m_listBattleRole[i].eType == BattleActorType.Partner)
            {
                msg.partner_unique_id_list.Add(m_listBattleRole[i].lID);
            }
        }

        NSocket.GetInstance().SendData(serviceNo.c2s_trial_battle, msg);
    }

    // 下一层
    public void RequestNextFloor()
    {
        TDStruct.Trial tdData = Singleton<TrialConfig>.instance.GetTrialById(m_iCurrentTrialID);
        if (tdData == null)
        {
            UnityEngine.Debug.Log("trial id not exist " + m_iCurrentTrialID+". CTrialManager::RequestNextFloor() fail");
            return;
        }

        if (CurrentFloorIndex >= tdData.Floor_count)
        {
            GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL, new OpenPanelMsg("ui_trial_end",true));
            return;
        }

        GlobalFunction.ShowBox1(Singleton<CommonMsgConfig>.instance.GetString(1152), 2, false, (MsgBoxData data) =>
        {
            c2s_trial_next_floor msg = new c2s_trial_next_floor();

            msg.trial_id = m_iCurrentTrialID;
            msg.floor = ++m_iCurrentFloor;
            NSocket.GetInstance().SendData(serviceNo.c2s_trial_next_floor, msg);                                                                    
        }, null,"确认","取消");

    }

    // 打开宝箱
    public void RequestOpenBox(bool bUseSeal)
    {
        c2s_trial_open_box msg = new c2s_trial_open_box();
        msg.pos = m_Scene.PlayerTraveller.NodeId;
        msg.trial_id = m_iCurrentTrialID;
        msg.use_seal = bUseSeal ? 1 : 0;

        NSocket.GetInstance().SendData(serviceNo.c2s_trial_open_box, msg);
    }

    // 补给
    public void RequestSupply()
    {
        c2s_trial_buji msg = new c2s_trial_buji();
        msg.pos = m_Scene.PlayerTraveller.NodeId;
        msg.trial_id = m_iCurrentTrialID;

        NSocket.GetInstance().SendData(serviceNo.c2s_trial_buji, msg);
    }

    // 献上祈福
    public void RequestBlessing()
    {
        c2s_trial_jiachi msg = new c2s_trial_jiachi();
        msg.pos = m_Scene.PlayerTraveller.NodeId;
        msg.trial_id = m_iCurrentTrialID;

        NSocket.GetInstance().SendData(serviceNo.c2s_trial_jiachi, msg);
    }


    // 选择祈福
    public void RequestBlessingSelected(int iID)
    {
        c2s_trial_jiachi_select msg = new c2s_trial_jiachi_select();
        msg.pos = m_Scene.PlayerTraveller.NodeId;
        msg.trial_id = m_iCurrentTrialID;
        msg.buff_id = iID;

        NSocket.GetInstance().SendData(serviceNo.c2s_trial_jiachi_select, msg);
    }

    // 请求商店列表
    public void RequestShopList()
    {
        c2s_trial_shop_list msg = new c2s_trial_shop_list();
        msg.pos = m_Scene.PlayerTraveller.NodeId;
        msg.trial_id = m_iCurrentTrialID;

        NSocket.GetInstance().SendData(serviceNo.c2s_trial_shop_list, msg);
    }

    // 购买商店物品
    public void RequestShopBuy(int iIndex)
    {
        c2s_trial_shop_buy msg = new c2s_trial_shop_buy();
        msg.pos = m_Scene.PlayerTraveller.NodeId;
        msg.trial_id = m_iCurrentTrialID;
        msg.index = iIndex;

        NSocket.GetInstance().SendData(serviceNo.c2s_trial_shop_buy, msg);
    }

    // 逛神秘区域
    public void RequestOpenMysteryArea()
    {
        c2s_trial_open_jiejie msg = new c2s_trial_open_jiejie();
        msg.pos = m_Scene.PlayerTraveller.NodeId;
        msg.trial_id = m_iCurrentTrialID;

        NSocket.GetInstance().SendData(serviceNo.c2s_trial_open_jiejie, msg);
    }

    // 请求使用回复品
    public void RequestUseRecover(long iID)
    {
        c2s_trial_use_recover msg = new c2s_trial_use_recover();
        msg.trial_id = m_iCurrentTrialID;
        msg.id = iID;
        NSocket.GetInstance().SendData(serviceNo.c2s_trial_use_recover, msg);
    }

    #endregion 请求需求

    #region 服务端返回
    // 进入试炼
    void OnEnter(s2c_trial_register msg)
    {
        m_iCurrentMajorID = -1;
        CurrentMajorIsDead = false;
        if (CheckMsgOK(msg.code) == false || m_iCurrentTrialID <= -1)
        {
            m_iCurrentTrialID = -1;
            m_iCurrentFloor--;
            return;
        }
        
        Singleton<ViewControl>.instance.CloseAllOpenedUI();
        CTrialInfo trialInfo = AddTrialInfo(m_iCurrentTrialID);
        trialInfo.m_bIsEntered = true;
        m_listPartners.Clear();
        for (int i = 0; i < msg.partner_unique_id_list.Count; i++)
        {
            m_listPartners.Add(msg.partner_unique_id_list[i]);
            PartnerInfo partnerInfo = Proxy<PlayerProxy>.Instance.GetPartnerInfo(msg.partner_unique_id_list[i]);
            partnerInfo.curHp = partnerInfo.hp;
        }

        ActorInfo majorInfo = Proxy<PlayerProxy>.Instance.GetActorInfo(msg.major_id);
        if (majorInfo == null)
        {
            UnityEngine.Debug.LogError("OnEnter => not found ActorInfo, major_id : " + msg.major_id);
            return;
        }

        m_iCurrentMajorID = msg.major_id;
        majorInfo.curHp = majorInfo.hp;


        m_listBattleRole.Clear();
        // 构建节点信息
       CreateNodeInfo(msg.event_list);
        // 事件缓存
        m_listEventsCache = msg.event_list;

        if (m_listEventsCache.Count != 10)
        {
            for (int i = 0; i < m_listEventsCache.Count; i++)
            {
                UnityEngine.Debug.LogError("enter msg event num error.");
                UnityEngine.Debug.LogError("%d : pos<" + m_listEventsCache[i].pos + "%d>, event<" + m_listEventsCache[i].event_type.ToString() + ">");
            }
        }

        // 发送加载
        GlobalFunction.SendNotification(ENotificationIDs.loading, new CTrialLoader(new CTrialLoaderParam(m_iCurrentTrialID, m_iCurrentFloor)));
        Proxy<LoginProxy>.Instance.NeedNetwork = true;
        // 观察者
        Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.GO_TO_MAIN_MENU, OnGotoMainMenu);
    }

    // 进入战斗
    void OnBattle(s2c_trial_camp_battle msg)
    {
        if (CheckMsgOK(msg.code) == false)
        {
            return;
        }
    }

    // 战斗结束
    [ObsoleteAttribute]
    void OnBattleFinish(s2c_trial_battle msg)
    {
        if (CheckMsgOK(msg.code) == false || m_iCurrentTrialID <= -1)
        {
            return;
        }


        DeleteCurrentNodeAttachment();
        if (msg.buff_id > 0)
        {
            ui_trial_reward.UIData uiPanelData = new ui_trial_reward.UIData();
            ui_trial_reward.UIItemData uiItem = new ui_trial_reward.UIItemData();
            uiItem.mID = msg.buff_id;
            uiItem.mUIType = ui_trial_reward.UIItemData.UIType.eBuffGet;

            uiPanelData.mIDList.Add(uiItem);
            GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL, new OpenPanelMsg("ui_trial_reward", true, null, uiPanelData));
        }
        // 移除触发器
        INode node = m_Scene.DefaultSectionManager.GetNode(m_Scene.PlayerTraveller.NodeId);
        List<IAttachment> listAtt = m_Scene.DefaultSectionManager.GetAttachmentsByNode(node);
        if (listAtt.Count > 0)
        {
            int globalTrigger = listAtt[0].GetGlobalTrigger();
            Trigger.TriggerInfo info = Proxy<TriggerProxy>.Instance.GetTriggerInfo(globalTrigger, Trigger.DynamicTriggerType.Trial);
            if (info != null)
            {
                if (info.triggerConditions != null)
                {
                    info.triggerConditions.Clear();
                    UnityEngine.Debug.Log(globalTrigger.ToString() + "trigger conditions clear");
                }
            }
        }

        // 置为已探索
        ITrialNode n = (ITrialNode)node;
        n.IsCaptured = true;

        // 通知探索
        Singleton<CTrialManager>.instance.OnNodeCaptured(m_Scene.PlayerTraveller.NodeId);
        node.CheckTrigger_AttachmentStopped(m_Scene.PlayerTraveller);
        
    }

    //战斗结束胜利
    public void OnBattleSuccess()
    {
        DeleteCurrentNodeAttachment();
        // 移除触发器
        INode node = m_Scene.DefaultSectionManager.GetNode(m_Scene.PlayerTraveller.NodeId);
        List<IAttachment> listAtt = m_Scene.DefaultSectionManager.GetAttachmentsByNode(node);
        if (listAtt.Count > 0)
        {
            int globalTrigger = listAtt[0].GetGlobalTrigger();
            Trigger.TriggerInfo info = Proxy<TriggerProxy>.Instance.GetTriggerInfo(globalTrigger, Trigger.DynamicTriggerType.Trial);
            if (info != null)
            {
                if (info.triggerConditions != null)
                {
                    info.triggerConditions.Clear();
                    UnityEngine.Debug.Log(globalTrigger.ToString() + "trigger conditions clear");
                }
            }
        }

        // 置为已探索
        ITrialNode n = (ITrialNode)node;
        n.IsCaptured = true;

        // 通知探索
        Singleton<CTrialManager>.instance.OnNodeCaptured(m_Scene.PlayerTraveller.NodeId);
        node.CheckTrigger_AttachmentStopped(m_Scene.PlayerTraveller);
    }


    //战斗结果
    void OnBattleResult(s2c_trial_battle_result msg)
    {
        if (msg.result != 1 || m_iCurrentTrialID <= -1)
        {
            return;
        }
        m_iBattleResultBuffID = msg.buff_id;
    }

    // 下一层
    void OnNextFloor(s2c_trial_next_floor msg)
    {
        Proxy<TriggerProxy>.Instance.ClearAllDynamicTrigger(Trigger.DynamicTriggerType.Trial);
        m_dicCapturedNodes.Clear();
        if (CheckMsgOK(msg.code) == false || m_iCurrentTrialID <= -1)
        {
            m_iCurrentTrialID = -1;
            m_iCurrentFloor--;
            return;
        }

        CreateNodeInfo(msg.event_list);
        m_listEventsCache = msg.event_list;

        if (m_Scene != null)
        {
            m_Scene.Visible = false;
            m_Scene.Dispose();
            m_Scene = null;
        }
		m_Scene = new CTrialScene();
		m_Scene.Create(m_iCurrentTrialID,m_iCurrentFloor);
    }

    // 打开宝箱
    void OnOpenBox(s2c_trial_open_box msg)
    {
        if (CheckMsgOK(msg.code) == false)
        {
            return;
        }

        if (msg.is_seal == 1)
        {
            CBoxInfo info = null;
            if (m_dicBoxInfos.TryGetValue(m_Scene.PlayerTraveller.NodeId, out info))
            {
                info.m_bIsSeal = true;
                ui_trial_unseal.UIData UIPanelData = new ui_trial_unseal.UIData();
                UIPanelData.mUIType = ui_trial_unseal.UIData.UIType.eBox;
                UIPanelData.obj = info.m_iBoxID;
                GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL, new OpenPanelMsg("ui_trial_unseal", true, null, UIPanelData));
            }
        }
        else
        {
            // 移除触发器
            int iNodeId = m_Scene.PlayerTraveller.NodeId;

            INode node = m_Scene.DefaultSectionManager.GetNode(iNodeId);
            List<IAttachment> listAtt = node.GetAttachments();
            if (listAtt.Count <= 0)
            {
                return;
            }

            listAtt[0].AttachmentView.PlayAnimation("s_shilian_baoxiang_open", WrapMode.Once);
            // 移除触发点交互气泡
            listAtt[0].HideInteractionBubble();
            
            // 播放打开音效
            AudioManager.Instance.PlayAudio(AudioManager.AudioType.eCommon, "uisound10",
                   AudioManager.AudioSpaceType.e2D,
                   AudioManager.AudioCreateType.eNew);

            // 飞行粒子
            Singleton<TimerManager>.instance.AddTimerAction(
            1,
            (object obj) =>
            {
                // 展示获得列表
                PlayBoxEffect(msg.reward_list, msg.add_score, null, () =>
                {
                    listAtt[0].AttachmentView.PlayAnimation("s_shilian_baoxiang_lost", WrapMode.Once);
                    Singleton<TimerManager>.instance.AddTimerAction(
                        1,
                        (object obj_) =>
                        {
                            DeleteCurrentNodeAttachmentByID(iNodeId);
                        }, null);
                    ui_trial_reward.UIData uiPanelData = new ui_trial_reward.UIData();
                    for (int k = 0; k < msg.reward_list.Count; k++)
                    {
                        if (Singleton<TrialRewardTypeConfig>.instance.IsAntique(msg.reward_list[k].reward_id))
                        {
                            ui_trial_reward.UIItemData uiItem = new ui_trial_reward.UIItemData();
                            uiItem.mID = msg.reward_list[k].reward_id;
                            uiItem.mUIType = ui_trial_reward.UIItemData.UIType.eAntiqueGet;
                            uiPanelData.mIDList.Add(uiItem);
                        }
                    }
                    if (uiPanelData.mIDList.Count > 0)
                    {
                        GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL, new OpenPanelMsg("ui_trial_reward", true, null, uiPanelData));
                    }
                    GlobalFunction.SendNotification(ENotificationIDs.trial_refresh_main_ui, null);
                });
            },
            null);
        }
    }

    // 补给
    void OnSupply(s2c_trial_buji msg)
    {
        if (CheckMsgOK(msg.code) == false)
        {
            return;
        }

        PlayBoxEffect(msg.reward_list, 0, null,() =>
        {
            ui_trial_reward.UIData uiPanelData = new ui_trial_reward.UIData();
            for (int k = 0; k < msg.reward_list.Count; k++)
            {
                if (Singleton<TrialRewardTypeConfig>.instance.IsAntique(msg.reward_list[k].reward_id))
                {
                    ui_trial_reward.UIItemData uiItem = new ui_trial_reward.UIItemData();
                    uiItem.mID = msg.reward_list[k].reward_id;
                    uiItem.mUIType = ui_trial_reward.UIItemData.UIType.eAntiqueGet;
                    uiPanelData.mIDList.Add(uiItem);
                }
            }
            if (uiPanelData.mIDList.Count > 0)
            {
                GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL, new OpenPanelMsg("ui_trial_reward", true, null, uiPanelData));
            }
            GlobalFunction.SendNotification(ENotificationIDs.trial_refresh_main_ui, null);
        });

        DeleteCurrentNodeAttachment();
    }

    // 祈福
    void OnBlessing(s2c_trial_jiachi msg)
    {
        if (CheckMsgOK(msg.code) == false)
        {
            return;
        }

        GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL, new OpenPanelMsg("ui_trial_suit",true,null, msg.buff_id_list));
    }

    // 选择祈福
    void OnBlessingSelected(s2c_trial_jiachi_select msg)
    {
        if (CheckMsgOK(msg.code) == false)
        {
            return;
        }

        GlobalFunction.ClosePanel("ui_trial_suit");
        GlobalFunction.SendNotification(ENotificationIDs.trial_refresh_main_ui, null);
        DeleteCurrentNodeAttachment();
    }

    // 请求商店列表 s2c_trial_shop_list
    void OnShopList(s2c_trial_shop_list msg)
    {
        if (CheckMsgOK(msg.code) == false)
        {
            return;
        }

        m_listShops.Clear();
        for (int i = 0; i < msg.shop_list.Count; i++)
        {
            p_trial_shop shop = new p_trial_shop();
            shop.id = msg.shop_list[i].id;
            shop.index = msg.shop_list[i].index;
            shop.is_buy = msg.shop_list[i].is_buy;
            shop.reward_id = msg.shop_list[i].reward_id;
            m_listShops.Add(shop);
        }

        if (CheckShopSellOut())
        {
            DeleteCurrentNodeAttachment();
        }
        else
        {
            GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL, new OpenPanelMsg("ui_trial_shop", true, null, msg.shop_list));
        }
    }

    // 购买商店物品 s2c_trial_shop_buy
    void OnShopBuy(s2c_trial_shop_buy msg)
    {
        if (CheckMsgOK(msg.code) == false)
        {
            return;
        }

        for (int i = 0; i < m_listShops.Count; i++)
        {
            if (m_listShops[i].index == msg.index)
            {
                m_listShops[i].is_buy = 1;
                TDStruct.TrialShop shopData = Singleton<TrialShopConfig>.instance.GetTrialShopById(m_listShops[i].id);
                if (shopData.Type == 1)
                {
                    if (Singleton<TrialRewardTypeConfig>.instance.IsAntique(m_listShops[i].reward_id))
                    {
                        ui_trial_reward.UIData UIPanelData = new ui_trial_reward.UIData();
                        ui_trial_reward.UIItemData UIItem = new ui_trial_reward.UIItemData();
                        UIItem.mID = m_listShops[i].reward_id;
                        UIItem.mUIType = ui_trial_reward.UIItemData.UIType.eAntiqueGet;
                        UIPanelData.mIDList.Add(UIItem);
                        GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL, new OpenPanelMsg("ui_trial_reward", true, null, UIPanelData));
                    }
                    else
                    {
                        TDStruct.TrialRewardType rewardData = Singleton<TrialRewardTypeConfig>.instance.GetRewardById(m_listShops[i].reward_id);
                        if (rewardData != null)
                        {
                            GlobalFunction.ShowBox1(
                            string.Format(Singleton<CommonMsgConfig>.instance.GetString(1153), shopData.Num, rewardData.Name),
                            1);
                        }
                    }
                }
            }
        }

        GlobalFunction.SendNotification(ENotificationIDs.trial_refresh_shop_ui, m_listShops);
        GlobalFunction.SendNotification(ENotificationIDs.trial_refresh_main_ui, null);
        if (CheckShopSellOut())
        {
            DeleteCurrentNodeAttachment();
        }
    }

    // 打开获取神秘区域 s2c_trial_open_jiejie
    void OnOpenMysteryArea(s2c_trial_open_jiejie msg)
    {
        if (CheckMsgOK(msg.code) == false)
        {
            return;
        }

        if (msg.event_index == 1 || msg.event_index == 2 || msg.event_index == 3 || msg.event_index == 5)
        {
          

            PlayBoxEffect(msg.reward_list, msg.add_score, null, () =>
            {   ui_trial_reward.UIData uiPanelData = new ui_trial_reward.UIData();
                switch (msg.event_index)
                {
                    case 1:
                        break;
                    case 2:
                        {
                            for (int i = 0; i < msg.reward_list.Count; i++)
                            {
                                ui_trial_reward.UIItemData uiAntiqueItem = new ui_trial_reward.UIItemData();
                                uiAntiqueItem.mUIType = ui_trial_reward.UIItemData.UIType.eAntiqueGet;
                                uiAntiqueItem.mID = msg.reward_list[i].reward_id;
                                uiPanelData.mIDList.Add(uiAntiqueItem);
                            }
                        }
                        break;
                    case 3:
                        {
                            ui_trial_reward.UIItemData uiBuffItem = new ui_trial_reward.UIItemData();
                            uiBuffItem.mUIType = ui_trial_reward.UIItemData.UIType.eBuffGet;
                            uiBuffItem.mID = msg.buff_id;
                            uiPanelData.mIDList.Add(uiBuffItem);
                        }
                        break;
                    case 5:
                        {
                            ui_trial_reward.UIItemData uiBuffItem = new ui_trial_reward.UIItemData();
                            uiBuffItem.mUIType = ui_trial_reward.UIItemData.UIType.eBuffLose;
                            uiBuffItem.mID = msg.buff_id;
                            uiPanelData.mIDList.Add(uiBuffItem);
                        }
                        break;
                }
                GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL, new OpenPanelMsg("ui_trial_reward", true, null, uiPanelData));
                GlobalFunction.SendNotification(ENotificationIDs.trial_refresh_main_ui, null);
            });
            // 销毁模型
            DeleteCurrentNodeAttachment();
        }
        else if (msg.event_index == 4)
        {
            // 进入战斗
            DeleteCurrentNodeAttachment();
            m_Scene.BattleForm();
        }
    }

    // 获得奖励
    void OnReward(s2c_trial_reward msg)
    {
        m_Package.Refresh(msg);
        GlobalFunction.SendNotification(ENotificationIDs.trial_refresh_buff, null);
        GlobalFunction.SendNotification(ENotificationIDs.trial_refresh_recover, null);
    }

    // 退出试炼
    void OnExit(s2c_trial_exit msg)
    {
        if (CheckMsgOK(msg.code) == false)
        {
            return;
        }

        GoToExit();
    }

    void GoToExit()
    {
        LockGroup = -1;
        m_iCurrentTrialID = -1;
        PVEManager.EnterPVE();
        GlobalFunction.ClosePanel("ui_trial_main");
        ui_main_menu.OpenPanel(null, ui_main_menu.UIType.ePVE);

        Singleton<TimerManager>.instance.AddFrameTimerAction(1,
            (object obj) =>
            {
                Proxy<TriggerProxy>.Instance.CheckTrigger(TriggerProxy.cTrialExit, TDStruct.TriggerType.TrialState, null);
            }, null);
        Proxy<LoginProxy>.Instance.NeedNetwork = false;
        Singleton<NotificationCenter>.instance.RemoveObserver(this);

    }

    // 添加恢复道具
    public void OnUseRecover(s2c_trial_use_recover msg)
    {
        if (CheckMsgOK(msg.code) == false)
        {
            return;
        }

        if (msg.id == Proxy<PlayerProxy>.Instance.PlayerInfo.CurActorId)
        {
            ActorInfo actorInfo = Proxy<PlayerProxy>.Instance.GetActorInfo((int)msg.id);
            actorInfo.curHp = msg.new_hp;
        }
        else
        {
            PartnerInfo partnerInfo = Proxy<PlayerProxy>.Instance.GetPartnerInfo(msg.id);
            partnerInfo.curHp = msg.new_hp;
        }
        GlobalFunction.SendNotification(ENotificationIDs.trial_add_hp, msg);
    }

    // 实时更新HP
    public void OnRefreshHP(s2c_trial_refresh_hp msg)
    {
        for (int i = 0; i < msg.hp_list.Count; i++)
        {
            ActorInfo actorInfo = Proxy<PlayerProxy>.Instance.GetActorInfo((int)msg.hp_list[i].id);
            if (actorInfo != null)
            {
                actorInfo.curHp = msg.hp_list[i].hp;
                continue;
            }

            PartnerInfo partnerInfo = Proxy<PlayerProxy>.Instance.GetPartnerInfo(msg.hp_list[i].id);
            if (partnerInfo != null)
            {
                partnerInfo.curHp = msg.hp_list[i].hp;
                continue;
            }

            UnityEngine.Debug.Log("OnRefreshHP -> Actor id not not found : " + msg.hp_list[i].id);
        }
    }

    // 重连后刷新HP
    public void OnReconnect(s2c_trial_reconnect s2c)
    {
        if (s2c == null)
        {
            return;
        }

        if (CheckMsgOK(s2c.code) == false)
        {
            // 正常退出试炼界面
            GoToExit();
            return;
        }
        
        if (s2c.hp_list != null)
        {
            for (int i = 0; i < s2c.hp_list.Count; i++)
            {
                ActorInfo actorInfo = Proxy<PlayerProxy>.Instance.GetActorInfo((int)s2c.hp_list[i].id);
                if (actorInfo != null)
                {
                    actorInfo.curHp = s2c.hp_list[i].hp;
                    continue;
                }

                PartnerInfo partnerInfo = Proxy<PlayerProxy>.Instance.GetPartnerInfo(s2c.hp_list[i].id);
                if (partnerInfo != null)
                {
                    partnerInfo.curHp = s2c.hp_list[i].hp;
                    continue;
                }

                UnityEngine.Debug.Log("OnReconnect -> Actor id not not found : " + s2c.hp_list[i].id);
            }
        }
    }
    #endregion 服务端返回

    #region 通知
    
    public void OnNetworkClosed(INotification noti)
    {
        Singleton<TimerManager>.instance.AddTimerAction(0.001f,
            (object obj) =>
            {
                StopPlayerTraveller();
            }, null);
    }

    void OnGotoMainMenu(INotification notification)
    {
        OnExit(new s2c_trial_exit() { code = e_code.ok });
        Proxy<LoginProxy>.Instance.NeedNetwork = false;

        Singleton<ViewControl>.instance.CloseStackAndSubUI(false);

        if (Proxy<GameStoryProxy>.Instance.is_story_playing)
        {
            GlobalFunction.ClosePanel("ui_story");
            Proxy<GameStoryProxy>.Instance.EndStory(true, false);
        }
    }
    #endregion 通知

    #region other

    public void OnEnterTrial()
    {
        if (m_Scene != null)
        {
            m_Scene.Dispose();
            m_Scene = null;
        }

        m_Scene = new CTrialScene();
        m_Scene.Create(m_iCurrentTrialID, m_iCurrentFloor);
        GlobalFunction.OpenPanel("ui_trial_main");
        m_dicCapturedNodes.Clear();



        if(Proxy<PlayerProxy>.Instance.PlayerInfo.IsWatchTrialGuide == 0)
        {
            GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL, new OpenPanelMsg("ui_trial_guide", true, null, ui_trial_guide.GuideType.E_Trial));
            Proxy<PlayerProxy>.Instance.PlayerInfo.IsWatchTrialGuide = 1;
        }
    }

    public void OnCheckBox()
    {
        CBoxInfo info = null;
        if (m_dicBoxInfos.TryGetValue(m_Scene.PlayerTraveller.NodeId, out info) == false)
        {
            UnityEngine.Debug.LogError("OnCheckBox() not found box, node id : " + m_Scene.PlayerTraveller.NodeId);
            return;
        }

        if (info.m_bIsSeal)
        {
            // 打开封印界面
            ui_trial_unseal.UIData UIPanelData = new ui_trial_unseal.UIData();
            UIPanelData.mUIType = ui_trial_unseal.UIData.UIType.eBox;
            UIPanelData.obj = info.m_iBoxID;
            GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL, new OpenPanelMsg("ui_trial_unseal", true, null, UIPanelData));
        }
        else
        {
            // 打开宝箱
            RequestOpenBox(false);
        }
    }

    // 逛神秘区域
    public void OnCheckMysteryArea()
    {
        ui_trial_unseal.UIData UIPanelData = new ui_trial_unseal.UIData();
        UIPanelData.mUIType = ui_trial_unseal.UIData.UIType.eMysteryArea;
        GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL, new OpenPanelMsg("ui_trial_unseal", true, null, UIPanelData));
        m_Scene.PlayerTraveller.Stop();
    }

    // 检查角色全部死亡
    public bool CheckRoleAllDead()
    {
        if (m_bCurrentMajorIsDead)
        {
            bool bGameOver = true;
            for (int i = 0; i < m_listPartners.Count; i++)
            {
                PartnerInfo partnerInfo = Proxy<PlayerProxy>.Instance.GetPartnerInfo(m_listPartners[i]);
                if (partnerInfo.curHp > 0)
                {
                    bGameOver = false;
                    break;
                }
            }

            if (bGameOver)
            {
                return true;
            }
        }
        return false;
    }

    public void OnNodeCaptured(int iNodeID)
    {
        // 检查曾经被捕捉过
        if (CheckNodeIsCaptured(iNodeID))
        {
            AddCapturedNode(iNodeID);
        }
    }

    // 加载场景后
    public void OnLoadABFinish()
    {
        if (Singleton<CTrialManager>.instance.CheckRoleAllDead())
        {
            GlobalFunction.ShowBox1(Singleton<CommonMsgConfig>.instance.GetString(1368), 1, false, (MsgBoxData data) =>
            {
                Singleton<CTrialManager>.instance.RequestExit();
            });
            return;
        }

        if (m_iBattleResultBuffID > 0)
        {
            ui_trial_reward.UIData uiPanelData = new ui_trial_reward.UIData();
            ui_trial_reward.UIItemData uiItem = new ui_trial_reward.UIItemData();
            uiItem.mID = m_iBattleResultBuffID;
            uiItem.mUIType = ui_trial_reward.UIItemData.UIType.eBuffGet;

            uiPanelData.mIDList.Add(uiItem);
            GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL, new OpenPanelMsg("ui_trial_reward", true, null, uiPanelData));
        }
        m_iBattleResultBuffID = -1;
    }
    #endregion other

    #region private

    // 检查返回结果
    bool CheckMsgOK(e_code e)
    {
        if (e == e_code.ok)
        {
            return true;
        }

        string str = ErrorMsg.GetErrMsg(e);
        UnityEngine.Debug.LogError(str);
        return false;
    }

    // 检查商店是否售空 
    bool CheckShopSellOut()
    {
        bool bTmp = true;
        for (int i = 0; i < m_listShops.Count; i++)
        {
            if (m_listShops[i].is_buy == 0)
            {
                bTmp = false;
                break;
            }
        }
        return bTmp;
    }

    // 销毁当前节点的物体
    void DeleteCurrentNodeAttachment()
    {
        INode node = m_Scene.DefaultSectionManager.GetNode(m_Scene.PlayerTraveller.NodeId);
        List<IAttachment> listAtt = node.GetAttachments();
        if (listAtt.Count <= 0)
        {
            return;
        }
        
        m_Scene.DefaultSectionManager.DeleteAttachment(listAtt[0].AttachmentId);
    }

    // 销毁指定节点的物体
    void DeleteCurrentNodeAttachmentByID(int iNodeID)
    {
        INode node = m_Scene.DefaultSectionManager.GetNode(iNodeID);
        List<IAttachment> listAtt = node.GetAttachments();
        if (listAtt.Count <= 0)
        {
            return;
        }
		
        m_Scene.DefaultSectionManager.DeleteAttachment(listAtt[0].AttachmentId);
    }

    // 创建节点信息
    void CreateNodeInfo(List<p_trial_event_info> event_list)
    {
        m_dicBoxInfos.Clear();
        m_dicNodeInfos.Clear();

        p_trial_event_info eventInfo;
        for (int i = 0; i < event_list.Count; i++)
        {
            eventInfo = event_list[i];
            if (eventInfo.event_type == e_trail_event_type.e_trail_event_type_none)
            {
                continue;
            }
            // 构建节点信息
            CNodeInfo node_info = new CNodeInfo();
            node_info.m_bIsFinish = eventInfo.is_finish == 1;
            node_info.m_bIsReward = eventInfo.is_reward == 1;
            node_info.m_iNodeID = eventInfo.pos;
            if (eventInfo.event_type == e_trail_event_type.kill_small) // 击杀小怪
            {
                if (eventInfo.kill_mon_list.box_id != 0) // 使用箱子
                {
                    // 构建箱子信息
                    CBoxInfo box_info = new CBoxInfo();
                    box_info.m_iBoxID = eventInfo.kill_mon_list.box_id;
                    box_info.m_iNodeID = eventInfo.pos;
                    box_info.m_bIsSeal = false;
                    m_dicBoxInfos.Add(box_info.m_iNodeID, box_info);
                }

                // 构建怪物信息
                CMonsterInfo monster_info = new CMonsterInfo();
                monster_info.m_bIsBoss = false;
                monster_info.m_iDifficulty = eventInfo.kill_mon_list.difficulty_id;
                monster_info.m_listBatch = new List<List<int>>();
                for (int j = 0; j < eventInfo.kill_mon_list.batch_list.Count; j++)
                {
                    List<int> batchString = eventInfo.kill_mon_list.batch_list[j].mon_id_list;
                    List<int> tempBatch = new List<int>();
                    for (int k = 0; k < batchString.Count; k++)
                    {
                        tempBatch.Add(batchString[k]);
                    }
                    monster_info.m_listBatch.Add(tempBatch);
                }
                node_info.m_MonsterInfo = monster_info;
            }
            else if (eventInfo.event_type == e_trail_event_type.kill_boss)//击杀boss
            {
                // 构建怪物信息
                CMonsterInfo monster_info = new CMonsterInfo();
                monster_info.m_bIsBoss = true;
                monster_info.m_iDifficulty = eventInfo.kill_mon_list.difficulty_id;
                monster_info.m_listBatch = new List<List<int>>();
                for (int j = 0; j < eventInfo.kill_mon_list.batch_list.Count; j++)
                {
                    List<int> batchString = eventInfo.kill_mon_list.batch_list[j].mon_id_list;
                    List<int> tempBatch = new List<int>();
                    for (int k = 0; k < batchString.Count; k++)
                    {
                        tempBatch.Add(batchString[k]);
                    }
                    monster_info.m_listBatch.Add(tempBatch);
                }
                node_info.m_MonsterInfo = monster_info;
            }
            m_dicNodeInfos.Add(node_info.m_iNodeID, node_info);
        }
    }

    // 添加试炼信息
    CTrialInfo AddTrialInfo(int iTiralID)
    {
        CTrialInfo trialInfo = null;
        if (m_dicTrialInfo.TryGetValue(iTiralID, out trialInfo) == false)
        {
            trialInfo = new CTrialInfo();
            m_dicTrialInfo.Add(iTiralID, trialInfo);
        }

        return trialInfo;
    }

    //检查节点曾经是否已捕捉
    bool CheckNodeIsCaptured(int iNodeID)
    {
        // 是否是主节点
        if (IsMainNode(iNodeID) == false)
        {
            return false;
        }
        // 获取节点
        INode node = m_Scene.GetNode(iNodeID);
        if (node == null)
        {
            return false;
        }

        // 获取节点附件
        List<IAttachment> listAttachment = node.GetAttachments();
        IAttachment attTmp = null;
        for (int i = 0; i < listAttachment.Count; i++)
        {
            attTmp = listAttachment[i];
            int iTriggerID = attTmp.GetGlobalTrigger();
            Trigger.TriggerInfo info = Proxy<TriggerProxy>.Instance.GetTriggerInfo(iTriggerID, Trigger.DynamicTriggerType.Trial);
            if (info == null)
            {
                continue;
            }

            if (info.param == "TrainBattle")
            {
                return false;
            }

            if (info.msg == Trigger.MessageType.Callback && info.callback == Singleton<CTrialManager>.instance.OnCheckMysteryArea)
            {
                return false;
            }
        }
        return true;
    }

    // 添加已探索节点
    void AddCapturedNode(int iNodeID)
    {
        if (iNodeID == 0)
        {
            return;
        }

        if (m_dicCapturedNodes.ContainsKey(iNodeID))
        {
            return;
        }
        m_dicCapturedNodes.Add(iNodeID, iNodeID);
        GlobalFunction.SendNotification(ENotificationIDs.trial_refresh_progress, null);
    }

    #endregion private

    #region Audio
    //播放试炼场所的BGM 音效
    public static void PlayTrialAudio(int trialID)
    {
        TDStruct.Trial trialData = Singleton<TrialConfig>.instance.GetTrialById(trialID);
        if (trialData != null)
        {
            //背景音乐
            AudioManager.Instance.PlayAudio(AudioManager.AudioType.eBGMusic, trialData.Audio_name,
                AudioManager.AudioSpaceType.e2D,
                AudioManager.AudioCreateType.eOnly,
                true);
        }
        //播放场景物编配置音效条目
        Singleton<TimerManager>.instance.AddFrameTimerAction(1, (object obj) =>
         {
             GlobalFunction.SendNotification(ENotificationIDs.play_scene_obj_audio, null);
         }, null);
    }

    public static void StopTrialAudio()
    {
        AudioManager.Instance.StopAndDisposeAudio(AudioManager.AudioType.eBGMusic);
        AudioManager.Instance.StopAndDisposeAudio(AudioManager.AudioType.eSceneObj);
    }

    #endregion
}
