/*
 * Declares a single-method interface for requesting a graph node-state refresh.
 */
namespace Game.Graph
{
    public interface IGraphEventHandler
    {
        void UpdateNodeState();
    }
}
