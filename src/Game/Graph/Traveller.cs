/*
 * Models a traveller that is attached to one graph node at a time and moves between nodes. It gets
 * its navigator and view from the graph manager, owns its own attachment keeper, and passes move,
 * portal, flash and stop requests to the navigator. Its state setter starts and stops looping walk
 * and run sounds on transitions and refreshes the view's animation. LinkNode re-attaches it to a
 * node: it stops movement, moves the near-player edge flags from the old node to the new one,
 * updates the id, saves it in PVE mode, records the path and places the view.
 */
using UnityEngine;
using Game.PVE;

namespace Game.Graph
{
    public class Traveller : ITraveller, System.IDisposable
    {
        protected IGraphManager m_graph_manager;
        protected TravellerView m_traveller_view;
        protected ITravellerNavigator m_traveller_navigator;
        protected IAttachmentKeeper m_attachment_keeper;
        protected TravellerState m_traveller_state;
        /// <summary>
        /// Ids returned by PlayAudio, kept so the looping sounds can be stopped when the state
        /// leaves Running or Walking.
        /// </summary>
        private int mTravellerRunAudioID;
        private int mTravellerWalkAudioID;
        protected int m_node_id = -1;
        private Vector3 lookAtPosition = Vector3.zero;

        public Traveller(IGraphManager p_graph_manager)
        {
            // The navigator, attachment keeper and view are created in that order, and the node id
            // stays -1 until Init or LinkNode sets it.
            m_graph_manager = p_graph_manager;

            m_traveller_navigator = this.GraphManager.CreateTravellerNavigator(this);
            m_attachment_keeper = new AttachmentKeeper(p_graph_manager);
            m_traveller_view = this.GraphManager.CreateTravellerView(this);
        }

        /// <summary>
        /// 初始化TravellerGo
        /// </summary>
        /// <param name="p_parent_go"></param>
        /// <param name="p_node_id"></param>
        public void Init(GameObject p_parent_go, int p_node_id)
        {
            // The view is given its parent object first, because LinkNode positions the view's
            // root object; the first placement fires no node events.
            this.TravellerView.Init(p_parent_go);
            this.LinkNode(p_node_id, false);
        }

        public virtual void Dispose()
        {
            // Only the attachment keeper and view are disposed and nulled; TravellerRootGo,
            // NodeOffset_XZ and Position then fall back to null or zero with a warning.
            if (this.AttachmentKeeper != null)
            {
                this.AttachmentKeeper.Dispose();
                m_attachment_keeper = null;
            }
            if (this.TravellerView != null)
            {
                this.TravellerView.Dispose();
                m_traveller_view = null;
            }
        }

        #region protected and public properties
        protected TravellerView TravellerView
        {
            get { return m_traveller_view; }
        }
        public IAttachmentKeeper AttachmentKeeper
        {
            get { return m_attachment_keeper; }
        }
        public TravellerState TravellerState
        {
            get { return m_traveller_state; }
            set 
            { 
                // Audio follows transitions only: entering Walking or Running starts that state's
                // looping 3D sound, and leaving it stops the sound by its stored id. Example:
                // going from Walking to Running stops the walk sound, then starts the run sound.
                // Setting the same state again starts no sound but still refreshes the animation
                // and sends the state change notification.
                if(value ==  TravellerState.Walking&&m_traveller_state != value)
                { 
                    mTravellerWalkAudioID= AudioManager.Instance.PlayAudio(AudioManager.AudioType.eCommon, "pvesound09", AudioManager.AudioSpaceType.e3D, AudioManager.AudioCreateType.eNew, true, 0, this.TravellerRootGo, 100f);
                }    
                else if ( m_traveller_state==TravellerState.Walking   &&m_traveller_state != value )
                {
                    AudioManager.Instance.StopAudio(mTravellerWalkAudioID);
                }
                if (value == TravellerState.Running && m_traveller_state != value)
                {
                     mTravellerRunAudioID =  AudioManager.Instance.PlayAudio(AudioManager.AudioType.eCommon, "pvesound10", AudioManager.AudioSpaceType.e3D, AudioManager.AudioCreateType.eNew, true, 0, this.TravellerRootGo, 100f);
                }
                else if (m_traveller_state == TravellerState.Running && m_traveller_state != value)
                {
                    AudioManager.Instance.StopAudio(mTravellerRunAudioID);
                }

                m_traveller_state = value;
                if (this.TravellerView != null)
                {
                    this.TravellerView.UpdateAnimation();
                }
			    GlobalFunction.SendNotification (ENotificationIDs.guide_player_state_change,null);
            }
        }
      
