/*
 * Recomputes PVE node states: every node reachable from the player's current node, as found by
 * PathFinding.ExpandGraph, becomes Normal, and every other node in every section becomes Locked.
 */
using System;
using System.Collections.Generic;
using Game.Graph;

namespace Game.PVE
{
    public class PVENodeStateManager : NodeStateManager
    {
        public PVENodeStateManager(IGraphManager p_graph_manager)
            : base(p_graph_manager)
        {

        }

        public override void UpdateCustomRule()
        {
            List<INode> t_node_list = PathFinding.ExpandGraph(GraphManager, GraphManager.PlayerTraveller.AttachedNode.NodeId);
            t_node_list.ForEach((INode t_node) => 
            {
                t_node.NodeState = NodeState.Normal;
            });

            // Lock others
            GraphManager.SectionManagerList.ForEach((ISectionManager t_section_manager) => {
                t_section_manager.NodeManager.NodeList.ForEach((INode t_node) => {
                    // List.Contains is a linear scan, so this pass costs the reachable count times
                    // the total node count.
                    if (! t_node_list.Contains(t_node))
                    {
                        t_node.NodeState = NodeState.Locked;
                    }
                });
            });
        }
    }
}
