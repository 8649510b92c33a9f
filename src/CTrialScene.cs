/*
 * Builds and runs the map for one trial floor on top of the shared graph framework. Create looks
 * up the trial, resolves the floor's scene asset and loads it asynchronously. The load callback
 * then lays out nodes and edges from the events cached on CTrialManager, attaches triggers to each
 * event node, sets up the camera and the player traveller, and refreshes node states. Trigger
 * callbacks point either into CTrialManager requests or into BattleForm, which opens the formation
 * panel or starts a battle. The overrides supply the trial-specific node, state manager,
 * navigator, asset names and camera offset.
 */
using System;
using System.Collections.Generic;
using Trigger;
using TDStruct;
using UnityEngine;
using NetProtocal;
using Battle;
using Game.Graph;
using Game.Trial;

public class CTrialScene : GraphManager
{
    /// <summary>
    /// Holds the node carrying the boss event. It is reset to -1 on each scene load and set only by
    /// AddTrigger for a kill_boss event, so it stays -1 on a floor without one.
    /// </summary>
    int m_iCurrentExitNodeID = -1;
    /// <summary>
    /// Asset name of the loaded floor. It is also the prefix of the scene object and camera paths
    /// below.
    /// </summary>
    string m_sSceneRes = string.Empty;
    /// <summary>
    /// Bubble-trigger records appended by AddBubbleTrigger and emptied at the start of each
    /// InitNode.
    /// </summary>
    List<NodeInfo> m_list = new List<NodeInfo>();
    /// <summary>
    /// Per-node record of the callback trigger id and the bubble-show trigger id created for one
    /// bubble event.
    /// </summary>
    class NodeInfo
    {
        private int iNodeID = -1;
        private e_trail_event_type eType;

        public int callback_id;
        public int global_trigger_id;
        public string sBubblePrefabName;

        public NodeInfo(int id,
            e_trail_event_type e)
        {
            iNodeID = id;
            eType = e;
        }
    }

    /// <summary>
    /// Returns before Init when the trial id is unknown, so nothing is created. GetSceneRes only
    /// yields a name for a floor between 1 and the trial's floor count.
    /// </summary>
    public void Create(int iTrialID, int iFloor)
    {
        Trial trial = Singleton<TrialConfig>.instance.GetTrialById(iTrialID);
        if (trial == null)
        {
            Debug.Log("trial id not exist " + iTrialID + ". CTrialScene::Create() fail");
            return;
        }
        Init();

        m_sSceneRes = GetSceneRes(trial, iFloor);
        // The root and section objects exist before the asset arrives. LoadGraphRootCallback later
        // parents the loaded floor under the terrain layer.
        GameObject go = new GameObject("TrialScene");
        m_scene_root = go;
        m_section_root = new GameObject("TrialSection");
        m_section_root.transform.parent = m_scene_root.transform;
        // Work continues in LoadGraphRootCallback once the asset has loaded.
        UnityEngineHelper.LoadAssetBundleGo(m_sSceneRes, LoadGraphRootCallback);
    }

    public bool Visible
    {
        get { return m_scene_root.activeSelf; }
        set { m_scene_root.SetActive(value); }
    }

    /// <summary>
    /// The (Clone) suffix matches the name Unity gives an instantiated copy of the floor asset.
    /// </summary>
    public override string GetMonoGoPath()
    {
        return m_sSceneRes + "(Clone)";
    }

    public override string GetCameraPath()
    {
        return m_sSceneRes + "(Clone)/Main Camera";
    }

    public override string GetNodeNormalModelPath()
    {
        return "s_pve_jiediankai";
    }

    public override string GetNodeFocusedModelPath()
    {
        return "s_pve_jiediankailin";
    }

    public override string GetEdgeHighLightModelPath()
    {
        return "s_pve_jiantoukai";
    }

    public int CurrentExitNodeID
    {
        get { return m_iCurrentExitNodeID; }
    }

