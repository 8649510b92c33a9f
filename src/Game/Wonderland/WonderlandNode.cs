/*
 * A wonderland map node with grid coordinates, an optional block-stone model, turn-based
 * visibility and click handling. UpdateNodeState sets NodeState and SelfVisibility from several
 * inputs: nearness to the traveller, gate locks, the lock state and the configured
 * visibility-change mode. The countdown mode compares VisibleUntilTurnCount with the manager's
 * TurnCount, and ResetVisibilityCountDown pushes that limit forward. OnClicked checks hidden,
 * self, neighbour and gate cases. It then starts a box-monster event or moves the traveller.
 */
using System.Collections.Generic;
using UnityEngine;
using Game.Graph;
using Game.PVE;
using Game.Wonderland.Event;
using TDStruct;

namespace Game.Wonderland
{
    public class WonderlandNode : KeyDotObject
    {
        protected int m_coord_x;
        protected int m_coord_y;
        /// <summary>
        /// The last turn, exclusive, on which the node stays visible in countdown mode.
        /// ResetVisibilityCountDown sets it.
        /// </summary>
        protected int m_visibility_until_turn_count;
        /// <summary>
        /// A value of 1 loads a stone model in CreateView; other values load nothing.
        /// </summary>
        protected int m_add_stone;

        // ctor
        public WonderlandNode(IGraphManager p_graph_manager, ISectionManager p_section_manager)
            : base(p_graph_manager, p_section_manager)
        {
        }

        public void InitCoord(int p_coord_x, int p_coord_y)
        {
            m_coord_x = p_coord_x;
            m_coord_y = p_coord_y;
        }

        public void InitBlockStone(int p_add_stone)
        {
            m_add_stone = p_add_stone;
        }

        public override void CreateView(GameObject p_parent_go)
        {
            base.CreateView(p_parent_go);
            if (AddBlockStone == 1)
            {
                ((WonderlandNodeView)NodeView).LoadStoneModel();
            }
        }

        public int CoordX
        {
            get { return m_coord_x; }
        }

        public int CoordY
        {
            get { return m_coord_y; }
        }

        protected int AddBlockStone
        {
            get
            {
                return m_add_stone;
            }
        }

        public int VisibleUntilTurnCount
        {
            get { return m_visibility_until_turn_count; }
            set { m_visibility_until_turn_count = value; }
        }

        
        /// <summary>
        /// Uses an as-cast, so it is null when the graph manager is not an IWonderlandManager.
        /// UpdateCountDown, ResetVisibilityCountDown and OnClicked dereference it.
        /// </summary>
        public IWonderlandManager WonderlandManager
        {
            get { return GraphManager as IWonderlandManager; }
        }

        public override void UpdateNodeState()
        {
            // An unknown node next to the traveller is revealed.
            if(NodeState == NodeState.UnKnown && IsNearByPlayerTraveller)
            {
                SelfVisibility = true;
            }

            // 如果是离开后倒数消失, 并且附近有旅行家, 那么重置倒数
            if (IsNearByPlayerTraveller
                && m_config_visibility_change_mode
                == NodeVisibilityChangeMode.Count_Down_After_Leave)
            {
                // While the traveller stays nearby, the countdown restarts on every update, so it
                // only starts to run after the traveller leaves.
                ResetVisibilityCountDown();
            }

            if (GraphManager.PlayerTraveller != null)
            {
                // A locked gate on the edge from the traveller's node forces this node to Normal
                // and visible. This check comes before IsLockedState, so it applies even to a
                // locked node.
                IEdge traveler_node_edge = GraphManager.PlayerTraveller.AttachedNode.GetEdge(NodeId);
                if (traveler_node_edge != null && IsNearByPlayerTraveller 
                    && traveler_node_edge.IsGateLocked(GraphManager.PlayerTraveller.AttachmentKeeper))
                {
                    NodeState = NodeState.Normal;
                    SelfVisibility = true;
                    return;
                }
            }
            // A locked node keeps its current state for the rest of this update.
            if (IsLockedState) {
                return;
            }

            if (IsNearByPlayerTraveller)
            {
                NodeState = NodeState.Focused;
            }
            else
            {
                // The traveller checks below apply only when a PlayerTraveller exists.
                if(GraphManager.PlayerTraveller != null && GraphManager.PlayerTraveller.AttachedNode==this)
                {
                    // The traveller's own node and its move target stay Normal and visible in
                    // every mode, so the destination cannot disappear during a move.
                    NodeState = NodeState.Normal;
                    SelfVisibility = true;
                    return;
                }
                if (GraphManager.PlayerTraveller != null && GraphManager.PlayerTraveller.TravellerNavigator.MovingTarget==this)
                {
                    NodeState = NodeState.Normal;
                    SelfVisibility = true;
                    return;
                }

                // The mode decides what happens to a node the traveller is not near: it stays
                // Normal, counts down, or is hidden at once. An unknown mode is logged and treated
                // as Normal.
                switch (m_config_visibility_change_mode)
                {
                    case NodeVisibilityChangeMode.Always_Visible_After_Leave:
                        NodeState = NodeState.Normal;
                        break;
                    case NodeVisibilityChangeMode.Count_Down_After_Leave:
                        UpdateCountDown();
                        break;
                    case NodeVisibilityChangeMode.Invisible_After_Leave:
                        SelfVisibility = false;
                        NodeState = NodeState.UnKnown;
                        break;
                    default:
                        LogHelper.LogError("NodeVisibilityChangeMode error: "
                            + m_config_visibility_change_mode);
                        NodeState = NodeState.Normal;
                        break;
                }
            }
        }

