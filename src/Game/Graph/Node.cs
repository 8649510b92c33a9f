using System;
using System.Collections.Generic;
using System.Linq;
using Game.PVE;
using TDStruct;
using UnityEngine;

namespace Game.Graph
{
    /// <summary>
    /// A map node: holds its id, local XZ offset, outgoing edges, lock tip, type and trigger ids,
    /// and owns one NodeView that is created and destroyed on demand.
    /// </summary>
    public class Node : INode, IDisposable
    {
        #region Protected Members

        // Node ID
        protected int m_id = -1;

        // Callback Manager
        protected ISectionManager m_section_manager;

        // Key Dot Package
        protected IGraphManager m_graph_manager;

        // Connected Edge
        protected List<IEdge> m_edge_list;

        // View of Node
        protected NodeView m_node_view;

        // Raw Position Offset of Node
        protected Vector2 m_init__offset_xz = Vector2.zero;

        // Node can be anywhere, or only locked in some specific situation
        // But the player must know they are Exist! 
        // So any normal node can not be invisible. only op can.
        protected bool m_self_visibility = true;

        // Current Lock Status
        protected bool m_is_locked;

        // Lock Reason
        protected string m_lock_tip_param = "101,101";

        // Current Node State
        protected NodeState m_node_state;

        // Node Type
        protected NodeType m_node_type = NodeType.Normal;

        // Node Type Specific Param 
        protected string m_node_type_param = string.Empty;

        // Triggers that need to detect when enter the node
        protected List<int> m_trigger_list;

        /// <summary>
        /// Id of a trigger checked on every stop or pass; it is used only when greater than zero.
        /// </summary>
        protected int m_global_trigger_id = -1;

        /// <summary>
        /// Bit mask for the global trigger: bit value 1 enables it on pass-by and bit value 2 on
        /// stop. For example, 3 enables both and 2 enables stop only.
        /// </summary>
        protected int m_global_trigger_mask = -1;

        // Lock Tip Type
        protected NodeLockTipType m_lock_tip_type = NodeLockTipType.None;

        /* Player interaction related */

        // Edge interaction state
        protected bool m_is_edge_high_light = false;

        protected bool m_node_focused;

        #endregion

        #region Constructor

        /// <summary>
        /// Only the managers and an empty edge list are set here; Init must run before NodeId or
        /// Position mean anything, since the id stays -1 until then.
        /// </summary>
        public Node(IGraphManager p_graph_manager, ISectionManager p_section_manager)
        {
            m_graph_manager = p_graph_manager;
            m_section_manager = p_section_manager;

            m_edge_list = new List<IEdge>();
        }

        /// <summary>
        /// Init current Dot.
        /// </summary>
        /// <param name="p_node_id"></param>
        /// <param name="p_coord_x"></param>
        /// <param name="p_coord_y"></param>
        public void Init(int p_node_id, float p_coord_x, float p_coord_y)
        {
            m_id = p_node_id;
            m_init__offset_xz = new Vector2(p_coord_x, p_coord_y);
        }

        /// <summary>
        /// Set the lock tip of current node.
        /// </summary>
        public INode InitLockTip(NodeLockTipType p_lock_tip_type, string p_lock_tip_param)
        {
            m_lock_tip_type = p_lock_tip_type;
            m_lock_tip_param = p_lock_tip_param;
            return this;
        }

        /// <summary>
        /// Set the type of current node.
        /// </summary>
        /// <param name="p_node_type"></param>
        /// <param name="p_node_type_param"></param>
        public INode InitNodeType(NodeType p_node_type, string p_node_type_param)
        {
            m_node_type = p_node_type;
            m_node_type_param = p_node_type_param;
            return this;
        }

        /// <summary>
        /// Disposes only the view. Edges, triggers and manager references stay in place; Unload is
        /// the path that releases those.
        /// </summary>
        public virtual void Dispose()
        {
            LogHelper.NotImplemented();

            if (NodeView != null)
            {
                NodeView.Dispose();
                m_node_view = null;
            }
        }