    /// <summary>
    /// Runs once the floor asset has loaded, and the order matters here. InitNode must read the
    /// events cache before it is cleared, and the nodes must exist before the view is created and
    /// before UpdateNodeState runs.
    /// </summary>
    protected override void LoadGraphRootCallback(string p_res_name, GameObject p_go)
    {
        base.LoadGraphRootCallback(p_res_name, p_go);
        // Reset before InitNode so that only a boss node of this floor can set it.
        m_iCurrentExitNodeID = -1;

        InitNode(Singleton<CTrialManager>.instance.CurrentTrialID, Singleton<CTrialManager>.instance.EventsCache);

        DefaultSectionManager.CreateView();
        // The cached events are consumed once and cleared after the nodes are built.
        Singleton<CTrialManager>.instance.EventsCache = null;

        GraphManager.SetRnederFog(this.m_mono_go);

        GameObject layer_go = DefaultSectionManager.GetLayerGo(LayerEnum.Terrain);
        // Moves the loaded floor object under the terrain layer of the section view created just
        // above.
        this.m_mono_go.transform.parent = layer_go.transform;

        Transform transform = CameraController.m_cam_go.transform;
        Camera camera = transform.GetComponent<Camera>();
        CameraAdopter.AdoptCamera(camera);

        layer_go = DefaultSectionManager.GetLayerGo(LayerEnum.Traveller);
        // The traveller is built with this scene as its graph and stored as PlayerTraveller, which
        // TrialNode.OnClicked uses to move.
        Traveller traveller = new Traveller(this);
        traveller.Init(layer_go, 0);
        PlayerTraveller = traveller;

        GlobalFunction.SendNotification(ENotificationIDs.trial_refresh_main_ui, null);
        this.UpdateNodeState();
        CTrialManager.PlayTrialAudio(Singleton<CTrialManager>.instance.CurrentTrialID);

        // 延迟1帧。等待graph模型完全加载和初始化后，执行播放模型主体动画。
        Singleton<TimerManager>.instance.AddFrameTimerAction(1, (obj) =>
        {
            GlobalFunction.SendNotification(ENotificationIDs.play_scene_obj_animation, null);
        }, null, false);
    }

    /// <summary>
    /// Builds the node graph in two passes. The first pass adds start node 0 as captured, plus one
    /// uncaptured node per event whose pos has config; it attaches that event's triggers and
    /// records the pos in dic. The second pass links each event node to its configured children by
    /// following chains of intermediate nodes up to the next main node. Using dic, GetUnciomNode
    /// discards chains that end at a node not placed in the first pass.
    /// </summary>
    private void InitNode(int iTrialID, List<p_trial_event_info> list)
    {
        m_list.Clear();

        // Keys are the node ids placed in the first pass, and only membership is used. Add throws
        // on a repeated key, so each event's pos must be unique and differ from 0.
        Dictionary<int, int> dic = new Dictionary<int, int>();
        p_trial_event_info Info;
        if (!Singleton<TrialSceneNodeConfig>.instance.HasNodeDicById(iTrialID))
        {
            Debug.LogError("trial id not exist " + iTrialID + ". CTrialScene::InitNode() fail");
            return;
        }

        TrialSceneNodeCfg Item = Singleton<TrialSceneNodeConfig>.instance.GetNodeCfgById(iTrialID, 0);
        if (Item == null)
        {
            Debug.LogError("TrialSceneNodeConfig item not exist (TrialID:" + iTrialID + ", NodeID:" + 0 + ") CTrialScene::InitNode() fail");
            return;
        }

        ITrialNode node = DefaultSectionManager.AddNode(0, Item.World_coord[0], Item.World_coord[1]) as ITrialNode;
        node.IsCaptured = true;
        dic.Add(0, 0);

        // Trigger ids for this floor start here and are handed out one by one through the ref
        // counter. Attachment object ids count up from 0 the same way.
        int iTriggerIDCount = 100000010;
        int iObjectID = 0;
        for (int i = 0; i < list.Count; i++)
        {
            Info = list[i];
            Item = Singleton<TrialSceneNodeConfig>.instance.GetNodeCfgById(iTrialID, Info.pos);
            if(Item == null)
            {
                Debug.LogError("TrialSceneNodeConfig item not exist (TrialID:" + iTrialID + ", NodeID:" + Info.pos + ") ignore this node.");
                continue;
            }

            node = DefaultSectionManager.AddNode(Info.pos, Item.World_coord[0], Item.World_coord[1]) as ITrialNode;
            node.IsCaptured = false;

            AddTrigger(node, ref iTriggerIDCount, ref iObjectID, Info);
            dic.Add(Info.pos, Info.pos);
        }

        // Links start node 0 to node 10 regardless of the events list.
        DefaultSectionManager.AddDuplexEdge(-1, 0, 10);
        for (int i = 0; i < list.Count; i++)
        {
            Info = list[i];
            Item = Singleton<TrialSceneNodeConfig>.instance.GetNodeCfgById(iTrialID, Info.pos);
            if(Item == null)
            {
                continue;
            }

            for (int iChildIndex = 0; iChildIndex < Item.Child_node_id.Length; iChildIndex++)
            {
                // Gets the chain from the child to the next main node. It is empty when the child
                // is -1, hits a dead end, or ends outside dic.
                List<int> unciomCfgList = GetUnciomNode(iTrialID, Item.Child_node_id[iChildIndex], dic);
                // Putting the event's pos first makes each consecutive pair an edge. For example,
                // pos 3 with chain [5, 6, 8] gives edges 3-5, 5-6 and 6-8, while an empty chain
                // adds none.
                unciomCfgList.Insert(0, Info.pos);
                for (int j = 1; j < unciomCfgList.Count; j++)
                {
                    TrialSceneNodeCfg uc_cfg = Singleton<TrialSceneNodeConfig>.instance.GetNodeCfgById(iTrialID, unciomCfgList[j]);
                    node = DefaultSectionManager.AddNode(unciomCfgList[j], uc_cfg.World_coord[0], uc_cfg.World_coord[1]) as ITrialNode;
                    node.IsCaptured = false;

                    DefaultSectionManager.AddDuplexEdge(-1, unciomCfgList[j - 1], unciomCfgList[j]);
                }
            }
        }
    }

