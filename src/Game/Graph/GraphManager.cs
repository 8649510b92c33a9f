
/*
 * Runs an adventure graph scene by holding a list of section managers, each found by its chapter
 * id, and passing node, edge and attachment lookups and deletions on to them. Lookups return the
 * first section in list order that has a match. Virtual factory and path methods let a subclass
 * supply its own node, edge, traveller, state manager and resource names. Init builds the view and
 * then subscribes to notifications, and that subscription also makes this instance the static
 * current manager. LoadGraphRootCallback stores the loaded root and adds the camera controller,
 * node state is refreshed on load and on trigger updates, and Dispose unsubscribes before it
 * destroys scene objects and disposes components.
 */
namespace Game.Graph
{
    using Game.Wonderland;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// 图接口
    /// </summary>
    public class GraphManager : IGraphManager, IDisposable
    {
        #region Members

        /// <summary>
        /// 新手guide和故事线是否控制pve镜头
        /// </summary>
        protected bool m_story_cantrol_pve_camera = false;
        /// <summary>
        /// The two camera flags are only set and read through GetStoryControlPveCamera and
        /// GetGuideControlPveCamera, and this class never branches on them itself.
        /// </summary>
        protected bool m_guide_cantrol_pve_camera = false;

        /// <summary>
        /// 主角控制器
        /// </summary>
        protected ITraveller m_player_traveller;

        /// <summary>
        /// 冒险图根节点
        /// </summary>
        protected GameObject m_graph_root_go = null;

        /// <summary>
        /// 绑在GameObject上调用update的UnityMono
        /// </summary>
        protected GameObject m_mono_go = null;

        /// <summary>
        /// 场景资源根节点
        /// </summary>
        protected GameObject m_scene_root = null;  

        /// <summary>
        /// 所有节点和边的背景资源根节点
        /// </summary>
        protected GameObject m_section_root = null;

        /// <summary>
        /// -1 means no node has been recorded yet. The value is only changed through LatestNodeId.
        /// </summary>
        private int m_latest_node_id = -1;

        #region component

        /// <summary>
        /// 镜头控制
        /// </summary>
        CameraController m_camera_controller = null;

        /// <summary>
        /// ChapterManagers
        /// </summary>
        protected List<ISectionManager> m_section_manager_list; 

        /// <summary>
        /// NodeState状态机
        /// </summary>
        protected INodeStateManager m_node_state_manager;

        #endregion

        #endregion

        #region Constructions And Destructions

        /// <summary>
        /// 构造函数
        /// </summary>
        public GraphManager()
        {
            // GetDescription is virtual, so a subclass override runs here before that subclass's
            // own constructor body has run.
            LogHelper.Log("GraphManager() ==> " + this.GetDescription());
            // The list is created up front so the lookups below can iterate it before any section
            // has been added. Dispose sets it back to null.
            m_section_manager_list = new List<ISectionManager>();
        }

        #endregion

        #region Interface

        #region Objects

        /// <summary>
        /// 创建节点
        /// </summary>
        public virtual INode CreateNode(ISectionManager p_section_manager)
        {
            // Each node gets a reference to this manager and to the section that owns it.
            return new Node(this, p_section_manager);
        }

        /// <summary>
        /// 创建节点视图
        /// </summary>            
        public virtual NodeView CreateNodeView(INode p_node)
        {
            return new NodeView(p_node);
        }

        /// <summary>
        /// 创建边
        /// </summary>            
        public virtual IEdge CreateEdge()
        {
            return new Edge(this);
        }

        /// <summary>
        /// 创建attachment
        /// </summary>            
        public virtual IAttachment CreateAttachment(int p_attachment_type)
        {
            return new Attachment(this, p_attachment_type);
        }

        /// <summary>
        /// 创建NodeStateManager
        /// </summary>            
        public virtual INodeStateManager CreateNodeStateManager()
        {
            return new NodeStateManager(this);
        }

        /// <summary>
        /// 创建ITraveller
        /// </summary>            
        public virtual ITraveller CreateTraveller(IGraphManager p_graph_manager)
        {
            return new Traveller(p_graph_manager);
        }

        /// <summary>
        /// 创建角色视图
        /// </summary>            
        public virtual TravellerView CreateTravellerView(ITraveller p_traveller)
        {
            return new TravellerView(p_traveller);
        }

        /// <summary>
        /// 创建角色导航
        /// </summary>            
        public virtual ITravellerNavigator CreateTravellerNavigator(ITraveller p_traveller)
        {
            return new TravellerNavigator(p_traveller);
        }

        /// <summary>
        /// DefaultSectionManager builds its chapter-1 section with the SectionManager constructor
        /// directly, so an override of this factory does not change that section.
        /// </summary>
        public virtual ISectionManager CreateSectionManager(IGraphManager p_graph_manager, int p_chapter_id)
        {
            return new SectionManager(p_graph_manager, p_chapter_id);
        }

