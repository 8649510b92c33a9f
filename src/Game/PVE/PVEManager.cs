/*
 * Runs the PVE exploration map on top of the generic graph framework. The Create* overrides supply
 * the PVE node, edge, attachment, traveller and section types, and the Get*Path overrides supply
 * scene paths and model names. One static instance is made by CreateInstance and cleared by
 * Dispose. EnterGraph stores a PVELoaderParam and loads the graph root asset, and
 * LoadGraphRootCallback attaches PVEMonoMain, whose Start calls Init and LoadGraph. LoadGraph
 * builds sections, the default section's view and the player character from that parameter. Node
 * ids pack a chapter id and an inner id as chapter * 1000 + inner.
 */
using System.Collections.Generic;
using UnityEngine;
using Game.Graph;

namespace Game.PVE
{
    public class PVEManager: GraphManager, IPVEManager
    {
        /// <summary>
        /// Declared with new, so it hides a same-named constant in GraphManager; code reading it
        /// through a GraphManager reference still gets the base value.
        /// </summary>
        new public const bool OPEN_DEBUG_CHAPTER_DATA = false;

        private PVEMonoMain m_pve_mono_main;
        /// <summary>
        /// Holds the chapter, node type and node param of the current entry; DefaultSectionManager,
        /// LoadCharacter and ShowPVE all read it, so EnterGraph must set it before they run.
        /// </summary>
        public PVELoaderParam m_pve_loader_param;
        /// <summary>
        /// Backing field for both Instance and GetInstance; set only by CreateInstance and reset to
        /// null by Dispose and ExitPVE.
        /// </summary>
        static private PVEManager m_pve_manager = null;

        //--------------------------------------Player Battle Role Data-----------------------
        private List<CTrialManager.CBattleRole> m_listBattleRole = new List<CTrialManager.CBattleRole>();

        //------------------------------------------------------------------------------------

        public PVEManager()
        {
            // Starts empty; Dispose clears the list and sets it to null, after which BattleRole
            // returns null.
            m_listBattleRole = new List<CTrialManager.CBattleRole>();
        }

        public override INode CreateNode(ISectionManager p_section_manager)
        {
            return new KeyDotObject(this, p_section_manager);
        }

        public override IEdge CreateEdge()
        {
            return new KeyDotConnection(this);
        }

        /// <summary>
        /// Any attachment type other than BranchTask, including values outside the enum, yields a
        /// ChapterObject.
        /// </summary>
        public override IAttachment CreateAttachment(int p_attachment_type)
        {
            switch ((AttachmentType)p_attachment_type)
            {
                case AttachmentType.Default_Attachment:
                default:
                    return new ChapterObject(this, p_attachment_type);
                case AttachmentType.BranchTask:
                    return new BranchAttachment(this, p_attachment_type);
            }
        }

        public override INodeStateManager CreateNodeStateManager()
        {
            return new PVENodeStateManager(this);
        }

        public override ITraveller CreateTraveller(IGraphManager p_graph_manager)
        {
            return new ChapterCharacter(p_graph_manager);
        }

        public override ITravellerNavigator CreateTravellerNavigator(ITraveller p_traveller)
        {
            return new CharacterNavigator(p_traveller);
        }

        public override ISectionManager CreateSectionManager(IGraphManager p_graph_manager, int p_chapter_id)
        {
            return new ChapterManager(p_graph_manager, p_chapter_id);
        }

        public override string GetGraphRootGoPath()
        {
            return "pve_explore_scene_root";
        }

        public override string GetMonoGoPath()
        {
            return "pve_explore_scene_root(Clone)/PVEMonoMain";
        }

        public override string GetCameraPath()
        {
            return "pve_explore_scene_root(Clone)/RotRoot/SceneRoot/Main Camera";
        }

        public override string GetBackgroundModelPath(int p_section_id)
        {
            return PVEManager.GetPVEBgModelPath(p_section_id);
        }

        /// <summary>
        /// Looks up the scene config by id and returns its prefab name; section ids are used
        /// directly as scene config ids, as PlayAudio does with chapter ids.
        /// </summary>
        public static string GetPVEBgModelPath(int p_section_id)
        {
            TDStruct.SceneCfg cfg = Singleton<SceneConfig>.instance.GetSceneCfgById(p_section_id);
            return cfg.PrefabName;
        }