        #endregion

        /// <summary>
        /// Node ids and edges are drawn only for nodes owned by the default section manager, so
        /// other sections stay out of the scene gizmos.
        /// </summary>
        public void OnDrawGizmos()
        {
            // 仅在默认地图画出调试信息
            if (SectionManager != GraphManager.DefaultSectionManager)
            {
                return;
            }

            GizmosHelper.DrawNumber(NodeId, Position + new Vector3(0f, -0f, 0f));

            m_edge_list.ForEach(delegate(IEdge t_connection) { t_connection.OnDrawGizmos(); });
        }

        #region Inherited From INode

        /// <summary>
        /// get the node view.
        /// </summary>
        public NodeView NodeView
        {
            get { return m_node_view; }
        }

        /// <summary>
        /// get the parent package reference.
        /// </summary>
        public IGraphManager GraphManager
        {
            get { return m_graph_manager; }
        }

        public ISectionManager SectionManager
        {
            get { return m_section_manager; }
        }

        /// <summary>
        /// Get and set the attacher node s owner switch.
        /// This switch dot switch is different with "IsNodeLocked" which reflect runtime status.
        /// </summary>
        public bool SelfVisibility
        {
            get { return m_self_visibility; }
            // Every assignment repaints, even when the value is unchanged, because the view hides
            // all models when this is false.
            set
            {
                m_self_visibility = value;
                UpdateNodeAppearance();
            }
        }

        /// <summary>
        /// Node geometric.
        /// </summary>
        /// <returns></returns>
        public bool IsVisible
        {
            get { return SelfVisibility; }
        }

        /// <summary>
        /// Is the node locked? internal use only.
        /// </summary>
        public bool IsLockedState
        {
            get 
            {
                if (NodeState == NodeState.Locked)
                {
                    return true;
                }
                return false;
            }
        }

        public NodeType NodeType
        {
            get { return m_node_type; }
            set { m_node_type = value; }
        }

        /// <summary>
        /// the node is near by the PlayerTraveler.
        /// when the PlayerTraveler moves, the DOT that is highlight the dot and the path.
        /// </summary>
        public bool IsNearByPlayerTraveller
        {
            get { return m_is_near_by_player_traveller; }
            // Setting this recomputes NodeState, which can in turn trigger a repaint.
            set
            {
                m_is_near_by_player_traveller = value;
                UpdateNodeState();
            }
        }

        protected bool m_is_near_by_player_traveller = false;

        /// <summary>
        /// Get and set the Current dot state.
        /// </summary>
        public NodeState NodeState
        {
            get { return m_node_state; }
            // Returning on an unchanged value skips the appearance refresh, which walks this
            // node's edges and its neighbours' edges.
            set
            {
                if (m_node_state == value)
                {
                    return;
                }
                m_node_state = value;
                UpdateNodeAppearance();
            }
        }

        /// <summary>
        /// Get dot id.
        /// </summary>
        public int NodeId
        {
            get { return m_id; }
        }

        /// <summary>
        /// Return the Node Position Offset
        /// This is the position below in y axis.
        /// </summary>
        public Vector2 Position_XZ
        {
            get { return m_init__offset_xz; }
        }

        /// <summary>
        /// Return the Node Position Offset
        /// This is the position below in y axis.
        /// </summary>
        public Vector3 Position
        {
            // The stored 2D offset maps x to X and y to Z, with Y as 0, and the graph manager then
            // converts it to world space.
            get
            {
                Vector3 pos = new Vector3(Position_XZ.x, 0f, Position_XZ.y);
                return GraphManager.LocalToGlobalPoint(pos);
            }
        }

        /// <summary>
        /// Return the RootGo in the FormationView.
        /// </summary>
        public GameObject RootGo
        {
            get
            {
                if (NodeView != null)
                {
                    return NodeView.RootGo;
                }

                LogHelper.LogWarnning("RootGo is null.");
                return null;
            }
        }