        /// <summary>
        /// 冒险图根节点
        /// </summary>            
        public virtual string GetGraphRootGoPath()
        {
            // The base class has no root path and returns an empty string, so a subclass that
            // loads a graph must override this.
            LogHelper.LogError("GraphManager.GetMonoGoPath not implemented.");
            return string.Empty;
        }

        /// <summary>
        /// 绑在GameObject上调用update的UnityMono
        /// </summary>            
        public virtual string GetMonoGoPath()
        {
            // LoadGraphRootCallback passes this path to GameObject.Find. A subclass must override
            // it for the mono object, and so the camera controller, to be set up.
            LogHelper.LogError("GraphManager.GetMonoGoPath not implemented.");
            return string.Empty;
        }

        /// <summary>
        /// 镜头的相对路径
        /// </summary>            
        public virtual string GetCameraPath()
        {
            // This path is resolved with GameObject.Find and handed to CameraController.Init as
            // the camera object.
            LogHelper.LogError("GraphManager.GetCameraPath not implemented.");
            return string.Empty;
        }

        /// <summary>
        /// 获取背景预设资源的相对路径
        /// </summary>
        public virtual string GetBackgroundModelPath(int p_section_id)
        {
            // Unlike the other path getters, this one logs nothing when it returns empty.
            return string.Empty;
        }

        /// <summary>
        /// 节点普通显示模式的模型路径
        /// </summary>
        public virtual string GetNodeNormalModelPath()
        {
            LogHelper.LogWarnning("SubClass must override this: GetNodeNormalModelPath()");
            // These are fallback asset names that the base class returns with a warning. The
            // focused, locked and edge-highlight getters below follow the same pattern.
            return "s_pve_jiediankai";
        }

        /// <summary>
        /// 节点获焦显示模式的模型路径
        /// </summary>
        public virtual string GetNodeFocusedModelPath()
        {
            LogHelper.LogWarnning("SubClass must override this: GetNodeFocusedModelPath()");
            return "s_pve_jiediankailin";
        }

        /// <summary>
        /// 节点锁定显示模式的模型路径
        /// </summary>
        public virtual string GetNodeLockedModelPath()
        {
            LogHelper.LogWarnning("SubClass must override this: GetNodeLockedModelPath()");
            return "s_pve_jiediansuo";
        }

        /// <summary>
        /// 节点连接针显示模式的模型路径
        /// </summary>
        public virtual string GetEdgeHighLightModelPath()
        {
            LogHelper.LogWarnning("SubClass must override this: GetEdgeHighLightModelPath()");
            return "s_pve_jiantoukai";
        }

        /// <summary>
        /// 边的模型路径
        /// </summary>
        public virtual string GetEdgeModelPath()
        {
            return string.Empty;
        }

        /// <summary>
        /// 初始化镜头偏移
        /// </summary>
        public virtual Vector3 GetCameraOffset()
        {
            // Passed to CameraController.Init together with GetCameraRotation when the controller
            // is first added in LoadGraphRootCallback.
            return new Vector3(0.0f, 10f, -13.01f);
        }

        /// <summary>
        /// 初始化镜头旋转
        /// </summary>
        public virtual Vector3 GetCameraRotation()
        {
            // The Euler angles turn the camera 40 degrees about the x axis, which in Unity pitches
            // the view downward.
            return new Vector3(40f, 0f, 0f);
        }

        #endregion

        #region Initialization

        /// <summary>
        /// 初始化
        /// </summary>
        public virtual void Init()
        {
            // The view is built before observers are registered. CurGraphManager does not point at
            // this instance until Init has run.
            this.InitView();
            this.RegisterObservers();
        }

        /// <summary>
        /// 初始化3D视图
        /// </summary>
        public virtual void InitView()
        {

        }

