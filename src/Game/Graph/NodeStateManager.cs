/*
 * Refreshes appearance across the graph in three fixed steps: a custom rule hook for subclasses,
 * then the node the player traveller is attached to, then every edge in the default section. Its
 * only state is the graph manager reference, which Dispose clears.
 */
using System;
using System.Collections.Generic;

namespace Game.Graph
{
    public class NodeStateManager : INodeStateManager, IDisposable
    {
        #region Protected Members
        /// <summary>
        /// The Reference of the KeyDotPackage
        /// </summary>
        protected IGraphManager m_graph_manager;

        #endregion

        #region Constructor

        public NodeStateManager(IGraphManager p_graph_manager)
        {
            m_graph_manager = p_graph_manager;
        }

        public void Dispose()
        {
            m_graph_manager = null;
        }

        #endregion

        #region Inherited From INodeStateManager
        public IGraphManager GraphManager
        {
            get { return m_graph_manager; }
            set { m_graph_manager = value; }
        }

        /// <summary>
        /// Edges are refreshed last so they reflect the visibility and near-by flags set by the two
        /// steps before.
        /// </summary>
        public void UpdateNodeState()
        {
            UpdateCustomRule();         // flexible
            UpdateFocusedNode();        // flexible
            UpdateEdgeRule();           // solid
        }

        /// <summary>
        /// Override point for game-specific state rules; the base version only logs.
        /// </summary>
        public virtual void UpdateCustomRule()
        {
            LogHelper.NotImplemented();
        }
        
        /// <summary>
        /// Node the player is at:
        ///     make it visible and mark its edge targets as near by the player.
        /// </summary>
        public void UpdateFocusedNode()
        {
            // Without a traveller nothing changes. Setting SelfVisibility already triggers an
            // appearance update of that node and its edges.
            if (GraphManager.PlayerTraveller != null)
            {
                GraphManager.PlayerTraveller.AttachedNode.SelfVisibility = true;
                GraphManager.PlayerTraveller.AttachedNode.SetEdgeTargetNearByPlayerTraveller(true);
            }
            else
            {
            }
        }

        protected void UpdateEdgeRule()
        {
            // Update Edge
            List<INode> t_key_dots = GraphManager.DefaultSectionManager.GetNodeList();
            // Only nodes from the default section manager are walked, so edges in other sections
            // are not refreshed here.
            t_key_dots.ForEach(delegate(INode t_key_dot)
            {
                List<IEdge> t_lines = t_key_dot.EdgeList;
                t_lines.ForEach(delegate(IEdge t_line)
                {
                    t_line.UpdateEdgeAppearance();
                });
            });
        }
        #endregion

    }
}