        /// <summary>
        /// Get edge count from the current dot.
        /// </summary>
        public List<IEdge> EdgeList
        {
            get { return m_edge_list; }
        }

        /// <summary>
        /// Dispose the Dot, used when chapter are switched.
        ///     If u need to unload the dot, try "Remove".
        /// </summary>
        public void Unload()
        {
            // Clears references and edges but keeps m_node_view, so a later CreateView logs an
            // error instead of building a new view.
            if (m_graph_manager != null)
            {
                m_graph_manager = null;
            }

            if (m_section_manager != null)
            {
                m_section_manager = null;
            }

            if (m_edge_list != null)
            {
                m_edge_list.ForEach(delegate(IEdge t_edge)
                {
                    t_edge.Unload();
                });
            }

            if (NodeView != null)
            {
                NodeView.Dispose();
            }

            if (m_trigger_list != null)
            {
                m_trigger_list.Clear();
                m_trigger_list = null;
            }
        }

        /// <summary>
        /// Create dot View.
        /// </summary>
        /// <param name="p_parent_go"></param>
        public virtual void CreateView(GameObject p_parent_go)
        {
            // The node view is created before the edge views, and edge views go under the graph's
            // Edge layer rather than under p_parent_go. A second call only logs an error.
            if (m_node_view == null)
            {
                m_node_view = GraphManager.CreateNodeView(this);
                m_node_view.LoadModels(p_parent_go);

                // Create Edge View
                GameObject t_go = GraphManager.GetLayerGo(LayerEnum.Edge);
                m_edge_list.ForEach(delegate(IEdge t_edge)
                {
                    t_edge.CreateView(t_go);
                });
            }
            else
            {
                LogHelper.LogError("NodeView already exist.");
            }
        }

        /// <summary>
        /// Destroy Dot view.
        /// </summary>
        public void DestroyView()
        {
            // Edge views are destroyed before the node view, which is the reverse of the order
            // CreateView uses.
            if (NodeView != null)
            {
                // Delete Edge View
                m_edge_list.ForEach(delegate(IEdge t_edge){ t_edge.DestroyView();});

                NodeView.Dispose();
                m_node_view = null;
            }
            else
            {
                LogHelper.LogError("NodeView is null.");
            }
        }

        /// <summary>
        /// Update Dot State.
        /// </summary>
        public virtual void UpdateNodeState()
        {
            // If the traveller's node has a trigger-locked edge to this neighbour, the current
            // state is kept, so the lock is not replaced by Focused.
            if (GraphManager.PlayerTraveller != null)
            {
                IEdge t_edge = GraphManager.PlayerTraveller.AttachedNode.GetEdge(NodeId);

                // force locked or not.
                if (t_edge != null && t_edge.IsTriggerLocked() && IsNearByPlayerTraveller)
                {
                    return;
                }
            }

            // Can not change be changed from outside
            if (IsLockedState)
            {
                // A Locked state is never cleared here; only a direct NodeState assignment from
                // elsewhere can unlock the node.
                return;
            }

            // Condition to judge the dot state, 
            //  - default
            //  - hightlight
            if (IsNearByPlayerTraveller)
            {
                NodeState = NodeState.Focused;
            }
            else
            {
                NodeState = NodeState.Normal;
            }
        }

        /// <summary>
        /// The refresh covers the view, the attachments, this node's outgoing edges and each
        /// neighbour's outgoing edges, so links that point back at this node also repaint.
        /// </summary>
        public void UpdateNodeAppearance()
        {
            // Node View
            if (NodeView != null)
            {
                NodeView.UpdateNodeView();
            }

            // attachment Appearance
            List<IAttachment> t_attachments = GetAttachments();
            t_attachments.ForEach(delegate(IAttachment t_attachment)
            {
                t_attachment.UpdateAppearance();
            });

            // refresh current dot edge views
            UpdateEdgeAppearance();

            // refresh other dot edge views 
            List<IEdge> t_connections = EdgeList;
            t_connections.ForEach(delegate(IEdge t_edge) { t_edge.TargetNode.UpdateEdgeAppearance();});
        }

