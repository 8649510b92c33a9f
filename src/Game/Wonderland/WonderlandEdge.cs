/*
 * Connection between two Wonderland nodes whose only addition is building a WonderlandEdgeView as
 * its view.
 */
using Game.Graph;
using Game.PVE;

namespace Game.Wonderland
{
    /// <summary>
    /// PvE 之 Wonderland
    /// 节点连线
    /// </summary>
    public class WonderlandEdge : KeyDotConnection
    {
        public WonderlandEdge(IGraphManager p_graph_manager)
            : base(p_graph_manager)
        {
        }

        protected override EdgeView CreateEdgeView()
        {
            return new WonderlandEdgeView(this);
        }
    }
}
