/*
 * A chapter object whose pass-by trigger does nothing and whose stop trigger returns false
 * whatever the traveller or node.
 */
using Game.Graph;

namespace Game.PVE
{
    /// <summary>
    /// 触发器对象
    /// </summary>
    public class ScriptAttachment : ChapterObject
    {
        public ScriptAttachment(IGraphManager p_graph_manager, int p_attachment_type)
            : base(p_graph_manager, p_attachment_type)
        {
        }

        protected override void ExecuteTravellerPassedByTrigger(INode p_key_dot)
        {
            // ScriptAttachment 触发器不需要。
        }

        protected override bool ExecuteTravellerStoppedTrigger(ITraveller p_traveller, INode p_key_dot)
        {
            return false;
            // ScriptAttachment 触发器不需要。
        }
    }
}