    /// <summary>
    /// Follows the first child of each node from iStartNodeId until IsMainNode reports a main node,
    /// collecting ids in order, including the start and the main node reached. For example, start 5
    /// with child 6, whose child is main node 8, gives [5, 6, 8]. A start that is already a main
    /// node gives just [iStartNodeId], provided dic holds it.
    /// </summary>
    List<int> GetUnciomNode(int iTrialID, int iStartNodeId, Dictionary<int, int> dic)
    {
        List<int> nodeIdList = new List<int>();

        if (iStartNodeId == -1)
        {
            return nodeIdList;
        }

        nodeIdList.Add(iStartNodeId);
        int iNextID = iStartNodeId;
        while (!Singleton<CTrialManager>.instance.IsMainNode(iNextID))
        {
            TrialSceneNodeCfg item = Singleton<TrialSceneNodeConfig>.instance.GetNodeCfgById(iTrialID, iNextID);
            // A node with several children only logs a warning, and the walk still takes the first
            // child.
            if (item.Child_node_id.Length > 1)
            {
                Debug.LogWarning("TrialSceneNodeConfig item not exist (TrialID:" + iTrialID + ", NodeID:0) CTrialScene::InitNode() fail");
            }
            else if (item.Child_node_id.Length == 0)
            {
                // A node with no children discards the whole chain.
                nodeIdList.Clear();
                break;
            }

            iNextID = item.Child_node_id[0];
            // A -1 child ends the walk. The dic check below then discards the chain unless dic
            // holds -1.
            if (iNextID == -1)
            {
                break;
            }
            nodeIdList.Add(iNextID);
        }

        // The chain is kept only if its final id was placed as a node in InitNode's first pass.
        if (!dic.ContainsKey(iNextID))
        {
            nodeIdList.Clear();
        }

        return nodeIdList;
    }

