/*
 * Base class for Wonderland attachments. It adds a WonderlandManager property that casts the graph
 * manager with as, giving null for any other manager type.
 */
using Game.Graph;
using Game.PVE;

namespace Game.Wonderland
{
    /// <summary>
    /// PvE 之 Wonderland Attachment
    /// </summary>
    public class WonderlandAttachment : ChapterObject
    {
        public WonderlandAttachment(IGraphManager p_graph_manager, int p_attachment_type)
            : base(p_graph_manager, p_attachment_type)
        {
        }

        /// <summary>
        /// 获取 WonderlandManager 
        /// </summary>
        public WonderlandManager WonderlandManager { get { return this.GraphManager as WonderlandManager; } }
    }
}
