/*
 * An edge between key dots whose trigger counts as locked when the target is not a key dot object,
 * the source is null, or either end's chapter is locked; otherwise the base Edge decides.
 */
using Game.Graph;

namespace Game.PVE
{
    /// <summary>
    /// 关键点连线
    /// </summary>
    public class KeyDotConnection : Edge, IKeyDotConnection
    {
        public KeyDotConnection(IGraphManager p_graph_manager)
            : base(p_graph_manager)
        {
        }

        public override void Dispose()
        {
            base.Dispose();
            LogHelper.NotImplemented();
        }

        public override bool IsTriggerLocked()
        {
            var target_key_dot = TargetNode as IKeyDotObject;
            if (target_key_dot == null)
            {
                LogHelper.LogError("Target key.dot not exist.");
                // A missing end counts as locked, so no trigger runs across that connection.
                return true;
            }
            if (SourceNode == null)
            {
                LogHelper.LogError("Source key.dot not exist.");
                return true;
            }
            if ((SourceNode as IKeyDotObject).IsChapterLocked())
                return true;
            if ((TargetNode as IKeyDotObject).IsChapterLocked())
                return true;

            return base.IsTriggerLocked();
        }
    }
}
