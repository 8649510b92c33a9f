/*
 * Keeps the node list for one section and builds the graph in order: nodes are added by id, edges
 * are then added between ids that already exist, and finally views are created under the section's
 * node layer. AddNode and GetNode search only this manager's own list. The edge methods look up
 * both endpoints through SectionManager.GraphManager.GetNode, so an edge can be made only once
 * both nodes can be found there. Unload cascades to every node and empties the list, and
 * DeleteNode drops a single node and calls its OnRemoved. A node counts as reachable if any listed
 * node reports a usable connection to it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Graph
{
    public class NodeManager : INodeManager, IDisposable
    {
        #region Protected Members

        /// <summary>
        /// Kept in insertion order. Ids stay unique because AddNode returns the existing node
        /// instead of appending a second one with the same id.
        /// </summary>
        protected List<INode> m_node_list;
        protected ISectionManager m_section_manager;

        #endregion

        #region Constructor

        /// <summary>
        /// Starts with an empty list. The section manager is the route to the graph manager, which
        /// is used for creating and looking up nodes, and to the node layer used by CreateView.
        /// </summary>
        public NodeManager(ISectionManager p_chapter_manager)
        {
            m_section_manager = p_chapter_manager;
            m_node_list = new List<INode>();
        }

        public virtual void Dispose()
        {
            LogHelper.NotImplemented();
        }

        #endregion

        #region Inherited From INodeManager

        public void OnDrawGizmos()
        {
            m_node_list.ForEach(delegate(INode t_node) { t_node.OnDrawGizmos(); });
        }

        protected ISectionManager SectionManager
        {
            get { return m_section_manager; }
        }

        /// <summary>
        /// Get the specified KeyDots.
        /// </summary>
        public List<INode> NodeList
        {
            get { return m_node_list; }
        }

        public void Unload()
        {
            if (SectionManager != null)
            {
            }

            // Each node's Unload runs before the list is cleared, so afterwards GetNode returns
            // null for every id.
            if (m_node_list != null)
            {
                m_node_list.ForEach(delegate(INode t_node){ t_node.Unload();});
                m_node_list.Clear();
            }
        }

        /// <summary>
        /// Add model to the package.
        ///     call : Chapter Manager and Section Manager only.
        /// </summary>
        /// <param name="p_node_id"></param>
        /// <returns></returns>
        public INode AddNode(int p_node_id, float p_coord_x, float p_coord_y)
        {
            // A duplicate id returns the existing node unchanged and ignores the new coordinates.
            // For example, AddNode(5, 1, 2) followed by AddNode(5, 9, 9) keeps the node at (1, 2).
            INode t_key_dot = GetNode(p_node_id);

            if (t_key_dot != null)
            {
                return t_key_dot;
            }

            // The graph manager decides the concrete INode type, and the new node is bound to this
            // manager's section manager.
            t_key_dot = SectionManager.GraphManager.CreateNode(SectionManager);
            t_key_dot.Init(p_node_id, p_coord_x, p_coord_y);

            m_node_list.Add(t_key_dot);

            return t_key_dot;
        }

        /// <summary>
        /// Get a dot, if exist; Return NULL, if not exist;
        /// </summary>
        /// <param name="p_node_id"></param>
        /// <returns></returns>
        public INode GetNode(int p_node_id)
        {
            // Linear scan that returns the first node with a matching id, or null when none
            // matches.
            for (int i = 0; i < m_node_list.Count; ++i)
            {
                INode t_key_dot = m_node_list[i];
                if (t_key_dot.NodeId == p_node_id)
                {
                    return t_key_dot;
                }
            }
            return null;
        }

        public void DeleteNode(int p_node_id)
        {
            LogHelper.NotImplemented();

            // Returns right after the first match, so removing the node inside the loop is fine.
            // The node leaves the list before OnRemoved runs, and an unknown id does nothing
            // beyond the log call.
            for (int i = 0; i < m_node_list.Count; ++i)
            {
                INode t_key_dot = m_node_list[i];
                if (t_key_dot.NodeId == p_node_id)
                {
                    LogHelper.Log("KeyDot deleted: " + t_key_dot.GetDescription());
                    m_node_list.Remove(t_key_dot);
                    t_key_dot.OnRemoved();
                    return;
                }
            }
        }

        /// <summary>
        /// Returns true as soon as any listed node's IsConnectedWithTarget accepts the id with a
        /// null keeper. In the base Node, that means it has an edge to the target that is neither
        /// gate-locked nor trigger-locked. A node with no such incoming edge returns false,
        /// including when the list is empty.
        /// </summary>
        public bool IsNodeReachableByNeighbour(int p_node_id)
        {
            for (int t_idx = 0; t_idx < m_node_list.Count; ++t_idx)
            {
                INode t_key_dot = m_node_list[t_idx];

                if (t_key_dot.IsConnectedWithTarget(p_node_id, null))
                {
                    return true;
                }
            }
            return false;
        }

        public IEdge[] AddDuplexEdge(int p_edge_id, int p_src_node_id, int p_dst_node_id)
        {
            // Both directions share one edge id, but only the forward edge asks for a line view,
            // so one line is drawn per pair. Either array entry is null if an endpoint is missing.
            IEdge t_edge0 = AddSimplexEdge(p_edge_id, p_src_node_id, p_dst_node_id, true);
            IEdge t_edge1 = AddSimplexEdge(p_edge_id, p_dst_node_id, p_src_node_id, false);
            IEdge[] t_edges = new IEdge[2] { t_edge0, t_edge1 };

            return t_edges;
        }

        /// <summary>
        /// Add Single Connection. Package Level.
        /// 	NODE_INDEX_01 -----> NODE_INDEX_02
        /// Point from one node to another node.
        /// If connection is exist, return the exist connection.
        /// If not, return the new one.
        /// Call : Chapter Manager
        /// </summary>
        /// <param name="p_edge_id"></param>
        /// <param name="p_src_node_id"></param>
        /// <param name="p_dst_node_id"></param>
        public IEdge AddSimplexEdge(int p_edge_id, int p_src_node_id, int p_dst_node_id, bool p_create_line_view)
        {
            INode t_src_key_dot = SectionManager.GraphManager.GetNode(p_src_node_id);
            INode t_dst_key_dot = SectionManager.GraphManager.GetNode(p_dst_node_id);

            // Both lookups run before either check, and a missing endpoint logs an error and
            // yields null instead of a partial edge.
            if (t_src_key_dot == null)
            {
                LogHelper.LogError("src dot not exist:" + p_src_node_id);
                return null;
            }

            if (t_dst_key_dot == null)
            {
                LogHelper.LogError("dst dot not exist: " + p_dst_node_id);
                return null;
            }

            // The node itself returns an existing edge to the same destination instead of adding a
            // duplicate.
            return t_src_key_dot.AddSimplexEdge(p_edge_id, t_dst_key_dot, p_create_line_view);
        }

        /// <summary>
        /// Delete a single connection. Package Level.
        /// 		KEY_DOT_01 -----> KEY_DOT_02
        /// Delete the connection that cascade DOT_02 from DOT_01.
        /// If connection not exist, return.
        /// Call : Chapter Manager
        /// </summary>
        /// <param name="p_src_node_id"></param>
        /// <param name="p_dst_node_id"></param>
        public void DeleteSimplexEdge(int p_src_node_id, int p_dst_node_id)
        {
            INode t_src_key_dot = SectionManager.GraphManager.GetNode(p_src_node_id);
            INode t_dst_key_dot = SectionManager.GraphManager.GetNode(p_dst_node_id);

            if (t_src_key_dot == null)
            {
                LogHelper.LogError("src dot not exist:" + p_src_node_id);
                return;
            }

            if (t_dst_key_dot == null)
            {
                LogHelper.LogError("dst dot not exist: " + p_dst_node_id);
                return;
            }

            // Delete Call
            t_src_key_dot.DeleteSimplexEdge(t_dst_key_dot);
        }

        /// <summary>
        /// Call this after the edges are added: each node's CreateView also builds views for the
        /// edges it holds at that moment, under the edge layer.
        /// </summary>
        public void CreateView()
        {
            // try to find the parent go.
            GameObject t_parent_go = SectionManager.GetLayerGo(LayerEnum.Node);

            // create models.
            m_node_list.ForEach(delegate(INode t_key_dot){ t_key_dot.CreateView(t_parent_go);});
        }

        /// <summary>
        /// Each node tears down its edge views before its own view. A node that has no view logs an
        /// error, so a second call logs once per node.
        /// </summary>
        public void DestroyView()
        {
            m_node_list.ForEach(delegate(INode t_key_dot) { t_key_dot.DestroyView(); });
        }
        #endregion

    }
}