        public void UpdateCountDown()
        {
            if (m_config_visibility_change_mode != NodeVisibilityChangeMode.Count_Down_After_Leave)
            {
                return;
            }

            // The comparison is strict. For example, with VisibleUntilTurnCount 5, the node is
            // Normal on turn 4 and hidden from turn 5.
            if (WonderlandManager.TurnCount < this.VisibleUntilTurnCount)
            {
                NodeState = NodeState.Normal;
            }
            else
            {
                SelfVisibility = false;
                NodeState = NodeState.UnKnown;
            }
        }

        public override void OnTravellerPassedBy()
        {
        }

        /// <summary>
        /// Always returns true and does nothing else.
        /// </summary>
        public override bool OnTravellerStopped(
            ITraveller p_traveller)
        {
            return true;
        }

        public override void OnClicked()
        {
            // Clicks on hidden nodes are ignored.
            if (SelfVisibility == false)
            {
                return;
            }

            ITraveller t_traveller = GraphManager.PlayerTraveller;
            List<IEdge> t_edge_list = t_traveller.AttachedNode.EdgeList;
            bool t_is_neighbour = false;
            bool t_is_gate_locked = false;
            // The node counts as a neighbour only if an edge of the traveller's node targets it.
            // The gate lock is checked with the traveller's AttachmentKeeper.
            t_edge_list.ForEach(
            (t_edge) =>
            {
                if (t_edge.TargetNode == this)
                {
                    t_is_neighbour = true;
                    if (t_edge.IsGateLocked(t_traveller.AttachmentKeeper))
                    {
                        t_is_gate_locked = true;
                    }
                }
            });

            // This runs after the edge scan but before any message, so clicking the traveller's
            // own node shows no tips.
            if (t_traveller.NodeId == NodeId)
            {
                LogHelper.LogWarnning("SelfNode clicked, skip.");
                return;
            }

            if (t_is_neighbour)
            {
                // 旅行家与该结点的边, 是否有门锁
                if (t_is_gate_locked)
                {
                    // Message 1341 from CommonMsgConfig opens in a message box.
                    string t_gated_lock_tips
                        = Singleton<CommonMsgConfig>.instance.GetString(1341);
                    LogHelper.LogWarnning("Dot is Locked.By.Gate, show general tips: "
                        + t_gated_lock_tips);
                    GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL,
                        new OpenPanelMsg("ui_messagebox", true, null, t_gated_lock_tips));
                    return;
                }

                // 点击的结点上是否有宝箱
                bool t_has_box_attachment = false;
                IAttachment t_box_monster = null;
                List<IAttachment> t_attachment_list = GetAttachments();
                // If the node has several box monsters, the last one in the list is used.
                t_attachment_list.ForEach((t_attachment)
                    =>
                {
                    if (t_attachment.AttachmentType == AttachmentType.Wonderland_BoxMonster)
                    {
                        t_has_box_attachment = true;
                        t_box_monster = t_attachment;
                    }
                });

                // 有
                if (t_has_box_attachment)
                {
                    // 开始Open宝箱Event
                    BoxMonsterStartEvent.Execute(WonderlandManager
                        , (BoxMonsterAttachment)t_box_monster);
                    return;
                }

                // The traveller moves only after the gate and box-monster checks have both passed.
                GraphManager.PlayerTraveller.MoveTo(NodeId, true);
            }
            else
            {
                string t_general_tips
                    = Singleton<CommonMsgConfig>.instance.GetString(1342);
                LogHelper.LogWarnning("Dot is not neighbour, show general tips: "
                    + t_general_tips);
                // For a node that is not a neighbour, message 1342 is shown as tip words rather
                // than in a message box.
                GlobalFunction.ShowTipsWords(t_general_tips);
            }
        }

        /// <summary>
        /// Only valid in countdown mode, and it always makes the node visible. During the
        /// traveller's own TravellerCheckEvent turn, the limit is TurnCount + param; at any other
        /// time, one turn more. For example, at TurnCount 3 with param 2, the limit is 5 during the
        /// traveller's turn and 6 otherwise.
        /// </summary>
        public void ResetVisibilityCountDown()
        {
            LogHelper.Log("ResetVisibilityCountDown ==> "+ GetDescription());
            if (m_config_visibility_change_mode != NodeVisibilityChangeMode.Count_Down_After_Leave)
            {
                LogHelper.LogError("Invoke mode error: " + m_config_visibility_change_mode);
                return;
            }

            SelfVisibility = true;

            if (m_config_visibility_param < 0)
            {
                LogHelper.LogError("Config count.down error: " + m_config_visibility_param);
                // The clamp writes back to the config field, so later resets read 0 and do not log
                // this error again.
                m_config_visibility_param = 0;
                LogHelper.LogError("Force count.down to : " + m_config_visibility_param);
            }

            switch (WonderlandManager.TurnState)
            {
                // "Reset Visibility Count Down " 这儿涉及到时间概念, 如果是旅行家的时间,则在自己的回合
                // 直接归零就重新开始, 但如果是怪物的时间, 则要下一回合才开始
                case TurnState.TravellerCheckEvent:
                    VisibleUntilTurnCount = WonderlandManager.TurnCount + m_config_visibility_param;
                    break;
                default:
                    VisibleUntilTurnCount = WonderlandManager.TurnCount + m_config_visibility_param + 1;
                    break;
            }
            LogHelper.Log(
                "Dot visible until: " + VisibleUntilTurnCount + " => "
                + GetDescription());
        }
    }// WonderlandNode class
}// Game.Wonderland namespace
