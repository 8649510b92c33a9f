/*
 * Keeps one shared cache that maps circuit-diagram description strings to parsed ICircuitNode
 * trees, and builds lookups from graph element ids to those trees. LoadCircuitDiagram parses a
 * description through AnalyzeCircuitDiagram and stores the result. AnalyzeCircuitDiagram returns a
 * cached tree when one exists and otherwise builds a new CircuitNode. The three Get...Dict methods
 * read each edge, node or attachment's config and look its description up in the cache, so every
 * description they meet should be loaded first. The "-1" marker means no circuit and is skipped
 * throughout, and ClearCircuitDiagram empties the cache.
 */
using System.Collections.Generic;
using UnityEngine;
using Game.Wonderland;
using Game.PVE;
using Game.Graph;
using Game.Wonderland.Event;

namespace Game.Wonderland.Circuit
{
    public class CircuitHelper
    {
        /// <summary>
        /// Returns at once for the no-circuit marker. Otherwise the parsed tree is stored under its
        /// own description, so loading the same description twice still leaves a single entry. A
        /// null result is only logged, and nothing is stored for it.
        /// </summary>
        public static void LoadCircuitDiagram(IGraphManager p_graph_manager, string p_circuit_diagram_desc)
        {
            if (p_circuit_diagram_desc == CircuitHelper.CIRCUIT_DEFAULT_NONE)
            {
                return;
            }

            ICircuitNode t_circuit_diagram = AnalyzeCircuitDiagram(p_graph_manager, p_circuit_diagram_desc);
            
            if (t_circuit_diagram != null)
            {
                // When AnalyzeCircuitDiagram returned the cached tree, this assignment writes back
                // the same object under the same key.
                CircuitDict[p_circuit_diagram_desc] = t_circuit_diagram;
            }
            else
            {
                LogHelper.LogError("CircuitDiagram analyze fail: " + p_circuit_diagram_desc + " ==> " + p_circuit_diagram_desc);
            }
        }

        public static void ClearCircuitDiagram()
        {
            CircuitDict.Clear();
        }

        /// <summary>
        /// Created lazily on first access, so any static method can use it without setup. All
        /// callers share it until ClearCircuitDiagram empties it.
        /// </summary>
        protected static Dictionary<string, ICircuitNode> CircuitDict
        {
            get
            {
                if (m_circuit_main_control_dict == null)
                {
                    m_circuit_main_control_dict = new Dictionary<string, ICircuitNode>();
                }

                return m_circuit_main_control_dict;
            }
        }

        public static ICircuitNode GetCircuitNode(string p_diagram)
        {
            // The dictionary indexer throws KeyNotFoundException when the description was never
            // loaded. There is no fallback value.
            return CircuitDict[p_diagram];
        }

        /// <summary>
        /// Visits every edge of every node in the default section and keys the result by edge id,
        /// which doubles as the node-line config id. Edges with no config or with the "-1" marker
        /// are skipped. A description missing from the cache logs a warning and a dump of the
        /// cache, then skips that edge instead of throwing. If two edges share an id, the later one
        /// overwrites the earlier.
        /// </summary>
        public static Dictionary<int, ICircuitNode> GetCircuitDiagramDict_NodeLine(IGraphManager p_graph_manager, SwitchAttachment p_switch_attachment)
        {
            Dictionary<int, ICircuitNode> t_dict = new Dictionary<int, ICircuitNode>();

            List<INode> t_node_list = p_graph_manager.DefaultSectionManager.NodeManager.NodeList;
            for (int i = 0; i < t_node_list.Count; i++)
            {
                List<IEdge> t_edge_list = t_node_list[i].EdgeList;
                // Inside this lambda, "return" only ends the current edge's iteration, so it acts
                // like "continue" in the outer loop.
                t_edge_list.ForEach((t_edge) =>
                {
                    // Check if it's gate
                    int t_nodeline_id = t_edge.EdgeId;
                    TDStruct.WonderlandNodeLineCfg t_nodeline_cfg = Singleton<WonderlandNodeLineConfig>.instance.GetNodeLineCfg(t_nodeline_id);
                    if (t_nodeline_cfg == null)
                    {
                        // Not Paint
                        return;
                    }

                    string t_circuit_diagram_desc = t_nodeline_cfg.CircuitDiagram;

                    if (t_circuit_diagram_desc == CircuitHelper.CIRCUIT_DEFAULT_NONE)
                    {
                        // Not Paint
                        return;
                    }

                    if (!CircuitDict.ContainsKey(t_circuit_diagram_desc))
                    {
                        LogHelper.LogWarnning("CircuitDict not contain: " + t_circuit_diagram_desc);
                        LogCircuitDict();
                        return;
                    }

                    // Get Circuit Node
                    ICircuitNode t_circuit_node = CircuitDict[t_circuit_diagram_desc];

                    t_dict[t_nodeline_id] = t_circuit_node;

                });
            }

            return t_dict;
        }