        /// <summary>
        /// 消息注册
        /// </summary>
        public virtual void RegisterObservers()
        {
            LogHelper.Log("GraphManager.RegisterObservers( " + this.GetDescription() + " )");

            // The static current manager is set to whichever instance registered last.
            // UnRegisterObservers and Dispose leave it unchanged.
            m_cur_graph_manager = this;

            // The three bubble notifications go to three different ShowInteractionBubble
            // overloads: trigger uses the int parameter, default action casts the parameter to
            // DefaultBubbleAction, and story passes it as a story id.
            Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.graph_show_interaction_bubble__trigger,
                this.OnInteractionBubble_Trigger);
            Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.graph_show_interaction_bubble__default_action,
                this.OnInteractionBubble_DefaultAction);
            Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.graph_show_interaction_bubble__story,
                this.OnInteractionBubble_Story);
            Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.graph_on_trigger_updated, OnTriggerUpdated);
            // An arrow click switches the camera back to Tracing mode through ResetCameraFocus.
            Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.pve_arrow_click, OnResetCameraFocus);
            Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.graph_revive_player, OnRevivePlayer);
        }

        /// <summary>
        /// 解除消息注册
        /// </summary>
        public virtual void UnRegisterObservers()
        {
            LogHelper.Log("GraphManager.UnRegisterObservers( " + this.GetDescription() + " )");

            // One call keyed on this instance covers every AddObserver in RegisterObservers, since
            // each of them passed this as the owner.
            Singleton<NotificationCenter>.instance.RemoveObserver(this);
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public virtual void Dispose()
        {
            LogHelper.Log("GraphManager.Dispose() ==> " + this.GetDescription());

            // Observers are removed first, so no notification handler can run against objects that
            // are being torn down below.
            this.UnRegisterObservers();

            #region scene

            // Each reference is set to null after it is destroyed, so later null checks such as
            // the mono lookup in LoadGraphRootCallback treat the object as unloaded.
            GameObjectHelper.DestroyGameObject(m_graph_root_go);
            m_graph_root_go = null;

            GameObjectHelper.DestroyGameObject(m_mono_go);
            m_mono_go = null;

            GameObjectHelper.DestroyGameObject(m_scene_root);
            m_scene_root = null;

            GameObjectHelper.DestroyGameObject(m_section_root);
            m_section_root = null;

            #endregion

            #region component

            // Components are disposed only after the scene objects have been destroyed.
            if (m_player_traveller != null)
            {
                m_player_traveller.Dispose();
                m_player_traveller = null;
            }

            if (m_node_state_manager != null)
            {
                m_node_state_manager.Dispose();
                m_node_state_manager = null;
            }

            // The controller's whole host GameObject is destroyed, not just the component. The
            // field is then cleared, so the static CameraGo and Camera return null afterwards.
            if (m_camera_controller != null)
            {
                if (m_camera_controller.gameObject != null)
                {
                    GameObjectHelper.DestroyGameObject(m_camera_controller.gameObject);
                }

                m_camera_controller = null;
            }

            if (m_section_manager_list != null)
            {
                // Each section is disposed, then the list is cleared and set to null. After this,
                // only GetSectionManager handles the null list, so the other lookups must not be
                // called on a disposed manager.
                m_section_manager_list.ForEach(t_section =>
                {
                    t_section.Dispose();
                });

                m_section_manager_list.Clear();
                m_section_manager_list = null;
            }

            #endregion

            LogHelper.Log("GraphManager.Dispose Finish() ==> " + this.GetDescription());
        }

        /// <summary>
        /// 绘制gizmos
        /// </summary>
        public void OnDrawGizmos()
        {
            // The flag stays true while every section draws its gizmos, then it is reset.
            GizmosHelper.IsDrawingGizmos = true;

            this.SectionManagerList.ForEach(t_chapter_manager => 
            {
                t_chapter_manager.OnDrawGizmos();
            });

            GizmosHelper.IsDrawingGizmos = false;
        }

        #endregion

        #endregion

        #region Properties

        /// <summary>
        /// IGraphManager
        /// </summary>
        public static IGraphManager CurGraphManager
        {
            // This is null until some instance runs RegisterObservers, and after that it is the
            // most recent one.
            get { return m_cur_graph_manager; }
        }

        /// <summary>
        /// camera control go
        /// </summary>
        public static GameObject CameraGo
        {
            get
            {
                // Follows current manager, then camera controller, then camera object, logging a
                // warning and returning null at the first missing link. Camera below follows the
                // same chain.
                IGraphManager t_graph_manager = CurGraphManager;

                if (t_graph_manager == null)
                {
                    LogHelper.LogWarnning("CurGraphManager is null.");
                    return null;
                }

                CameraController t_camera_controller = t_graph_manager.CameraController;

                if (t_camera_controller == null)
                {
                    LogHelper.LogWarnning("CameraController is null.");
                    return null;
                }

                return t_camera_controller.CameraGo;
            }
        }

        /// <summary>
        /// camera control
        /// </summary>
        public static Camera Camera
        {
            get
            {
                IGraphManager t_graph_manager = CurGraphManager;

                if (t_graph_manager == null)
                {
                    LogHelper.LogWarnning("CurGraphManager is null.");
                    return null;
                }

                CameraController t_camera_controller = t_graph_manager.CameraController;

                if (t_camera_controller == null)
                {
                    LogHelper.LogWarnning("CameraController is null.");
                    return null;
                }

                return t_camera_controller.Camera;
            }
        }

        /// <summary>
        /// NodeState状态机
        /// </summary>
        public INodeStateManager NodeStateManager
        {
            get
            {
                // The state manager is created lazily through the virtual factory, so a subclass
                // gets its own type on first access. Setting the property to null makes the next
                // get create a new one.
                if (this.m_node_state_manager == null)
                {
                    this.m_node_state_manager = this.CreateNodeStateManager();
                }

                return m_node_state_manager; 
            }
            set { m_node_state_manager = value; }
        }

        /// <summary>
        /// camera control
        /// </summary>
        public CameraController CameraController
        {
            get { return m_camera_controller; }
            set { m_camera_controller = value; }
        }

        /// <summary>
        /// 默认chapter manager
        /// </summary>
        public virtual ISectionManager DefaultSectionManager
        {
            get
            {
                // Chapter id 1 is the default section. For example, with an empty list the first
                // call creates SectionManager(this, 1), appends it and returns it, and the second
                // call finds it by id. This getter therefore changes the list.
                ISectionManager sction_mgr = this.GetSectionManager(1);

                if (sction_mgr == null)
                {
                    sction_mgr = new SectionManager(this, 1);

                    this.SectionManagerList.Add(sction_mgr);
                }

                return sction_mgr;
            }
        }

        /// <summary>
        /// ChapterManagers
        /// </summary>
        public List<ISectionManager> SectionManagerList
        {
            get { return m_section_manager_list; }
        }

        /// <summary>
        /// 主角控制器
        /// </summary>
        public ITraveller PlayerTraveller
        {
            get { return m_player_traveller; }
            set { this.m_player_traveller = value; }
        }

        /// <summary>
        /// 背景资源根节点
        /// </summary>
        public GameObject SectionRootGo
        {
            get { return m_section_root; }
        }

        /// <summary>
        /// 主线故事是否控制镜头，防止镜头乱动
        /// </summary>
        public bool GetStoryControlPveCamera
        {
            get { return m_story_cantrol_pve_camera; }
            set { m_story_cantrol_pve_camera = value; }
        }

        /// <summary>
        /// 新手引导是否控制镜头,防止镜头乱动 
        /// </summary>
        public bool GetGuideControlPveCamera
        {
            get { return m_guide_cantrol_pve_camera; }
            set { m_guide_cantrol_pve_camera = value; }
        }

        /// <summary>
        /// 查找chapter manager
        /// </summary>
        public ISectionManager GetSectionManager(int p_chapter_id)
        {
            // A linear search that returns the first manager whose ChapterId matches, so with
            // duplicate ids the earlier entry wins. It returns null when the list is null or
            // nothing matches.
            ISectionManager t_chapter_manager_result = null;

            if (this.SectionManagerList == null)
            {
                return null;
            }

            for (int i = 0; i < this.SectionManagerList.Count; i++)
            {
                ISectionManager t_chapter_manager = this.SectionManagerList[i];

                if (t_chapter_manager.ChapterId == p_chapter_id)
                {
                    t_chapter_manager_result = t_chapter_manager;
                    break;
                }
            }

            return t_chapter_manager_result;
        }

        /// <summary>
        /// 最近访问节点的id
        /// </summary>
        public int LatestNodeId
        {
            get { return m_latest_node_id; }
            set { m_latest_node_id = value; }
        }

        #endregion

        #region Event Handler

        /// <summary>
        /// 进入冒险图
        /// </summary>
        public virtual void EnterGraph()
        {
            LogHelper.LogError("GraphManager.EnterGraph not implemented.");
        }

        /// <summary>
        /// 退出冒险图
        /// </summary>
        public virtual void ExitGraph()
        {
            LogHelper.LogError("PVEManager.ExitGraph()");
        }

        /// <summary>
        /// 3d场景根节点的回调
        /// </summary>
        protected virtual void LoadGraphRootCallback(string p_res_name, GameObject p_go)
        {
            // If the loader hands back null, an error is logged and the root, mono object and
            // camera are left as they were.
            if (p_go == null)
            {
                LogHelper.LogError("p_go is null, not loaded.");
                return;
            }

            // The root is stored first and its local transform is reset, even if the mono lookup
            // below then fails.
            m_graph_root_go = p_go;
            TransformHelper.ResetLocalTransform(p_go);

            // The mono object is searched for by path only while it is unset, so an object found
            // earlier is reused.
            if (this.m_mono_go == null)
            {
                m_mono_go = GameObject.Find(this.GetMonoGoPath());
            }

            if (this.m_mono_go == null)
            {
                LogHelper.LogError("mono go is null.");
                return;
            }

            // A controller is added only when the mono object has none, so repeated callbacks do
            // not stack controllers. If one already exists, the CameraController property is left
            // as it was.
            if (this.m_mono_go.GetComponent<CameraController>() == null)
            {
                this.CameraController = this.m_mono_go.AddComponent<CameraController>();
                // Init receives this manager, the camera object found by path, and the default
                // offset and rotation from the virtual getters.
                this.CameraController.Init(this, GameObject.Find(this.GetCameraPath()), this.GetCameraOffset(), this.GetCameraRotation());
            }
        }

        /// <summary>
        /// 加载冒险图资源
        /// </summary>
        public virtual void LoadGraph(Action p_on_load_graph_finish)
        {
            LogHelper.Log("GraphManager.LoadGraph not implemented.");
        }

        /// <summary>
        /// 加载场景完成
        /// </summary>
        public virtual void OnGraphLoaded()
        {
            // Once loading finishes, node states are refreshed and node appearances are redrawn.
            this.UpdateNodeState();
        }

        /// <summary>
        /// 卸载冒险图资源
        /// </summary>
        public virtual void UnloadGraph()
        {
            LogHelper.NotImplemented();
        }

        /// <summary>
        /// 复活玩家
        /// </summary>
        public void OnRevivePlayer(INotification p_notification)
        {
            LogHelper.Log("GraphManager.OnRevivePlayer()");
            RevivePlayer();
        }

        #endregion

        #region Methods

        #region layer

        /// <summary>
        /// 获取层挡
        /// </summary>
        public GameObject GetLayerGo(LayerEnum p_layer_enum)
        {
            // Layers are taken only from the default chapter-1 section, which the getter creates
            // if it is missing.
            ISectionManager t_cm = this.DefaultSectionManager;

            if (t_cm == null)
            {
                LogHelper.LogError("GetLayerGo is null ==> " + p_layer_enum);
                return null;
            }

            return t_cm.GetLayerGo(p_layer_enum);
        }

        #endregion

        #region Traveller

        /// <summary>
        /// Converts the player's world position to viewport coordinates, where 0 to 1 spans the
        /// view, and broadcasts them as a 2D arrow position. For example, a player at the centre of
        /// the view gives (0.5, 0.5). Nothing is sent when there is no camera controller or no
        /// player.
        /// </summary>
        public void UpdateTravellerScreenPos()
        {
            if (this.m_camera_controller == null)
            {
                return;
            }

            if (this.PlayerTraveller == null)
            {
                return;
            }

            Vector3 t_screen_position = this.m_camera_controller.Camera.WorldToViewportPoint(this.PlayerTraveller.Position);
            // A negative z means the point is behind the camera, and the whole vector is then
            // negated. For example, (0.3, 0.8, -2) becomes (-0.3, -0.8, 2), and (-0.3, -0.8) is
            // sent.
            if (t_screen_position.z < 0)
            {
                t_screen_position = -t_screen_position;
            }

            // The cast to Vector2 drops z, so only the x and y viewport values are broadcast.
            Vector2 pos2d = (Vector2)t_screen_position;
            GlobalFunction.SendNotification(ENotificationIDs.pve_arrow_update, pos2d);
        }

        #endregion

        #region scene

        /// <summary>
        /// 获取to scene object
        /// </summary>
        public IAttachment GetAttachment(int p_attachment_id)
        {
            // Sections are searched in list order and the first non-null attachment is returned.
            // The result is null when no section has the id.
            for (int chapterMgrIdx = 0; chapterMgrIdx < this.SectionManagerList.Count; chapterMgrIdx++)
            {
                ISectionManager t_chapterMgr = this.SectionManagerList[chapterMgrIdx];
                IAttachment t_scene_object = t_chapterMgr.GetAttachment(p_attachment_id);

                if (t_scene_object != null)
                {
                    return t_scene_object;
                }
            }

            return null;
        }

        /// <summary>
        /// 删除to scene object
        /// </summary>
        public void DeleteAttachment(int p_attachment_id)
        {
            // Every section is asked to delete the id; the loop does not stop at the first section
            // that has it. The overload that takes an attachment below does the same.
            this.SectionManagerList.ForEach(p_chapter_mgr => 
            {
                p_chapter_mgr.DeleteAttachment(p_attachment_id);
            });
        }

        /// <summary>
        /// 删除to scene object
        /// </summary>
        public void DeleteAttachment(IAttachment p_attachment)
        {
            this.SectionManagerList.ForEach(p_chapter_mgr =>
            {
                p_chapter_mgr.DeleteAttachment(p_attachment);
            });
        }

        #endregion

        #region InteractionBubble

        public void OnInteractionBubble_Trigger(INotification p_notification)
        {
            // The notification body must be an InteractionBubble, because a body of any other type
            // makes this cast throw.
            InteractionBubble t_ib = (InteractionBubble)p_notification.Body;
            this.ShowInteractionBubble(t_ib.m_attachment_id, t_ib.m_bubble_prefab_path, t_ib.m_bubble_param);
        }

        public void OnInteractionBubble_DefaultAction(INotification p_notification)
        {
            InteractionBubble t_ib = (InteractionBubble)p_notification.Body;
            // The same m_bubble_param field is cast to DefaultBubbleAction here, and the extended
            // parameter and click-to-clear flag are forwarded too.
            this.ShowInteractionBubble(t_ib.m_attachment_id, t_ib.m_bubble_prefab_path, (DefaultBubbleAction)t_ib.m_bubble_param, t_ib.m_bubble_param_extend, t_ib.m_is_click_to_clear);
        }

        public void OnInteractionBubble_Story(INotification p_notification)
        {
            InteractionBubble t_ib = (InteractionBubble)p_notification.Body;
            // For story bubbles, m_bubble_param is passed on as the story id.
            this.ShowInteractionBubble_Story(t_ib.m_attachment_id, t_ib.m_bubble_prefab_path, t_ib.m_bubble_param, t_ib.m_is_click_to_clear);
        }

        /// <summary>
        /// 触发形气泡
        /// </summary>
        public void ShowInteractionBubble(int p_attachment_id, string p_bubble_prefab_path, DefaultBubbleAction p_default_action, object p_bubble_param_extend, bool p_is_click_to_clear)
        {
            // When no section has the attachment, an error is logged and no bubble is shown. The
            // other show overloads and HideInteractionBubble behave the same way.
            IAttachment t_attachment = this.GetAttachment(p_attachment_id);

            if (t_attachment == null)
            {
                LogHelper.LogError("Sceneobject is null: " + p_attachment_id);
                return;
            }

            t_attachment.ShowInteractionBubble(p_bubble_prefab_path, p_default_action, p_bubble_param_extend, p_is_click_to_clear);
        }

        /// <summary>
        /// 剧情形气泡
        /// </summary>
        public void ShowInteractionBubble_Story(int p_attachment_id, string p_bubble_prefab_path, int p_story_id, bool p_is_click_to_clear)
        {
            IAttachment t_attachment = this.GetAttachment(p_attachment_id);

            if (t_attachment == null)
            {
                LogHelper.LogError("Sceneobject is null: " + p_attachment_id);
                return;
            }

            t_attachment.ShowInteractionBubble_Story(p_bubble_prefab_path, p_story_id, p_is_click_to_clear);
        }

        /// <summary>
        /// 触发形气泡
        /// </summary>
        public void ShowInteractionBubble(int p_attachment_id, string p_bubble_prefab_path, int p_clicked_triger)
        {
            IAttachment t_attachment = this.GetAttachment(p_attachment_id);

            if (t_attachment == null)
            {
                LogHelper.LogError("Sceneobject is null: " + p_attachment_id);
                return;
            }

            t_attachment.ShowInteractionBubble(p_bubble_prefab_path, p_clicked_triger);
        }

        public void HideInteractionBubble(int p_attachment_id)
        {
            IAttachment t_attachment = this.GetAttachment(p_attachment_id);

            if (t_attachment == null)
            {
                LogHelper.LogError("Sceneobject is null: " + p_attachment_id);
                return;
            }

            t_attachment.HideInteractionBubble();
        }

        #endregion

        #region Node

        /// <summary>
        /// 获取node
        /// </summary>
        public INode GetNode(int p_node_id)
        {
            // Returns the first section's match in list order, or null when no section has the
            // node.
            for (int i = 0; i < this.SectionManagerList.Count; i++)
            {
                ISectionManager t_chapterMgr = this.SectionManagerList[i];
                INode t_node = t_chapterMgr.GetNode(p_node_id);

                if (t_node != null)
                {
                    return t_node;
                }
            }

            return null;
        }

        /// <summary>
        /// 删除节点
        /// </summary>
        public void DeleteNode(int p_node_id)
        {
            // Asks every section to delete the node, without stopping early.
            for (int i = 0; i < this.SectionManagerList.Count; i++)
            {
                ISectionManager t_chapterMgr = this.SectionManagerList[i];
                t_chapterMgr.DeleteNode(p_node_id);
            }
        }

        /// <summary>
        /// 根据后台刷新节点的状态
        /// </summary>
        public void UpdateNodeState()
        {
            // The NodeStateManager getter creates the manager on demand, so this check fires only
            // if the factory returns null. States are refreshed before appearances are redrawn.
            if (this.NodeStateManager == null)
            {
                LogHelper.LogError("NodeStateManager is null.");
                return;
            }

            this.NodeStateManager.UpdateNodeState();
            this.UpdateNodeAppearance();
        }

        /// <summary>
        /// 根InteractionPoint的状态更新节点的外观
        /// </summary>
        public void UpdateNodeAppearance()
        {
            // Only nodes in the default chapter-1 section are redrawn; nodes in other sections are
            // not touched here.
            List<INode> t_node_list = this.DefaultSectionManager.NodeManager.NodeList;

            t_node_list.ForEach(t_node =>
            {
                t_node.UpdateNodeAppearance();
            });
        }

        /// <summary>
        /// Returns true as soon as any section reports the node as reachable, and false when none
        /// does, including when the list is empty.
        /// </summary>
        public bool IsNodeReachableByNeighbour(int p_node_id)
        {
            for (int i = 0; i < this.SectionManagerList.Count; i++)
            {
                ISectionManager t_chapterMgr = this.SectionManagerList[i];
                
                if (t_chapterMgr.IsNodeReachableByNeighbour(p_node_id))
                {
                    return true;
                }
            }

            return false;
        }

        #endregion

        #region Edge 

        /// <summary>
        /// Removes the edge going from the source node to the destination node in every section.
        /// </summary>
        public void DeleteSimplexEdge(int p_src_node_id, int p_dst_node_id)
        {
            for (int i = 0; i < this.SectionManagerList.Count; i++)
            {
                ISectionManager t_chapterMgr = this.SectionManagerList[i];
                t_chapterMgr.DeleteSimplexEdge(p_src_node_id, p_dst_node_id);
            }
        }

        #endregion

        #region Event Handler

        /// <summary>
        /// Every trigger update leads to a full node state and appearance refresh.
        /// </summary>
        public virtual void OnTriggerUpdated(INotification p_notification)
        {
            this.UpdateNodeState();
        }

        public void OnResetCameraFocus(INotification p_notification)
        {
            this.ResetCameraFocus();
        }

        /// <summary>
        /// 重置镜头的聚焦
        /// </summary>
        public void ResetCameraFocus()
        {
            // There is no null check, so this requires LoadGraphRootCallback to have created the
            // camera controller first.
            this.CameraController.CameraMode = CameraMode.Tracing;
        }

        #endregion

        #region Resource Helper

        /// <summary>
        /// Negative template ids return "-1" without any config lookup. A template missing from
        /// SceneTemplateConfig logs an error and returns a fixed fallback name.
        /// </summary>
        public string GetAttachmentTemplateName(int p_attachment_template_id)
        {
            if (p_attachment_template_id < 0)
            {
                return "-1";
            }

            TDStruct.SceneTemplateCfg t_template = Singleton<SceneTemplateConfig>.instance.Get(p_attachment_template_id);

            if (t_template == null)
            {
                LogHelper.LogError("SceneTemplateConfig not exist: " + p_attachment_template_id);
                return "SceneObject.Debug";
            }

            return t_template.Name;
        }

        /// <summary>
        /// Returns ModelPath2 only when a branch scene instance exists for this template id and
        /// BranchTaskProxy accepts it; otherwise it returns ModelPath. A missing template logs an
        /// error and returns a fixed fallback name.
        /// </summary>
        public string GetAttachmentTemplateModelPath(int p_attachment_template_id)
        {
            TDStruct.SceneTemplateCfg t_template = Singleton<SceneTemplateConfig>.instance.Get(p_attachment_template_id);

            if (t_template == null)
            {
                LogHelper.LogError("SceneTemplateConfig not exist: " + p_attachment_template_id);
                return "pve_explore_object";
            }

            TDStruct.BranchSceneInstance branch_scene_instance = Singleton<BranchSceneInstanceConfig>.instance.GetBranchSceneInstanceCfg(p_attachment_template_id);
        
            if (branch_scene_instance != null && Proxy<BranchTaskProxy>.Instance.CheckBranchInstance(branch_scene_instance))
            {
                return t_template.ModelPath2;
            }

            return t_template.ModelPath;
        }

        /// <summary>
        /// Returns a fixed name resource only when the scene instance exists and has a non-empty
        /// Name. In every other case it returns an empty string.
        /// </summary>
        public string GetAttachmentNamePath(int t_attachment_id)
        {
            TDStruct.SceneInstanceCfg t_instance = Singleton<SceneInstanceConfig>.instance.GetInfoById(t_attachment_id);
            if (t_instance == null)
            {
                return string.Empty;
            }

            if (string.IsNullOrEmpty(t_instance.Name))
            {
                return string.Empty;
            }

            return "e_pve_name";
        }

        /// <summary>
        /// A missing template logs an error and returns the same fallback name as
        /// GetAttachmentTemplateModelPath.
        /// </summary>
        public string GetAttachmentTemplateFxPath(int p_attachment_template_id)
        {
            TDStruct.SceneTemplateCfg t_template = Singleton<SceneTemplateConfig>.instance.Get(p_attachment_template_id);

            if (t_template == null)
            {
                LogHelper.LogError("SceneTemplateConfig not exist: " + p_attachment_template_id);
                return "pve_explore_object";
            }

            TDStruct.BranchSceneInstance branch_scene_instance = Singleton<BranchSceneInstanceConfig>.instance.GetBranchSceneInstanceCfg(p_attachment_template_id);

            if (branch_scene_instance!=null&&Proxy<BranchTaskProxy>.Instance.CheckBranchInstance(branch_scene_instance))
            {
                return t_template.FxPath;
            }


            return t_template.FxPath;
        }

        /// <summary>
        /// This is static and does nothing when the object has no savesenceeffect component.
        /// </summary>
        public static void SetRnederFog(GameObject p_go)
        {
            savesenceeffect t_effect = p_go.GetComponent<savesenceeffect>();

            if (t_effect != null)
            {
                t_effect.DoApply();
            }
        }

        #endregion

        #region virtual

        /// <summary>
        /// 计算attachment中，是否设置了停止后将触发交互
        /// </summary>
        public virtual bool WillInterruptOnStopped()
        {
            // Only the attachments on the node the player is attached to, in the default section,
            // are checked. The method returns true at the first one flagged
            // WillInterruptOnStopped, and false when there is no player, no attached node, or no
            // flagged attachment.
            if (this.PlayerTraveller != null && this.PlayerTraveller.AttachedNode != null)
            {
                List<IAttachment> t_attachmentList = this.DefaultSectionManager.GetAttachmentsByNode(this.PlayerTraveller.AttachedNode);

                for (int i = 0; i < t_attachmentList.Count; i++)
                {
                    IAttachment t_attachment = t_attachmentList[i];

                    if (t_attachment.WillInterruptOnStopped)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 复活玩家
        /// </summary>
        public virtual void RevivePlayer()
        {
            LogHelper.Log("GraphManager.RevivePlayer()");

            // PlayerTraveller is used without a null check, so a player must be set before a
            // revive notification arrives. When the revive node is null, an error is logged and
            // the player does not move.
            INode t_revive_node = this.PlayerTraveller.GetReviveNode();

            if (t_revive_node == null)
            {
                LogHelper.LogError("player character's revive.key.dot is null.");
                return;
            }

            // The player jumps straight to the revive node, looked up by its NodeId.
            this.PlayerTraveller.FlashTo(t_revive_node.NodeId);
        }

        #endregion

        #region Type Helper

        public bool IsPVE()
        {
            // These checks compare the exact runtime type, so a subclass of PVEManager,
            // WonderlandManager or CTrialScene returns false.
            return this.GetType() == typeof(Game.PVE.PVEManager);
        }

        public bool IsWonderland()
        {
            return this.GetType() == typeof(Game.Wonderland.WonderlandManager);
        }

        public bool IsTrial()
        {
            return this.GetType() == typeof(CTrialScene);
        }

        #endregion

        #region local and global

        /// <summary>
        /// 局部坐标转全局坐标点
        /// </summary>
        public Vector3 LocalToGlobalPoint(Vector3 p_local_position)
        {
            // Returns Vector3.zero when the scene root is missing, which cannot be told apart from
            // a real world origin. TransformPoint applies the root's position, rotation and scale.
            if (this.m_scene_root == null)
            {
                LogHelper.LogWarnning("m_scene_root not loaded.");
                return Vector3.zero;
            }

            return this.m_scene_root.transform.TransformPoint(p_local_position);
        }

        /// <summary>
        /// 局部坐标转全局坐标方向
        /// </summary>
        public Vector3 LocalToGlobalDirection(Vector3 p_local_dir)
        {
            // TransformDirection applies only the root's rotation, so position and scale do not
            // affect the result. It returns Vector3.zero when the scene root is missing.
            if (this.m_scene_root == null)
            {
                LogHelper.LogWarnning("m_scene_root not loaded.");
                return Vector3.zero;
            }

            return this.m_scene_root.transform.TransformDirection(p_local_dir);
        }

        #endregion

        #region debug

        /// <summary>
        /// This text is used in the constructor, registration and Dispose log lines. Subclasses
        /// override it to tell instances apart.
        /// </summary>
        public virtual string GetDescription()
        {
            return "Game.Graph.GraphManager";
        }

        /// <summary>
        /// An empty hook that subclasses can override.
        /// </summary>
        public virtual void PlayAudio(int id)
        {

        }

        #endregion

        #endregion

        #region Members

        /// <summary>
        /// This single static field is shared by every instance and subclass, and RegisterObservers
        /// assigns it.
        /// </summary>
        protected static IGraphManager m_cur_graph_manager = null;

        #endregion
    }

}
