/*
 * An attachment manager for chapter objects that only passes both managers to AttachmentManager.
 */
using Game.Graph;
using UnityEngine;

namespace Game.PVE
{
    /// <summary>
    /// 章节物 管理器
    /// </summary>
    public class ChapterObjectManager : AttachmentManager, IChapterObjectManager
    {
        public ChapterObjectManager(IGraphManager p_graph_manager, ISectionManager p_section_manager)
            : base(p_graph_manager, p_section_manager)
        {
        }
    }
}