    /// <summary>
    /// Registers the dynamic triggers and node attachments for one event according to its type.
    /// Each trigger takes the next id from iTriggerIDCount and each attachment the next object id
    /// from iObjectID. Event types not matched below add nothing.
    /// </summary>
    private void AddTrigger(INode Node, ref int iTriggerIDCount, ref int iObjectID, NetProtocal.p_trial_event_info info)
    {
        TriggerInfo ChildTriggerInfo;
        int iResultID;
        // The battle trigger calls BattleForm, and the attachment template is the difficulty id
        // plus 100, so difficulty 3 uses template 103.
        if (info.event_type == NetProtocal.e_trail_event_type.kill_small)
        {
            ChildTriggerInfo = new TriggerInfo();
            ChildTriggerInfo.id = iTriggerIDCount++;
            ChildTriggerInfo.msg = MessageType.Callback;
            ChildTriggerInfo.param = "TrainBattle";
            ChildTriggerInfo.callback = BattleForm;
            Proxy<TriggerProxy>.Instance.AddDynamicTrigger(ChildTriggerInfo, TriggerDataType.Trial);

            IAttachment attachment = DefaultSectionManager.AddAttachment(0, iObjectID++, info.kill_mon_list.difficulty_id + 100, Node.NodeId, 0, 0, 0);
            attachment.SetGlobalTrigger(ChildTriggerInfo.id, TriggerTouchType.Trigger);

            // Without a box, only the battle attachment is added.
            if (info.kill_mon_list.box_id == 0)
                return;

            // The box needs two triggers. One is a callback to OnCheckBox; the other is a
            // bubble-show trigger whose param holds the object id, the bubble prefab and that
            // callback's trigger id, separated by commas.
            ChildTriggerInfo = new TriggerInfo();
            ChildTriggerInfo.id = iTriggerIDCount++;
            iResultID = ChildTriggerInfo.id;
            ChildTriggerInfo.msg = MessageType.Callback;
            ChildTriggerInfo.callback = Singleton<CTrialManager>.instance.OnCheckBox;
            Proxy<TriggerProxy>.Instance.AddDynamicTrigger(ChildTriggerInfo, TriggerDataType.Trial);

            // The object id is reserved before the attachment is created so the bubble param can
            // refer to it.
            int iStartShow = iObjectID++;

            ChildTriggerInfo = new TriggerInfo();
            ChildTriggerInfo.id = iTriggerIDCount++;
            ChildTriggerInfo.msg = MessageType.BubbleShow;
            ChildTriggerInfo.param = iStartShow + ",s_shilian_qipao_dakai," + iResultID;
            // This bubble trigger carries a condition of type False, unlike the bubbles from
            // AddBubbleTrigger, which carry none.
            Condition condition = new Condition();
            condition.type = TriggerType.False;
            ChildTriggerInfo.triggerConditions = new List<Condition>();
            ChildTriggerInfo.triggerConditions.Add(condition);
            Proxy<TriggerProxy>.Instance.AddDynamicTrigger(ChildTriggerInfo, TriggerDataType.Trial);

            // The box attachment uses the difficulty id plus 200 as its template.
            attachment = DefaultSectionManager.AddAttachment(0, iStartShow, info.kill_mon_list.difficulty_id + 200, Node.NodeId, 0, 0, 0);
            attachment.SetGlobalTrigger(ChildTriggerInfo.id, TriggerTouchType.Trigger);
        }
        else if (info.event_type == NetProtocal.e_trail_event_type.kill_boss)
        {
            ChildTriggerInfo = new TriggerInfo();
            ChildTriggerInfo.id = iTriggerIDCount++;
            ChildTriggerInfo.msg = MessageType.Callback;
            ChildTriggerInfo.param = "TrainBattle";
            ChildTriggerInfo.callback = BattleForm;
            Proxy<TriggerProxy>.Instance.AddDynamicTrigger(ChildTriggerInfo, TriggerDataType.Trial);

            IAttachment attachment = DefaultSectionManager.AddAttachment(0, iObjectID++, info.kill_mon_list.difficulty_id + 100, Node.NodeId, 0, 0, 0);
            attachment.SetGlobalTrigger(ChildTriggerInfo.id, TriggerTouchType.Trigger);
            // Stored for CurrentExitNodeID. Only a kill_boss event sets it.
            m_iCurrentExitNodeID = Node.NodeId;

            // The boss node also gets a bubble wired to RequestNextFloor. It shares the same
            // counters, so its ids follow the battle trigger's.
            AddBubbleTrigger(Node, ref iTriggerIDCount, ref iObjectID, Singleton<CTrialManager>.instance.RequestNextFloor, 303, 0, 0, 0,
                "s_shilian_qipao_likai", NetProtocal.e_trail_event_type.kill_boss);
        }
        else if (info.event_type == NetProtocal.e_trail_event_type.buji)
        {
            AddBubbleTrigger(Node, ref iTriggerIDCount, ref iObjectID, Singleton<CTrialManager>.instance.RequestSupply, 301, 0, 0, 0, "s_shilian_qipao_shiqu",
                NetProtocal.e_trail_event_type.buji);
        }
        else if (info.event_type == NetProtocal.e_trail_event_type.jiachi)
        {
            AddBubbleTrigger(Node, ref iTriggerIDCount, ref iObjectID, Singleton<CTrialManager>.instance.RequestBlessing, 302, 0, 0, 0, "s_shilian_qipao_xina",
                NetProtocal.e_trail_event_type.jiachi);
        }
        else if (info.event_type == NetProtocal.e_trail_event_type.shangren)
        {
            // Only the shop bubble passes a nonzero y of 1.5 and a rotation of 180 to the
            // attachment; the other bubbles use 0 for both.
            AddBubbleTrigger(Node, ref iTriggerIDCount, ref iObjectID, Singleton<CTrialManager>.instance.RequestShopList, 300, 0, 1.5f, 180, "s_shilian_qipao_goumai",
                NetProtocal.e_trail_event_type.shangren);
        }
        else if (info.event_type == NetProtocal.e_trail_event_type.jiejie)
        {
            // Adds a single callback to OnCheckMysteryArea on the fixed template 400, with no
            // bubble.
            ChildTriggerInfo = new TriggerInfo();
            ChildTriggerInfo.id = iTriggerIDCount++;
            ChildTriggerInfo.msg = MessageType.Callback;
            ChildTriggerInfo.callback = Singleton<CTrialManager>.instance.OnCheckMysteryArea;
            Proxy<TriggerProxy>.Instance.AddDynamicTrigger(ChildTriggerInfo, TriggerDataType.Trial);

            IAttachment attachment = DefaultSectionManager.AddAttachment(0, iObjectID++, 400, Node.NodeId, 0, 0, 0);
            attachment.SetGlobalTrigger(ChildTriggerInfo.id, TriggerTouchType.Trigger);
        }
    }

