/*
 * Supplies trial versions of three graph pieces: the node-state rule, the traveller navigator and
 * the node. A node's captured flag drives them, and setting it to a new value calls the graph
 * manager's UpdateNodeState. UpdateCustomRule marks captured nodes and their direct neighbours
 * Normal and every other node UnKnown. The navigator refreshes states whenever the traveller
 * stops, and nodes report to CTrialManager when the traveller passes or stops on them.
 */
using System.Collections.Generic;

using Game.Graph;
using UnityEngine;


namespace Game.Trial
{
    public class TrialNodeStateManager : NodeStateManager
    {
        public TrialNodeStateManager(IGraphManager p_graph_manager) : base(p_graph_manager)
        {
        }

        /// <summary>
        /// Computes every node's state from scratch, then writes only the states that differ from
        /// the snapshot, so unchanged nodes are not reassigned. For example, with node 0 captured
        /// and edges 0-10 and 10-5, node 10 becomes Normal and node 5 becomes UnKnown.
        /// </summary>
        public override void UpdateCustomRule()
        {
            LogHelper.Log("TrialNodeStateManager.UpdateCustomRule()");
            List<INode> t_node_list = GraphManager.DefaultSectionManager.NodeManager.NodeList;
            Dictionary<INode, NodeState> t_pre_dict = new Dictionary<INode, NodeState>();
            t_node_list.ForEach(t_node =>
            {
                t_pre_dict.Add(t_node, t_node.NodeState);
            });

            Dictionary<INode, NodeState> t_new_dict = new Dictionary<INode, NodeState>();
            t_node_list.ForEach(t_node =>
            {
                t_new_dict.Add(t_node, NodeState.UnKnown);
            });

            t_node_list.ForEach(t_node =>
            {
                // Every node must implement ITrialNode, because the cast result is used without a
                // null check.
                ITrialNode t_dotNode = t_node as ITrialNode;
                if (t_dotNode.IsCaptured)
                {
                    t_new_dict[t_node] = NodeState.Normal;
                }
            });

            // An uncaptured node becomes Normal if the target of any of its edges is captured.
            t_node_list.ForEach(t_node =>
            {
                ITrialNode t_dotNode = t_node as ITrialNode;
                if (t_dotNode.IsCaptured)
                {
                    return;
                }

                List<IEdge> t_edge_list = t_dotNode.EdgeList;
                t_edge_list.ForEach(t_edge =>
                {
                    ITrialNode t_oppoNode = t_edge.TargetNode as ITrialNode;
                    if (t_oppoNode.IsCaptured)
                    {
                        t_new_dict[t_node] = NodeState.Normal;
                    }
                });
            });

            foreach (var t_pair in t_pre_dict)
            {
                if (t_new_dict[t_pair.Key] != t_pair.Value)
                {
                    t_pair.Key.NodeState = t_new_dict[t_pair.Key];
                }
            }
        }
    }

    public class TrialTravellerNavigator : TravellerNavigator
    {
        public TrialTravellerNavigator(ITraveller p_traveller) : base(p_traveller)
        {
        }

        /// <summary>
        /// Ignores a move to the node the traveller is already on, and any new move while it is
        /// walking. Otherwise the base navigator handles the move.
        /// </summary>
        public override void MoveTo(int p_dst_node_id, bool p_will_check_trigger)
        {
            if (Traveller.NodeId == p_dst_node_id)
            {
                LogHelper.LogWarnning("Clicking self, and player is idle, skip turn.");
                return;
            }

            if (Traveller.TravellerState == TravellerState.Walking)
            {
                LogHelper.Log("Trial Traveller moving, skip.");
                return;
            }

            base.MoveTo(p_dst_node_id, p_will_check_trigger);
        }

        /// <summary>
        /// Refreshes node states after the base stop so captures made during the walk are shown.
        /// </summary>
        public override void Stop()
        {
            base.Stop();
            Traveller.GraphManager.UpdateNodeState();
        }
    }


    public class TrialNode : Node, ITrialNode
    {
        protected bool m_is_captured;

        public TrialNode(IGraphManager p_graph_manager, ISectionManager p_section_manager)
            : base(p_graph_manager, p_section_manager)
        {
        }

        public bool IsCaptured
        {
            get { return m_is_captured; }
            set
            {
                // Only a real change calls UpdateNodeState, so setting the same value again does
                // nothing extra.
                var t_needUpdate = (m_is_captured == value) ? false : true;

                m_is_captured = value;

                if (t_needUpdate == true)
                    GraphManager.UpdateNodeState();
            }
        }

        /// <summary>
        /// Passing through a node both captures it and notifies CTrialManager. Stopping on a node
        /// only notifies, without setting IsCaptured here.
        /// </summary>
        public override void OnTravellerPassedBy()
        {
            base.OnTravellerPassedBy();
            this.IsCaptured = true;
            Singleton<CTrialManager>.instance.OnNodeCaptured(m_id);
        }

        public override bool OnTravellerStopped(ITraveller p_traveller)
        {
            var t_value = base.OnTravellerStopped(p_traveller);
            Singleton<CTrialManager>.instance.OnNodeCaptured(m_id);
            return t_value;
        }

        /// <summary>
        /// Focused and Normal nodes send the player traveller there with trigger checking on.
        /// Locked and UnKnown nodes show common message 1151 in a message box, and any other state
        /// is logged as an error.
        /// </summary>
        public override void OnClicked()
        {
            switch (NodeState)
            {
                case NodeState.Focused:
                case NodeState.Normal:
                    if (GraphManager.PlayerTraveller == null)
                    {
                        LogHelper.LogError("PlayerTraveller is null.");
                        return;
                    }

                    GraphManager.PlayerTraveller.MoveTo(NodeId, true);
                    break;
                case NodeState.Locked:
                case NodeState.UnKnown:
                    {

                        var t_content = Singleton<CommonMsgConfig>.instance.GetString(1151);
                        LogHelper.LogWarnning("Dot is locked/unkown, show general tips: " + t_content);
                        GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL, new OpenPanelMsg("ui_messagebox", true, null, t_content));
                    }
                    break;
                default:
                    LogHelper.LogError("State error: " + this.NodeState);
                    break;
            }
        }
    }
}