        public void UpdateEdgeAppearance()
        {
            List<IEdge> t_connections = EdgeList;
            t_connections.ForEach(delegate(IEdge t_edge) { t_edge.UpdateEdgeAppearance();});
        }

        public virtual void SetEdgeTargetNearByPlayerTraveller(bool p_is_near_by)
        {
            m_is_edge_high_light = p_is_near_by;

            m_edge_list.ForEach(delegate(IEdge t_edge) { t_edge.SetTargetNearByPlayerTraveller(p_is_near_by);});
        }

        public void PlayOpenAnimation(bool p_is_open_anim)
        {
            // nothing for dot.
        }

        /// <summary>
        /// Dispose current node.
        /// </summary>
        public void OnRemoved()
        {
            Dispose();            
        }

        /// <summary>
        /// Get The Latest Next Trigger.
        /// </summary>
        /// <returns></returns>
        public int GetCurrentTrigger()
        {
            // Returns the first id in the trigger list that is at or after the current progress
            // id, so the list is assumed to be in ascending order. For example, with list [5, 9,
            // 12] and progress 9, the result is 9. It returns -1 when there is no proxy, no list
            // or no match.
            if (TriggerProxy.Instance == null)
            {
                LogHelper.LogError("TriggerProxy.Instance is null.");
                return -1;
            }

            int t_newest_trigger_id = TriggerProxy.Instance.GetCurrentProgress(0);
            if (m_trigger_list == null)
            {
                return -1;
            }

            for (int k = 0; k < m_trigger_list.Count; ++k)
            {
                int t_value = m_trigger_list[k];
                if (t_value >= t_newest_trigger_id)
                {
                    return t_value;
                }
            }

            return -1;
        }

        /// <summary>
        /// Check if this node is a portal to jump to others map.
        /// If portal found, jump.
        /// </summary>
        public virtual void CheckPortal()
        {
            if (NodeType == NodeType.Portal)
            {
                LogHelper.LogWarnning("Portal Found, SubCalls must implement this.");
            }
        }

        /// <summary>
        /// Runs in this order: the node trigger (context 1), then the global trigger if mask bit 2
        /// is set, then the portal check. An exception from the node trigger returns early and
        /// skips the global trigger and the portal check.
        /// </summary>
        public void CheckTrigger_NodeStopped()
        {
            int t_newest_trigger_id = -1;
            try
            {
                t_newest_trigger_id = GetCurrentTrigger();
            } catch (Exception e)
            {
                LogHelper.LogError("OnKeyDotStopped.Exception.GetCurrentTrigger ==> " + e);
                return;
            }

            if (t_newest_trigger_id == -1)
            {
                LogHelper.Log("Node.CheckTrigger_NodeStopped ==> Skip.Trigger, t_newest_trigger_id == -1");
            }
            else
            {
                // 检查关卡
                LogHelper.LogWarnning("CheckTrigger_NodeStopped ==> " + t_newest_trigger_id);
                try
                {
                    TriggerProxy.Instance.CheckTrigger(t_newest_trigger_id, TDStruct.TriggerType.Node, 1);
                }
                catch (Exception e)
                {
                    LogHelper.LogError("CheckTrigger_NodeStopped.Exception.CheckTrigger ==> " + e);
                    return;
                }
            }


            if (m_global_trigger_id > 0)
            {
                if ((m_global_trigger_mask & 2) == 2)
                {
                    LogHelper.Log("Check global trigger: " + m_global_trigger_id + " - " + m_global_trigger_mask);
                    TriggerProxy.Instance.CheckTrigger(m_global_trigger_id, TDStruct.TriggerType.Node, 1);
                }
            }
            else
            {
                LogHelper.Log("Node.CheckTrigger_NodeStopped ==> m_global_trigger_id: " + m_global_trigger_id);
            }

            CheckPortal();
        }

        public virtual bool CheckTrigger_AttachmentStopped(ITraveller p_traveller)
        {
            bool t_flag = SectionManager.AttachmentManager.OnTravellerStopped(
                p_traveller, this);

            return t_flag;
        }