    /// <summary>
    /// Creates a callback trigger for callback, then a bubble-show trigger whose param points at
    /// it. It attaches the bubble trigger to the node with iTemplateID at the given offset and
    /// rotation, and records both trigger ids in m_list. Each call uses two trigger ids and one
    /// object id.
    /// </summary>
    private void AddBubbleTrigger(INode Node, ref int iTriggerIDCount, ref int iObjectID,
        Action callback, int iTemplateID, float fPosX, float fPosY, float fTemplateRot,
        string sBubblePrefabName, e_trail_event_type e)
    {
        NodeInfo info = new NodeInfo(Node.NodeId, e);

        TriggerInfo ChildTriggerInfo = new TriggerInfo();
        // The callback's id is kept for the bubble param. For example, counter 100000012 and
        // object id 4 give the callback 100000012, the bubble 100000013, and the param
        // "4,prefab,100000012".
        int iResultID = iTriggerIDCount++;
        ChildTriggerInfo.id = iResultID;
        ChildTriggerInfo.msg = MessageType.Callback;
        ChildTriggerInfo.callback = callback;
        Proxy<TriggerProxy>.Instance.AddDynamicTrigger(ChildTriggerInfo, TriggerDataType.Trial);
        info.callback_id = ChildTriggerInfo.id;

        int startShow = iObjectID++;
        ChildTriggerInfo = new TriggerInfo();
        ChildTriggerInfo.id = iTriggerIDCount++;
        ChildTriggerInfo.msg = MessageType.BubbleShow;
        ChildTriggerInfo.param = startShow + "," + sBubblePrefabName + "," + iResultID;
        Proxy<TriggerProxy>.Instance.AddDynamicTrigger(ChildTriggerInfo, TriggerDataType.Trial);

        IAttachment attachment = DefaultSectionManager.AddAttachment(0, startShow, iTemplateID, Node.NodeId,
            fPosX, fPosY, fTemplateRot);
        attachment.SetGlobalTrigger(ChildTriggerInfo.id, TriggerTouchType.Trigger);

        info.global_trigger_id = ChildTriggerInfo.id;
        info.sBubblePrefabName = sBubblePrefabName;
        m_list.Add(info);
    }