        public override string GetNodeNormalModelPath()
        {
            return "s_pve_jiediankai";
        }

        public override string GetNodeFocusedModelPath()
        {
            return "s_pve_jiediankailin";
        }

        public override string GetNodeLockedModelPath()
        {
            return "s_pve_jiediansuo";
        }

        public override string GetEdgeHighLightModelPath()
        {
            return "s_pve_jiantoukai";
        }
        public string GetTaskBubblePath()
        {
            return "s_tb_zhuxianrenwu";
        }
        public override Vector3 GetCameraOffset()
        {
            return new Vector3(0, 10.0f, -10.92f);
        }

        /****************** Singleton ******************/
        public static PVEManager Instance
        {
            get { return m_pve_manager; }
        }

        public static PVEManager GetInstance
        {
            get { return m_pve_manager; }
        }

        /// <summary>
        /// Creates the instance only when none exists; a second call logs an error and keeps the
        /// current instance.
        /// </summary>
        public static void CreateInstance()
        {
            if (m_pve_manager == null)
            {
                m_pve_manager = new PVEManager();
                LogHelper.LogWarnning("------ PVEManager.CreateInstance()");
            }
            else
            {
                LogHelper.LogError("Instance already exist.");
            }
        }

        public override void Init()
        {
            base.Init();
        }

        /*-------------- Monobehaviour --------------------*/
        public override void InitView()
        {
            //Find scene root
            m_scene_root = GameObject.Find("RotRoot/SceneRoot");
            // A missing root is only logged, so later users of m_scene_root, such as
            // LoadCharacter, receive null.
            if (m_scene_root == null)
            {
                LogHelper.LogError("SceneRoot is null.");
            }

            //Find chapter root
            m_section_root = GameObject.Find("SceneRoot/ChapterRoot");
            if (m_section_root == null)
            {
                LogHelper.LogError("Chapter is null.");
            }
        }

        /// <summary>
        /// Tears down the base graph first, then the battle-role list, the loader param and
        /// PVEMonoMain, and finally the static instance. PVEMonoMain.Dispose drops that component's
        /// graph manager reference, so its OnDestroy will not call Dispose a second time.
        /// </summary>
        public override void Dispose()
        {
            LogHelper.Log("PVEManager.Dispose()");
            base.Dispose();

            /*----------------- Player Battle Role Data--------------------------------*/
            if (m_listBattleRole != null)
            {
                m_listBattleRole.Clear();
                m_listBattleRole = null;
            }

            m_pve_loader_param = null;

            if (PVEMonoMain != null)
            {
                PVEMonoMain.Dispose();
                PVEMonoMain = null;
            }

            m_pve_manager = null;
            LogHelper.Log("PVEManager.Dispose Finish()");
        }

        public PVELoaderParam PVELoaderParam
        {
            get { return m_pve_loader_param; }
            set { m_pve_loader_param = value; }
        }

        public PVEMonoMain PVEMonoMain
        {
            get { return m_pve_mono_main; }
            set { m_pve_mono_main = value; }
        }

        /// <summary>
        /// Linear search of SectionManagerList for the first section whose ChapterId equals
        /// PVELoaderParam.ChapterId; null entries are logged and skipped. Returns null when nothing
        /// matches, so LoadGraph, ShowPVESample and PortalToPVE need the loaded sections to include
        /// the current chapter.
        /// </summary>
        public override ISectionManager DefaultSectionManager
        {
            get
            {
                if (SectionManagerList == null)
                {
                    LogHelper.LogError("SectionManagerList is null.");
                    return null;
                }
                for (int i = 0; i < SectionManagerList.Count; ++i)
                {
                    ISectionManager section = SectionManagerList[i];
                    if (section == null)
                    {
                        LogHelper.LogError("Section is null: " + i + " / " + SectionManagerList.Count);
                    }
                    else
                    {
                        if (PVELoaderParam == null)
                        {
                            LogHelper.LogError("PVELoaderParam is null.");
                        }
                        else
                        {
                            if (section.ChapterId == PVELoaderParam.ChapterId)
                            {
                                return section;
                            }
                        }
                    }
                }
                LogHelper.LogError("DefaultSectionManager not found: " + PVELoaderParam.ChapterId);
                return null;
            }
        }