        /// <summary>
        /// Same idea keyed by node id and node config. Unlike the edge version, a description that
        /// is not in the cache throws at the indexer below instead of being skipped.
        /// </summary>
        public static Dictionary<int, ICircuitNode> GetCircuitDiagramDict_Node(IGraphManager p_graph_manager, SwitchAttachment p_switch_attachment)
        {
            Dictionary<int, ICircuitNode> t_dict = new Dictionary<int, ICircuitNode>();

            List<INode> t_node_list = p_graph_manager.DefaultSectionManager.NodeManager.NodeList;
            for (int i = 0; i < t_node_list.Count; i++)
            {
                int t_node_id = t_node_list[i].NodeId;

                TDStruct.WonderlandNodeCfg t_node_cfg = Singleton<WonderlandNodeConfig>.instance.GetNodeCfg(t_node_id);
                if (t_node_cfg == null)
                {
                    continue;
                }

                string t_circuit_diagram_desc = t_node_cfg.CircuitDiagram;
                if (t_circuit_diagram_desc == CircuitHelper.CIRCUIT_DEFAULT_NONE)
                {
                    continue;
                }

                // Get Circuit Node
                ICircuitNode t_circuit_node = CircuitDict[t_circuit_diagram_desc];
                t_dict[t_node_id] = t_circuit_node;
            }

            return t_dict;
        }

        /// <summary>
        /// Keyed by attachment id, which is also used as the instance config id. Switch attachments
        /// are left out even when their config names a diagram, so the result covers only the other
        /// circuit-driven attachments.
        /// </summary>
        public static Dictionary<int, ICircuitNode> GetCircuitDiagramDict_Attachment(IGraphManager p_graph_manager, SwitchAttachment p_switch_attachment)
        {
            Dictionary<int, ICircuitNode> t_dict = new Dictionary<int, ICircuitNode>();

            List<IAttachment> t_attachment_list = p_graph_manager.DefaultSectionManager.AttachmentManager.AttachmentList;
            for (int i = 0; i < t_attachment_list.Count; i++)
            {
                IAttachment t_attachment = t_attachment_list[i];

                int t_instance_id = t_attachment_list[i].AttachmentId;
                TDStruct.WonderlandInstanceCfg t_instance_cfg = Singleton<WonderlandInstanceConfig>.instance.GetInstanceCfg(t_instance_id);

                if (t_instance_cfg == null)
                {
                    continue;
                }

                if (t_attachment.AttachmentType == AttachmentType.Wonderland_Switch)
                {
                    continue;
                }

                string t_circuit_diagram_desc = t_instance_cfg.CircuitDiagram;

                if (t_circuit_diagram_desc == CircuitHelper.CIRCUIT_DEFAULT_NONE)
                {
                    continue;
                }

                // Get Circuit Node
                ICircuitNode t_circuit_node = CircuitDict[t_circuit_diagram_desc];
                t_dict[t_instance_id] = t_circuit_node;
            }

            return t_dict;
        }

        public static void LogCircuitDict()
        {
            LogHelper.Log("CircuitHelper.LogCircuitDict()");
            foreach (KeyValuePair<string, ICircuitNode> t_kv in CircuitDict)
            {
                LogHelper.Log(t_kv.Key + " ==> " + t_kv.Value.GetDescription());
            }
        }



        /// <summary>
        /// The tree built here is not added to the cache; only LoadCircuitDiagram stores results.
        /// Repeated calls for an unloaded description therefore build a new CircuitNode each time.
        /// </summary>
        public static ICircuitNode AnalyzeCircuitDiagram(IGraphManager p_graph_manager, string p_circuit_diagram_desc)
        {
            if (CircuitDict.ContainsKey(p_circuit_diagram_desc))
            {
                return CircuitDict[p_circuit_diagram_desc];
            }

            ICircuitNode t_root_node = new CircuitNode();
            t_root_node.Init(p_graph_manager, p_circuit_diagram_desc);

            return t_root_node;
        }

        /// <summary>
        /// Each sample is parsed and its description logged. Operands are numbers joined by *, |, /
        /// and parentheses. The last three samples are malformed, with unbalanced parentheses or a
        /// trailing operator.
        /// </summary>
        public static void DebugCircuit()
        {
            DebugCircuitDiagram("1");
            DebugCircuitDiagram("125 | 256");
            DebugCircuitDiagram("101/202");
            DebugCircuitDiagram("1024*98");
            DebugCircuitDiagram("255*1*201*105");
            DebugCircuitDiagram("255*1*201|105");
            DebugCircuitDiagram("(1*5)|204");
            DebugCircuitDiagram("205*(201|206)");
            DebugCircuitDiagram("201*103*90*(208*890|78)|86*123");
            DebugCircuitDiagram("201*(103*90*(208*890|78))|86*123");

            // 错误提示
            DebugCircuitDiagram("1*5)");
            DebugCircuitDiagram("(1");
            DebugCircuitDiagram("(1*5)|1*");
        }

        protected static void DebugCircuitDiagram(string p_circuit_diagram)
        {
            LogHelper.Log(" --------- CircuitDiagram: " + p_circuit_diagram);
            // A null graph manager is passed, so these samples are parsed without a graph. The
            // result is only logged, never cached.
            ICircuitNode t_root_node = AnalyzeCircuitDiagram(null, p_circuit_diagram);
            if (t_root_node != null)
            {
                LogHelper.Log("CircuitDiagram.Result: " + t_root_node.GetDescription());
            }
            else
            {
                LogHelper.LogError("CircuitDiagram failed: " + p_circuit_diagram);
            }
        }

        protected static Dictionary<string, ICircuitNode> m_circuit_main_control_dict = null;

        /// <summary>
        /// The config value meaning "no circuit". It is matched by plain string equality, so any
        /// other spelling counts as a real diagram.
        /// </summary>
        public const string CIRCUIT_DEFAULT_NONE = "-1";
    }

}