        public INode AttachedNode
        {
            // Looked up from the graph manager on every read, so it follows NodeId at once and
            // gives whatever GetNode returns for an unknown id.
            get { return m_graph_manager.GetNode(this.NodeId); }
        }
        public IGraphManager GraphManager
        {
            get { return m_graph_manager; }
        }
        public ITravellerNavigator TravellerNavigator
        {
            get { return m_traveller_navigator; }
        }
        public GameObject TravellerRootGo
        {
            get 
            { 
                if (this.TravellerView != null)
                {
                    return this.TravellerView.TravellerRootGo;
                }
                LogHelper.LogWarnning("TravellerRootGo is null");
                return null;
            }
        }
        public int NodeId
        {
            get 
            { 
                return m_node_id;
            }
            set 
            {
                //old dot . OnUnattach
                INode t_node = this.m_graph_manager.GetNode(m_node_id);
                if(t_node != null)
                {
                    t_node.OnTravellerLeaved();
                }
                //logic
                m_node_id = value;

                if (this.TravellerRootGo != null)
                {
                    this.TravellerRootGo.name = this.GetDescription();
                }
            }
        }
        /// <summary>
        /// 获得节点相对于Grap的偏移，单位米
        /// </summary>
        public Vector2 NodeOffset_XZ
        {
            get {
                if (this.TravellerView != null)
                {
                    return this.TravellerView.NodeOffset_XZ;
                }
                LogHelper.LogWarnning("TravellerView is null.");
                return Vector2.zero;
            }
        }
        /// <summary>
        /// 获得玩家在部分里的世界坐标
        /// </summary>
        public Vector3 Position
        {
            get 
            {
                if (this.TravellerView != null)
                {
                    return this.TravellerView.Position;
                }
                LogHelper.LogWarnning("TravellerView is null.");
                return Vector3.zero;
            }
        }

        public Vector3 LookAtPosition
        {
            get
            {
                return lookAtPosition;
            }
            set
            {
                lookAtPosition = value;
            }
        }

        #endregion

        #region action moveTo flashTo portalTo

        /// <summary>
        /// RVO避障方式的移动，直接移动到指定点
        /// </summary>
        /// <param name="p_dst_node_id"></param>
        public virtual void MoveTo(int p_dst_node_id, bool p_will_check_trigger)
        {
            this.TravellerNavigator.MoveTo(p_dst_node_id, p_will_check_trigger);
        }
        /// <summary>
        /// 传送术，从现有节点直线移动到指定节点
        /// </summary>
        /// <param name="p_dst_node_id"></param>
        public void PortalTo(int p_dst_node_id)
        {
            // The camera switches to tracing before the portal starts; the check skips this when
            // there is no graph manager or camera controller.
            if (this.GraphManager != null && this.GraphManager.CameraController != null)
            { 
                this.GraphManager.CameraController.CameraMode = CameraMode.Tracing;
            }
            this.TravellerNavigator.PortalTo(p_dst_node_id);
        }
        /// <summary>
        /// 闪现，直接将玩家置于节点
        /// </summary>
        /// <param name="p_dst_node_id"></param>
        public void FlashTo(int p_dst_node_id)
        {
            this.TravellerNavigator.FlashTo(p_dst_node_id);
        } 
        /// <summary>
        /// 停止移动
        /// </summary>
        public virtual void Stop()
        {
            this.TravellerNavigator.Stop();
        }

        public void OnPassedBy(INode p_node)
        {
            if (p_node == null) { LogHelper.LogError("dot is null."); return; }
            p_node.OnTravellerPassedBy();
        }
        public virtual bool OnTravellerStopped(INode p_node)
        {
            // A null node is logged and reported as true without consulting any node; otherwise
            // the node's own OnTravellerStopped decides the result.
            if (p_node == null) { LogHelper.LogError("dot is null."); return true; }
            return p_node.OnTravellerStopped(this);
        }