        /****************** Player Battle Role Data ******************/
        public List<CTrialManager.CBattleRole> BattleRole
        {
            get { return m_listBattleRole; }
        }

        /// <summary>
        /// Resumes from the stored player node. A stored id of 12007 becomes node param "12,7" and
        /// chapter id 12, and entry uses NodeType.Portal so that LoadCharacter parses the param
        /// back to 12007.
        /// </summary>
        public static void EnterPVE()
        {
            int chapter_id = PVEProxy.LoadPlayerNodeId();
            string node_param = PVEManager.ConvertNodeIdToNodeParam(chapter_id);
            chapter_id = PVEManager.DecomposeChapterId(chapter_id);
            EnterPVE(chapter_id, NodeType.Portal, node_param);
        }

        /// <summary>
        /// Builds a PVELoader for the given chapter and hands it to the loading flow through a
        /// notification. The custom curtain finish flag always reaches the loader as false, so
        /// passing true only logs a warning.
        /// </summary>
        public static void EnterPVE(int p_chapter_id, 
            NodeType p_node_type = NodeType.Born, 
            string p_node_param = "",
            bool pUseCustomCurtainFinish = false)
        {
            LogHelper.Log("PVEManager.EnterPVE( " + p_chapter_id + ", " + p_node_type + ", " + p_node_param + " )");

            if(pUseCustomCurtainFinish)
            {
                LogHelper.LogWarnning("Use New Loading Process, shoule not use custom finish.");
                pUseCustomCurtainFinish = false;
            }
            PVELoader loader = new PVELoader(new PVELoaderParam(p_chapter_id, p_node_type, p_node_param));
            loader.UseCustomCurtainFinish = pUseCustomCurtainFinish;
            GlobalFunction.SendNotification(ENotificationIDs.loading, loader);
        }

        //PVE传送
        public void PortalToPVE(int p_node_id)
        {
            // Moves the player to a node given its composed id. The camera switches to tracing
            // mode first; the target chapter's section and the node must already be loaded, or the
            // method logs and stops.
            LogHelper.Log("PVEManager.PortalToPVE( " + p_node_id + " )");
            if (CameraController != null)
            {
                CameraController.CameraMode = CameraMode.Tracing;
            }
            int t_chapter_id = DecomposeChapterId(p_node_id);
            int t_target_inner_id = DecomposeInnerId(p_node_id);

            if (GetInstance == null)
            {
                LogHelper.LogError("PVEManager is null.");
                return;
            }

            ISectionManager t_target_section = GetInstance.GetSectionManager(t_chapter_id);
            if (t_target_section == null)
            {
                LogHelper.LogError("Section is null: " + t_chapter_id);
                return;
            }

            INode t_node = GetInstance.GetNode(p_node_id);
            if (t_node == null)
            {
                LogHelper.LogError("Node is null: " + p_node_id);
                return;
            }

            {//Portal to Node 
                // For the chapter of the current default section, the player is relinked to the
                // node in place and node states are recomputed. Any other chapter goes through a
                // full reload by loading notification, with NodeType.Normal and the composed id as
                // text as the node param.
                if (t_chapter_id == DefaultSectionManager.ChapterId)
                {//场景内传送
                    PlayerTraveller.LinkNode(p_node_id, false);
                    UpdateNodeState();
                }
                else
                {//场景外传送
                    PVELoader loader = new PVELoader(new PVELoaderParam(t_chapter_id, NodeType.Normal, p_node_id + string.Empty));
                    loader.UseCustomCurtainFinish = false;
                    GlobalFunction.SendNotification(ENotificationIDs.loading, loader);
                }
            }
        }

        public void ShowPVE()
        {
            LogHelper.Log("PVEManager.ShowPVE()");
            // Shows the chapter already recorded in PVELoaderParam.
            this.ShowPVE(this.PVELoaderParam.ChapterId);
        }