        public void CheckTrigger_AttachmentPassedBy()
        {
            SectionManager.AttachmentManager.OnTravellerPassedBy(this);
        }

        /// <summary>
        /// This is the pass-by variant. It uses context 2 and mask bit 1, and it logs exceptions
        /// and continues, so the global trigger and the portal check still run.
        /// </summary>
        public void CheckTrigger_NodePassedBy()
        {
            int t_newest_trigger_id = -1;
            try
            {
                t_newest_trigger_id = GetCurrentTrigger();
            } catch (Exception e)
            {
                LogHelper.LogError("OnKeyDotPassedBy.Exception.GetCurrentTrigger ==> " + e);
            }

            if (t_newest_trigger_id == -1)
            {
            }
            else
            {
                // 检查关卡
                LogHelper.LogWarnning("CheckTrigger_NodePassedBy ==> " + t_newest_trigger_id);
                try
                {
                    TriggerProxy.Instance.CheckTrigger(t_newest_trigger_id, TDStruct.TriggerType.Node, 2);
                }
                catch (Exception e)
                {
                    LogHelper.LogError("CheckTrigger_NodePassedBy.Exception.CheckTrigger ==> " + e);
                }
            }

            if (m_global_trigger_id > 0)
            {
                if ((m_global_trigger_mask & 1) == 1)
                {
                    LogHelper.Log("Check global trigger: " + m_global_trigger_id + " - " + m_global_trigger_mask);
                    TriggerProxy.Instance.CheckTrigger(m_global_trigger_id, TDStruct.TriggerType.Node, 2);
                }
            }


            CheckPortal();
        }

        /// <summary>
        /// Set trigger id for current dot.
        /// </summary>
        /// <param name="p_trigger_array"></param>
        public INode SetTriggerList(int[] p_trigger_array)
        {
            // The array is copied into a new list, so later changes to the caller's array have no
            // effect here. A null array throws.
            m_trigger_list = p_trigger_array.ToList();
            return this;
        }

        public List<int> GetTriggerList()
        {
            return m_trigger_list;
        }

        /// <summary>
        /// Set global trigger for current dot.
        /// Dot can use global trigger_id and 3 bit mast to located the trigger info.
        /// </summary>
        public INode SetGlobalTrigger(int p_global_trigger_id, int p_trigger_mask)
        {
            m_global_trigger_id = p_global_trigger_id;
            m_global_trigger_mask = p_trigger_mask;
            return this;
        }

        public int GetGlobalTrigger()
        {
            return m_global_trigger_id;
        }

        public int GetGlobalTriggerMask()
        {
            return m_global_trigger_mask;
        }

        /// <summary>
        /// used for interaction with node or attachment.
        /// </summary>
        /// <returns></returns>
        public List<IAttachment> GetAttachments()
        {
            return SectionManager.GetAttachmentsByNode(this);
        }

        /// <summary>
        /// Find a attachment by using sepecific type.
        /// </summary>
        /// <param name="p_attachment_type"></param>
        /// <returns></returns>
        public IAttachment GetAttachment(AttachmentType p_attachment_type)
        {
            List<IAttachment> t_atts = GetAttachments();
            for (int i = 0; i < t_atts.Count; ++i)
            {
                IAttachment t_attachment = t_atts[i];
                if (t_attachment.AttachmentType == p_attachment_type)
                {
                    return t_attachment;
                }
            }
            return null;
        }

        /// <summary>
        /// Print Attachment of current dot.
        /// </summary>
        public void LogAttachments()
        {
            LogHelper.Log("--- " + GetDescription() + ".LogAttachments ---");
            List<IAttachment> t_atts = GetAttachments();
            t_atts.ForEach(delegate(IAttachment t_attachment)
            {
                LogHelper.Log(t_attachment.GetDescription() + " at " + GetDescription());
            });
        }