    /// <summary>
    /// Floors are 1-based, and a floor outside 1..Floor_count logs and returns an empty string. The
    /// floor config key is the trial id plus the floor, so trial 1000 floor 2 looks up 1002. A
    /// missing entry also returns empty.
    /// </summary>
    public static string GetSceneRes(Trial trial, int iFloor)
    {
        if (iFloor > trial.Floor_count || iFloor < 1)
        {
            Debug.Log("error iFloor value : floor<" + iFloor + ">, floor_count<" + trial.Floor_count + ">");
            return string.Empty;
        }

        TrialFloorMon monster = Singleton<TrialFloorConfig>.instance.GetTrialFloorMonById(trial.Trial_id + iFloor);

        if (monster != null)
            return monster.Graphics_id;
        else
        {
            Debug.Log("GetSceneRes() error : trial id<" + trial.Trial_id + ">, floor index<" + iFloor + ">");
            return string.Empty;
        }
    }

    /// <summary>
    /// Stops the player traveller, then branches on LockGroup. Unless it is 1, this builds a
    /// formation from the manager's battle roles, opens the formation panel and resets LockGroup to
    /// 0. When it is 1, it nulls out partners with no HP and requests the battle directly.
    /// </summary>
    public void BattleForm()
    {
        Singleton<CTrialManager>.instance.StopPlayerTraveller();
        if (Singleton<CTrialManager>.instance.LockGroup != 1)
        {
            p_dungeon_info dungeon_battle = new p_dungeon_info();
            dungeon_battle.formation = new p_formation();
            dungeon_battle.formation.major_id = Singleton<CTrialManager>.instance.CurrentMajorID;
            dungeon_battle.formation.partner_pos = new List<p_partner_pos>();
            for (int i = 0; i < Singleton<CTrialManager>.instance.BattleRole.Count; i++)
            {
                if (Singleton<CTrialManager>.instance.BattleRole[i] == null)
                    continue;

                if (Singleton<CTrialManager>.instance.BattleRole[i].eType != BattleActorType.Partner)
                    continue;

                // 跳过不能战斗的伙伴
                Assets.Game.Proxy.Player.PartnerInfo info = Proxy<PlayerProxy>.Instance.GetPartnerInfo(Singleton<CTrialManager>.instance.BattleRole[i].lID);
                // A partner with no info is kept; only known partners at zero or less HP are
                // skipped.
                if (info != null && info.curHp <= 0)
                    continue;

                p_partner_pos partner = new p_partner_pos();
                // Formation slots are 1-based and follow the role's index, so skipped roles leave
                // gaps. Roles at indexes 0 and 2 fill positions 1 and 3.
                partner.formation_pos = i + 1;
                partner.partner_unique_id = Singleton<CTrialManager>.instance.BattleRole[i].lID;

                dungeon_battle.formation.partner_pos.Add(partner);
            }

            dungeon_battle.mGroupType = ui_dungeon_change_GroupType.e_trial;
            GlobalFunction.OpenPanel("ui_dungeon_change", dungeon_battle);
            Singleton<CTrialManager>.instance.LockGroup = 0;
        }
        else
        {
            for (int i = 0; i < Singleton<CTrialManager>.instance.BattleRole.Count; i++)
            {
                if (Singleton<CTrialManager>.instance.BattleRole[i] == null)
                    continue;

                if (Singleton<CTrialManager>.instance.BattleRole[i].eType != BattleActorType.Partner)
                    continue;

                // 跳过不能战斗的伙伴
                Assets.Game.Proxy.Player.PartnerInfo info = Proxy<PlayerProxy>.Instance.GetPartnerInfo(Singleton<CTrialManager>.instance.BattleRole[i].lID);
                if (info != null && info.curHp <= 0)
                {
                    // The role is nulled in place in the manager's own list, so later loops over
                    // BattleRole skip it through their null checks.
                    Singleton<CTrialManager>.instance.BattleRole[i] = null;
                }
            }
            Singleton<CTrialManager>.instance.RequestBattle();
        }
    }

    /// <summary>
    /// Supplies TrialNode, which implements the ITrialNode that InitNode casts added nodes to.
    /// </summary>
    public override INode CreateNode(ISectionManager p_section_manager)
    {
        return new Game.Trial.TrialNode(this, p_section_manager);
    }

    public override INodeStateManager CreateNodeStateManager()
    {
        return new Game.Trial.TrialNodeStateManager(this);
    }

    public override ITravellerNavigator CreateTravellerNavigator(ITraveller p_traveller)
    {
        return new Game.Trial.TrialTravellerNavigator(p_traveller);
    }

    public override Vector3 GetCameraOffset()
    {
        return new Vector3(0, 10.0f, -10.92f);
    }
}