        public void ShowPVE(int p_chapter_id)
        {
            // Activates the PVE root and records p_chapter_id as the current chapter, which also
            // changes DefaultSectionManager. Every section with that id is activated and fog is
            // applied from the terrain layer; other sections keep their state. Music starts now,
            // while scene-object animations are triggered one frame later through a notification.
            LogHelper.Log("PVEManager.ShowPVE( " + p_chapter_id + " )");
            if (PVEMonoMain.GetPVERootGo() != null)
            {
                PVEMonoMain.GetPVERootGo().SetActive(true);
            }
            else
            {
                LogHelper.LogError("PVEMonoMain.GetPVERootGo is null.");
            }
            this.PVELoaderParam.ChapterId = p_chapter_id;
            SectionManagerList.ForEach((ISectionManager t_section_manager) => {
                if (t_section_manager.ChapterId == p_chapter_id)
                {
                    t_section_manager.SetActive(true);

                    GameObject tGo = GetLayerGo(LayerEnum.Terrain);
                    SetRenderFog(tGo);
                }
            });


            PlayAudio(p_chapter_id);

            TimerManager.instance.AddFrameTimerAction(1,  (object obj)=> {
                GlobalFunction.SendNotification(ENotificationIDs.play_scene_obj_animation, null);
            });

            //复位自己的UI显示
            ViewControl.instance.RestoreUI();

        }
        //增加该函数用于 init 完成后显示PVE场景
        public void  ShowPVESample()
        {
            // Lighter path used after init. It activates the root and the default section and
            // applies fog, but does not change the chapter, play audio or restore UI.
            LogHelper.Log("PVEManager.ShowPVESample()");
           //负责PVE场景的显示与隐藏
           if (PVEMonoMain.GetPVERootGo() != null)
            {
                PVEMonoMain.GetPVERootGo().SetActive(true);
            }
            else
            {
                LogHelper.LogError("PVEMonoMain.GetPVERootGo is null.");
            }
            DefaultSectionManager.SetActive(true);

            GameObject tGo = GetLayerGo(LayerEnum.Terrain);
            SetRenderFog(tGo);
        }

        /// <summary>
        /// Finds a savesenceeffect on p_obj or any of its children and passes that component's
        /// GameObject to GraphManager.SetRnederFog. A null p_obj is ignored, and a missing
        /// component is only logged.
        /// </summary>
        public static void SetRenderFog(GameObject p_obj)
        {
            if (p_obj != null)
            {
                savesenceeffect seffect = p_obj.GetComponentInChildren<savesenceeffect>();
                if (seffect != null)
                {
                    GraphManager.SetRnederFog(seffect.gameObject);
                }
                else
                {
                    Debug.LogError("########  not find ");
                }
            }
        }

        /// <summary>
        /// Runs SetUp on the first LightMapConfig found on obj or its children; does nothing when
        /// either one is missing.
        /// </summary>
        public static void SetLightMap(GameObject obj)  {
            
            if(obj != null)
            {
                LightMapConfig lightConfig = obj.GetComponentInChildren<LightMapConfig>();
                if (lightConfig != null)
                {
                    lightConfig.SetUp();
                }
            }
        }

        /// <summary>
        /// Starts the chapter's background music from its scene config, skipped if there is no
        /// config. It schedules the scene-object audio notification for one frame later and makes
        /// the listener follow the player's root object when a player exists.
        /// </summary>
        public override void PlayAudio(int chapterID)
        {
            TDStruct.SceneCfg sceneCfg = Singleton<SceneConfig>.instance.GetSceneCfgById(chapterID);
            if (sceneCfg != null)
            {
                //播放当前场景背景音乐
                AudioManager.Instance.PlayAudio(AudioManager.AudioType.eBGMusic, sceneCfg.AudioName, AudioManager.AudioSpaceType.e2D, AudioManager.AudioCreateType.eOnly);
            }
            TimerManager.instance.AddFrameTimerAction(1, (object obj) => {
                GlobalFunction.SendNotification(ENotificationIDs.play_scene_obj_audio, null);
            });
            if (PlayerTraveller != null)
            {
                AudioManager.Instance.SetListenerFollow(PlayerTraveller.TravellerRootGo);
            }

        }