        public IEdge GetEdge(int p_target_node_id)
        {
            List<IEdge> t_edges = EdgeList;
            for (int t_idx = 0; t_idx < t_edges.Count; ++t_idx)
            {
                IEdge t_connection = t_edges[t_idx];
                if (t_connection.TargetNode.NodeId == p_target_node_id)
                {
                    return t_connection;
                }
            }
            return null;
        }

        /// <summary>
        /// Determine if the dot can be reached by others connected with it.
        /// The attachmnet keep is not treat as connection.
        /// </summary>
        /// <returns></returns>
        public virtual bool IsReachableByNeighbour()
        {
            return GraphManager.IsNodeReachableByNeighbour(NodeId);
        }

        /// <summary>
        /// Determine if the dot is valid for current attachment_keeper.
        /// Including :
        ///     - the dot is connected with the target dot.
        ///     - the edge is not blocked by current attachment_keeper.
        ///     - the edge is not locked by trigger.
        /// </summary>
        /// <param name="p_target_node_id"></param>
        /// <param name="p_atatchment_keeper"></param>
        /// <returns></returns>
        public virtual bool IsConnectedWithTarget(int p_target_node_id, IAttachmentKeeper p_atatchment_keeper)
        {
            // A null or unknown target id finds no edge and returns false. A null keeper is passed
            // on to IsGateLocked unchanged.
            INode t_dot = GraphManager.GetNode(p_target_node_id);

            IEdge t_edge = GetConnection(t_dot);
            if (t_edge == null)
            {
                return false;
            }

            if (t_edge.IsGateLocked(p_atatchment_keeper))
            {
                return false;
            }

            if (t_edge.IsTriggerLocked())
            {
                return false;
            }
            
            return true;
        }


        /// <summary>
        /// Add simplex edge, if edge exist, return exist edge.
        /// </summary>
        /// <param name="p_dst_key_dot_object"></param>
        /// <returns></returns>
        public IEdge AddSimplexEdge(int p_edge_id, INode p_dst_key_dot_object, bool p_create_line_view)
        {
            // An edge to the same target is reused, so the id and view flag given on a repeated
            // call are ignored. The cast requires GraphManager.CreateEdge to return an Edge.
            IEdge t_connection = GetConnection(p_dst_key_dot_object);
            if (t_connection != null)
            {
                return t_connection;
            }

            t_connection = GraphManager.CreateEdge();
            
            ((Edge)t_connection).Init(p_edge_id, NodeId, p_dst_key_dot_object.NodeId, p_create_line_view);
            this.m_edge_list.Add(t_connection);

            return t_connection;
        }

        public void DeleteSimplexEdge(INode p_dst_key_dot_object)
        {
            IEdge t_connection = GetConnection(p_dst_key_dot_object);
            if (t_connection == null)
            {
                LogHelper.LogWarnning("Connection not exist: " + GetDescription() + " ==> " + p_dst_key_dot_object.GetDescription());
                return;
            }

            // The edge is removed from the list before OnRemoved runs, so it is no longer
            // reachable from this node during teardown.
            m_edge_list.Remove(t_connection);
            t_connection.OnRemoved();
        }

        private IEdge GetConnection(INode p_key_dot_object)
        {
            for (int t_idx = 0; t_idx < m_edge_list.Count; ++t_idx)
            {
                IEdge t_connection = m_edge_list[t_idx];
                if (t_connection.TargetNode == p_key_dot_object)
                {
                    return t_connection;
                }
            }
            return null;
        }

        /// <summary>
        /// This node is a target node of others.
        ///     the PlayerController is leave.
        /// </summary>
        public virtual void OnTravellerLeaved()
        {
            this.SectionManager.AttachmentManager.HideInteractionBubble();
            TriggerProxy.Instance.CompleteTriggerByNodeLeave();
            GlobalFunction.SendNotification(ENotificationIDs.player_attachment_leave, NodeId);
        }

