/*
 * Re-evaluates the circuits affected by a switch and applies the results to the board.
 * CircuitHelper supplies three dictionaries for the given switch, keyed by edge id, node id and
 * attachment id, each mapping to a parsed circuit. Each circuit's CircuitOut is read once and
 * written to every matching edge's IsGateOpen or node's SelfVisibility. Attachment-keyed circuits
 * are matched against Wonderland_VisibleMonster attachments.
 */
using Game.Graph;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Wonderland
{
    public class SwitchMainControl
    {
        public SwitchMainControl()
        {
        }

        /// <summary>
        /// Called from SwitchGroup.UpdateGroupLogic after peer switches are updated, so every
        /// circuit read here sees their new states.
        /// </summary>
        public static void UpdateControlLogic(IGraphManager p_graph_manager, SwitchAttachment p_switch_attachment)
        {
            LogHelper.Log("UpdateControlLogic( " + p_switch_attachment.AttachmentId + " )");

            Dictionary<int, Circuit.ICircuitNode> t_edge_dict = Circuit.CircuitHelper.GetCircuitDiagramDict_NodeLine(p_graph_manager, p_switch_attachment);
            UpdateEdgeControl(p_graph_manager, t_edge_dict);

            Dictionary<int, Circuit.ICircuitNode> t_node_dict = Circuit.CircuitHelper.GetCircuitDiagramDict_Node(p_graph_manager, p_switch_attachment);
            UpdateNodeControl(p_graph_manager, t_node_dict);

            Dictionary<int, Circuit.ICircuitNode> t_monster_dict = Circuit.CircuitHelper.GetCircuitDiagramDict_Attachment(p_graph_manager, p_switch_attachment);
            UpdateAttachmentControl(p_graph_manager, t_monster_dict);
        }

        protected static void UpdateEdgeControl(IGraphManager p_graph_manager, Dictionary<int, Circuit.ICircuitNode> p_circuit_node_line_dict)
        {
            foreach (KeyValuePair<int, Circuit.ICircuitNode> t_circuit_node_line_kv in p_circuit_node_line_dict)
            {
                int t_edge_id = t_circuit_node_line_kv.Key;
                Circuit.ICircuitNode t_circuit_line_control = t_circuit_node_line_kv.Value;
                // Evaluated once per edge id before the scan, so every edge matching that id gets
                // the same value.
                bool t_final_result = t_circuit_line_control.CircuitOut;
                List<INode> t_node_list = p_graph_manager.DefaultSectionManager.NodeManager.NodeList;
                // Every node's edge list is searched, and the loop does not stop at a match, so
                // every edge object carrying this id, in any node's list, is set.
                for (int i = 0; i < t_node_list.Count; i++)
                {
                    List<IEdge> t_edge_list = t_node_list[i].EdgeList;
                    t_edge_list.ForEach(t_edge => 
                    {
                        if (t_edge.EdgeId == t_edge_id)
                        {
                            t_edge.IsGateOpen = t_final_result;
                        }
                    });
                }
            }
        }

        protected static void UpdateNodeControl(IGraphManager p_graph_manager, Dictionary<int, Circuit.ICircuitNode> p_circuit_node_dict)
        {
            foreach (KeyValuePair<int, Circuit.ICircuitNode> t_kv in p_circuit_node_dict)
            {
                int t_node_id = t_kv.Key;
                Circuit.ICircuitNode t_circuit_node = t_kv.Value;
                // An id with no matching node changes nothing. Every node with the id is set, so
                // such a node is visible only while its circuit evaluates true.
                bool t_final_result = t_circuit_node.CircuitOut;
                List<INode> t_node_list = p_graph_manager.DefaultSectionManager.NodeManager.NodeList;
                LogHelper.Log(t_node_id + " ==> " + t_final_result);
                for (int i = 0; i < t_node_list.Count; i++)
                {
                    INode t_node = t_node_list[i];
                    if (t_node.NodeId == t_node_id)
                    {
                        t_node.SelfVisibility = t_final_result;
                    }
                }
            }
        }

        protected static void UpdateAttachmentControl(IGraphManager p_graph_manager, Dictionary<int, Circuit.ICircuitNode> p_circuit_attachment_dict)
        {
            foreach (KeyValuePair<int, Circuit.ICircuitNode> t_kv in p_circuit_attachment_dict)
            {
                int t_attachment_id = t_kv.Key;
                Circuit.ICircuitNode t_circuit_attachment = t_kv.Value;
                bool t_final_result = t_circuit_attachment.CircuitOut;

                List<IAttachment> t_monster_list = p_graph_manager.DefaultSectionManager.AttachmentManager.AttachmentList;
                for (int i = 0; i < t_monster_list.Count; i++)
                {
                    IAttachment t_monster = t_monster_list[i];
                    if (t_monster.AttachmentId == t_attachment_id 
                        && t_monster.AttachmentType == Game.PVE.AttachmentType.Wonderland_VisibleMonster)
                    {

                    }
                }
            }
        }
    }
}