        /// <summary>
        /// Stops and disposes both the background music and the scene-object audio channels.
        /// </summary>
        public void StopPVEAudio()
        {

            AudioManager.Instance.StopAndDisposeAudio(AudioManager.AudioType.eBGMusic);
            AudioManager.Instance.StopAndDisposeAudio(AudioManager.AudioType.eSceneObj);

        }

        public void HidePVE()
        {
            // Only deactivates the PVE root: sections, player and audio keep their state. A
            // missing root is a warning here, not an error.
            LogHelper.Log("PVEManager.HidePVE()");
            if (PVEMonoMain.GetPVERootGo() != null)
            {
                PVEMonoMain.GetPVERootGo().SetActive(false);
            }
            else
            {
                LogHelper.LogWarnning("PVEMonoMain.GetPVERootGo is null.");
            }
        }

        public void ExitPVE()
        {
            LogHelper.Log("PVEManager.ExitPVE()");

            // Dispose already clears the static instance, so Instance returns null afterwards and
            // CreateInstance is needed before the next use.
            this.Dispose();

            LogHelper.LogWarnning("PVEManager.Instance ==> null.");
            m_pve_manager = null;
        }

        public void EnterGraph(PVELoaderParam p_pve_loader_param)
        {
            // Stores the entry parameters, then loads the graph root asset; LoadGraphRootCallback
            // attaches PVEMonoMain. If PVEMonoMain already exists, nothing loads but the new
            // parameters stay stored.
            this.PVELoaderParam = p_pve_loader_param;
            if (PVEMonoMain == null)
            {
                UnityEngineHelper.LoadAssetBundleGo(GetGraphRootGoPath(), LoadGraphRootCallback);
            }
            else
            {
                LogHelper.LogError("PVE Already Loaded.");
            }
        }

        public override void ExitGraph()
        {
            LogHelper.LogWarnning("PVEManager.ExitGraph()");
            LogHelper.NotImplemented();
        }

        //这块是生成view 需要的
        public void CreateView(int p_chapter_id)
        {
            GetSectionManager(p_chapter_id).CreateView();
        }

        public void DestroyView(int p_chapter_id)
        {
            GetSectionManager(p_chapter_id).DestroyView();
        }

        public override void LoadGraph(System.Action p_on_load_graph_finish)
        {
            // Order matters: LoadNodes creates all section managers, the default section chosen by
            // PVELoaderParam.ChapterId then builds its view, and LoadCharacter needs the loaded
            // sections to find the start node. The callback runs last and may be null.
            LoadNodes();
            DefaultSectionManager.CreateView();
            LoadCharacter();
            if (p_on_load_graph_finish != null)
            {
                p_on_load_graph_finish();
            }
        }

        /// <summary>
        /// Walks every scene node config row and creates one section manager per chapter id not yet
        /// present. For example, rows for chapters 1, 1 and 2 create sections 1 and 2 once each.
        /// LoadData runs only on sections created in this call, and only after the loop, so every
        /// section exists before any of them loads data.
        /// </summary>
        protected virtual void LoadNodes()
        {
            // Load key dots
            TDStruct.SceneNodeCfg[] tables = Singleton<SceneNodeConfig>.instance.Get();
            List<ISectionManager> sections = new List<ISectionManager>();
            for (int i = 0; i < tables.Length; i++)
            {
                TDStruct.SceneNodeCfg sceneNode = tables[i];
                int t_chapter_id = sceneNode.ChapterId;
                ISectionManager t_section_manager = this.GetSectionManager(t_chapter_id);
                if (t_section_manager == null)
                {
                    t_section_manager = this.CreateSectionManager(this, t_chapter_id);
                    this.SectionManagerList.Add(t_section_manager);

                    sections.Add(t_section_manager);
                }
            }
            sections.ForEach((ISectionManager t_section) => { t_section.LoadData(); });
        }