        /// <summary>
        /// This node is a target node of others.
        /// The PlayerController is passed by.
        /// </summary>
        public virtual void OnTravellerPassedBy()
        {
            // node triggers
            // attachment triggers
            CheckTrigger_NodePassedBy();
            CheckTrigger_AttachmentPassedBy();

            // record node
            RecordNode();
        }

        /// <summary>
        /// This node is a target node of others. 
        /// The player is stopped.
        /// </summary>
        /// <param name="p_traveller"></param>
        /// <returns></returns>
        public virtual bool OnTravellerStopped(ITraveller p_traveller)
        {
            // node triggers
            // attachment triggers

            bool t_flag = true;

            // check node trigger
            CheckTrigger_NodeStopped();

            // check attachment triggere
            t_flag = CheckTrigger_AttachmentStopped(p_traveller);

            // record node
            RecordNode();

            return t_flag;
        }

        public virtual bool OnAttachmentStopped(IAttachment p_attachment)
        {
            return true;
        }

        /// <summary>
        /// Record node as the latest node.
        /// </summary>
        private void RecordNode()
        {
            GraphManager.LatestNodeId = NodeId;
        }

        public void OnClickedEvent(GameObject p_clicked_go)
        {
            // Clicks are ignored while this flag is set, before any sound, move or guide
            // notification.
            if (Main.Instance.m_zhengdangflag) //修整期禁止点击
            {
                return;
            }

            GameObject t_node_model_go = p_clicked_go;

            AudioManager.Instance.PlayAudio(AudioManager.AudioType.eCommon,
                    "pvesound08", AudioManager.AudioSpaceType.e2D, AudioManager.AudioCreateType.eOnly, false);

			OnClicked();

            GlobalFunction.SendNotification(ENotificationIDs.guide_sub_click_pve_node, NodeId);
        }


        /// <summary>
        /// Requires NodeView and its RootGo to exist. The model is placed on layer 13 with a cube
        /// collider of the given size, for example 1.5 units per side.
        /// </summary>
        public void InitModel(GameObject p_go, float p_collider_size = 1.5f)
        {
            p_go.transform.parent = NodeView.RootGo.transform;
            TransformHelper.ResetLocalPosition(p_go);

            // Adding collider to model
            BoxCollider t_box_collider = p_go.AddComponent<BoxCollider>();
            t_box_collider.size = Vector3.one * p_collider_size;
            p_go.layer = 13;

            EventHandler t_dragable_component = p_go.AddComponent<EventHandler>();

            // Add Click Callback
            t_dragable_component.SetClickedCallback(OnClickedEvent);

            // Add Drag Callback
            t_dragable_component.SetDragCallback(GraphManager.CameraController.OnBeginDrag,
                    GraphManager.CameraController.OnDrag,
                    GraphManager.CameraController.OnEndDrag);
        }

        public virtual void OnClicked()
        {
            // Move PlayerTraveler
            if (IsReachableByNeighbour())
            {
                GraphManager.PlayerTraveller.MoveTo(NodeId, true);
            }
            else
            {
                // locked tip.
                switch (m_lock_tip_type)
                {
                    case NodeLockTipType.None:
                        LogHelper.LogError("Should not use None.");
                        break;
                    case NodeLockTipType.General_Tip:
                        LogHelper.LogWarnning("Dot is locked, show general tips: " + m_lock_tip_param);
                        GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL,
                                new OpenPanelMsg("ui_messagebox", true, null, (string.Empty + m_lock_tip_param)));
                        break;
                    case NodeLockTipType.Trigger_Tip:
                        LogHelper.LogWarnning("Dot is locked, now use trigger tips: " + m_lock_tip_param);
                        try
                        {
                            int t_id = int.Parse(m_lock_tip_param);
                            TriggerProxy.Instance.CheckTrigger(t_id, TDStruct.TriggerType.none, null);
                        }
                        catch (Exception e)
                        {
                            LogHelper.Log("NodeLockType.Trigger_Tip Exception: " + e);
                        }
                        break;
                }
            }
        }
        
        public virtual string GetDescription()
        {
            return "Node " + NodeId;
        }
        #endregion

    }
}