        public void PlayAnimation(string p_anim_name, WrapMode t_wrap_mode)
        {
            if (this.TravellerView != null)
            {
                this.TravellerView.PlayAnimation(p_anim_name, t_wrap_mode);
            }
        }

        public void UpdateRotation(Vector3 p_target_world_pos)
        {
            this.TravellerView.UpdateRotation(p_target_world_pos);
        }

        /// <summary>
        /// T设置骑士朝向，返回骑士朝向目标的位置
        /// </summary>
        /// <param name="p_target_node"></param>
        /// <returns></returns>
        public Vector3 UpdateRotation(INode p_target_node)
        {
            Vector2 t_target_xy = p_target_node.Position_XZ;
            // Node positions are 2D with y holding world z, so the target becomes (x + offset x,
            // 0, y + offset y). Example: a node at (3, 4) with zero offset gives (3, 0, 4), which
            // the view turns toward and which is returned.
            Vector3 t_target_pos = new Vector3(t_target_xy.x + this.NodeOffset_XZ.x, 0, t_target_xy.y + this.NodeOffset_XZ.y);
            this.UpdateRotation(t_target_pos);
            return t_target_pos;
        }

        /// <summary>
        /// 关联到一个节点，可设置更新位置时是否触发节点事件。只更改关联，不清除寻路轨迹。
        /// </summary>
        /// <param name="p_node_id"></param>
        /// <param name="p_trigger_event"></param>
        public void LinkNode(int p_node_id, bool p_trigger_event)
        {
            // Stopping first ends any movement in progress before the traveller is re-attached.
            this.TravellerNavigator.Stop();

            float t_node_offset_x = 0;
            float t_node_offset_z = 0;

            // The old node's near-player flag on edge targets is cleared before NodeId changes,
            // because AttachedNode reads the current id.
            if (this.AttachedNode != null)
            {
                this.AttachedNode.SetEdgeTargetNearByPlayerTraveller(false);
            }
            // Setting NodeId also notifies the old node that the traveller left and renames the
            // root object.
            this.NodeId = p_node_id;

            if (this.GraphManager.IsPVE())
            {
                PVEProxy.SavePlayerNodeId(p_node_id);
            }

            // p_node_id must name an existing node, because this line and the position lookup
            // below use the node without a null check.
            this.AttachedNode.SetEdgeTargetNearByPlayerTraveller(true);

            // The offset is reset to zero on every link, so any earlier offset is discarded.
            this.TravellerView.NodeOffset_XZ = new Vector2(t_node_offset_x, t_node_offset_z);
            this.TravellerNavigator.RecordMovingPath(m_graph_manager.GetNode(NodeId));
           
            Vector2 t_node_pos = m_graph_manager.GetNode(p_node_id).Position_XZ;
            // The traveller is placed at the node's XZ position at height 0, in its parent's local
            // space.
            this.TravellerView.TravellerRootGo.transform.localPosition = new Vector3(t_node_pos.x + t_node_offset_x, 0, t_node_pos.y + t_node_offset_z);

            //node_attachment_trigger
            INode t_key_node = this.AttachedNode;
            if (t_key_node == null)
            {
                LogHelper.LogError("KeyDot not eixst at player.");
            }
            else if (p_trigger_event == true)
            {
                // Node events fire only when asked; Init passes false, so the first placement
                // triggers nothing.
                t_key_node.OnTravellerStopped(this);
            }
        }

        public void SetVisibility(bool p_visibility)
        {
            LogHelper.NotImplemented();
        }
        public void OnClicked()
        {
            LogHelper.NotImplemented();
        }

        public virtual string GetDescription()
        {
            // This text also names the root object and is refreshed each time NodeId is set.
            return "Traveller ==> " + this.NodeId;
        }


        #region For Revive
        /// <summary>
        /// Note: For Revive
        /// </summary>
        /// <returns></returns>
        public INode GetReviveNode()
        {
            return this.TravellerNavigator.GetReviveNode();
        }
        #endregion

        #endregion


    }
}