        /// <summary>
        /// Works out the start node from PVELoaderParam. For Born, the chapter's born list should
        /// hold exactly one node and its first entry is used; for Portal and Normal, the
        /// "chapter,inner" param is parsed. Any other type, or an empty born list, leaves -1, which
        /// C# division and remainder turn into chapter 0 and inner -1.
        /// </summary>
        protected virtual void LoadCharacter()
        {
            IChapterCharacter t_character = (IChapterCharacter)this.CreateTraveller(this);
            int t_node_id = -1;
            List<INode> t_node_list;
            switch (PVELoaderParam.NodeType)
            {
                case NodeType.Born:
                    t_node_list = GetSectionManager(PVELoaderParam.ChapterId).GetNodeList(PVELoaderParam.NodeType);
                    if (t_node_list.Count > 1 || t_node_list.Count <= 0)
                    {
                        LogHelper.LogError("Born Node Count: " + t_node_list.Count);
                    }
                    if (t_node_list.Count >= 1)
                    {
                        t_node_id = t_node_list[0].NodeId;
                    }
                    break;
                case NodeType.Portal:
                case NodeType.Normal:
                    t_node_id = ParseNodeId(PVELoaderParam.NodeParam);
                    break;
            }

            this.PlayerTraveller = t_character;
            t_character.Init(m_scene_root, DecomposeChapterId(t_node_id), DecomposeInnerId(t_node_id));
            AudioManager.Instance.SetListenerFollow(this.m_player_traveller.TravellerRootGo);
        }

        protected override void LoadGraphRootCallback(string p_res_name, GameObject p_go)
        {
            base.LoadGraphRootCallback(p_res_name, p_go);

            // The GameObject is inactive while PVEMonoMain is added, so Unity delays that
            // component's Awake, OnEnable and Start until reactivation. Init(this) therefore
            // supplies the graph manager before OnEnable registers observers and Start loads the
            // graph.
            this.m_mono_go.SetActive(false);
            this.PVEMonoMain = this.m_mono_go.AddComponent<PVEMonoMain>();
            this.PVEMonoMain.Init(this);
            this.m_mono_go.SetActive(true);
        }

        /*-------------- Public API --------------------*/
        public GameObject GetLayerGo(int p_chapter_id, LayerEnum p_layer_enum)
        {
            // Casts to ChapterManager, the type CreateSectionManager produces; a null result is
            // logged and returned as null.
            ChapterManager t_section_manager = (ChapterManager)GetSectionManager(p_chapter_id);
            if (t_section_manager == null)
            {
                LogHelper.LogError("GetLayerGo is null ==> " + p_layer_enum);
                return null;
            }
            return t_section_manager.GetLayerGo(p_layer_enum);
        }

        public IKeyDotObject GetKeyDotObject(int p_chapter_id, int p_inner_id)
        {
            ChapterManager t_section_manager = (ChapterManager)GetSectionManager(p_chapter_id);
            if (t_section_manager == null)
            {
                LogHelper.LogError("GetKeyDotObject ==> ChapterManager is null: " + p_chapter_id);
                return null;
            }
            // Section nodes are keyed by composed id, so the chapter and inner ids are packed
            // here; for example, 3 and 5 give 3005.
            return (IKeyDotObject)t_section_manager.GetNode(ComposeId(p_chapter_id, p_inner_id));
        }

        public override void RevivePlayer()
        {
            base.RevivePlayer();
            LogHelper.Log("PVE&Wonderland should override this function.");
        }

        /*------------- For Plot -------------*/
        public void ChangeRotation(List<int> p_group_1, List<int> p_group_2)
        {
            // Both centers are computed before anyone turns, and then each member of one group
            // faces the other group's center. Id -1 stands for the player throughout these plot
            // helpers.
            Vector3 t_group_1_center = GetGroupCenter(p_group_1);
            Vector3 t_group_2_center = GetGroupCenter(p_group_2);
            p_group_1.ForEach((int t_char_id) => { CharLookAtPos(t_char_id, t_group_2_center); });
            p_group_2.ForEach((int t_char_id) => { CharLookAtPos(t_char_id, t_group_1_center); });
        }

        public void StoryMoveTo(int p_char_id, int p_target_node_id, float p_speed_per_sec, string p_move_anim_name)
        {
            // Id -1 moves the player to the target node, and the speed and animation name are not
            // passed on. Any other id is looked up as an attachment, which moves with the given
            // speed and animation.
            if (p_char_id == -1)
            {
                if (PlayerTraveller != null)
                {
                    PlayerTraveller.MoveTo(p_target_node_id, true);
                }
                else
                {
                    LogHelper.LogError("PlayerTraveller is null.");
                }
            }
            else
            {
                IAttachment t_attachment = GetAttachment(p_char_id);
                if (t_attachment != null)
                {
                    t_attachment.StoryMoveTo(p_target_node_id, p_speed_per_sec, p_move_anim_name);
                }
                else
                {
                    LogHelper.LogError("Attachment is null: " + p_char_id);
                }
            }
        }

        protected Vector3 GetGroupCenter(List<int> p_group)
        {
            // Averages the positions of the listed characters, with -1 meaning the player; for
            // example, (0,0,0) and (2,0,4) give (1,0,2). A null or empty group logs an error and
            // returns Vector3.zero.
            if (p_group == null)
            {
                LogHelper.LogError("Group is null.");
                return Vector3.zero;
            }
            if (p_group.Count == 0)
            {
                LogHelper.LogError("Group.Count is 0.");
                return Vector3.zero;
            }

            Vector3 t_pos_center = Vector3.zero;
            p_group.ForEach((int t_id) =>
            {
                if (t_id == -1)
                {
                    if (PlayerTraveller != null)
                    {
                        t_pos_center += PlayerTraveller.Position;
                    }
                    else
                    {
                        LogHelper.LogError("PlayerTraveller is null.");
                    }
                }
                else
                {
                    IAttachment t_attachment = GetAttachment(t_id);
                    if (t_attachment == null)
                    {
                        LogHelper.LogError("Attachment not found: " + t_id);
                    }
                    else
                    {
                        t_pos_center += t_attachment.Position;
                    }
                }
            });
            t_pos_center /= (float)p_group.Count;
            return t_pos_center;
        }

        protected void CharLookAtPos(int p_char_id, Vector3 p_target_global_pos)
        {
            // Turns the player (id -1) or the named attachment toward a world position; unknown
            // ids are only logged.
            if (p_char_id == -1)
            {
                if (PlayerTraveller != null)
                {
                    PlayerTraveller.UpdateRotation(p_target_global_pos);
                }
                else
                {
                    LogHelper.LogError("PlayerTraveller is null.");
                }
            }
            else
            {
                IAttachment t_attachment = GetAttachment(p_char_id);
                if (t_attachment != null)
                {
                    t_attachment.UpdateRotation(p_target_global_pos);
                }
                else
                {
                    LogHelper.LogError("Attachment is null: " + p_char_id);
                }
            }
        }

        public static int ComposeId(int p_chapter_id, int p_inner_id)
        {
            // Packs a node id; for example, chapter 12 and inner 7 give 12007. Inner ids must stay
            // within 0 to 999 for DecomposeChapterId and DecomposeInnerId to recover both parts.
            return p_chapter_id * 1000 + p_inner_id;
        }

        public static int ParseNodeId(string p_string_node_id)
        {
            // Reads a "chapter,inner" string, so "12,7" gives 12007; int.Parse throws on
            // non-numeric parts.
            string[] temp = p_string_node_id.Split(new char[] { ',' });
            int t_node_id = ComposeId(int.Parse(temp[0]), int.Parse(temp[1]));
            return t_node_id;
        }

        public static string ConvertNodeIdToNodeParam(int p_node_id)
        {
            // Inverse of ParseNodeId: 12007 gives "12,7".
            return DecomposeChapterId(p_node_id) + "," + DecomposeInnerId(p_node_id);
        }

        public static int DecomposeChapterId(int p_node_id)
        {
            // Integer division drops the inner part: 12007 / 1000 = 12.
            return p_node_id / 1000;
        }
        public static int DecomposeInnerId(int p_node_id)
        {
            // Remainder keeps only the inner part: 12007 % 1000 = 7.
            return p_node_id % 1000;
        }

        public override string GetDescription()
        {
            return "Game.PVE.PVEManager";
        }
    }
}
