/*
 * A graph traveller for the PVE chapter map that takes chapter and inner dot ids. It combines them
 * into one node id with PVEManager.ComposeId and passes that to the base Traveller's Init, MoveTo
 * and FlashTo. DotChapterId and DotInnerId split the current NodeId back into its parts. When the
 * traveller stops in PVE, the node id is saved through PVEProxy before the base handler runs.
 */
using DG.Tweening;
using Game;
using Game.Graph;
using UnityEngine;

/// <summary>
/// 章节角色
/// </summary>

namespace Game.PVE
{
    /// <summary>
    /// 章节角色
    /// </summary>
    public class ChapterCharacter : Traveller, IChapterCharacter
    {
        public ChapterCharacter(IGraphManager p_graph_manager)
            : base(p_graph_manager)
        {
        }

        public void Init(GameObject p_parent_go, int p_dot_chapter_id, int p_dot_inner_id)
        {
            Init(p_parent_go, PVEManager.ComposeId(p_dot_chapter_id, p_dot_inner_id));
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        public PVEManager PVEManager
        {
            get { return m_graph_manager as PVEManager; }
        }

        public int DotChapterId
        {
            get { return PVEManager.DecomposeChapterId(NodeId); }
        }

        public int DotInnerId
        {
            get { return PVEManager.DecomposeInnerId(NodeId); }
        }

        public void MoveTo(int p_dst_dot_chapter_id, int p_dst_dot_inner_id)
        {
            LogHelper.Log("ChapterCharacter.MoveTo( " + p_dst_dot_chapter_id + "." + p_dst_dot_inner_id + " )");
            // Passes true as the second argument; FlashTo uses the base overload that takes only
            // the node id.
            base.MoveTo(PVEManager.ComposeId(p_dst_dot_chapter_id, p_dst_dot_inner_id), true);
        }

        public void FlashTo(int p_dst_dot_chapter_id, int p_dst_dot_inner_id)
        {
            FlashTo(PVEManager.ComposeId(p_dst_dot_chapter_id, p_dst_dot_inner_id));
        }

        public override void Stop()
        {
            LogHelper.Log("ChapterCharacter.Stop()");
            base.Stop();
        }

        public override bool OnTravellerStopped(INode p_node)
        {
            // Outside PVE nothing is saved, but the base stop handling still runs.
            if (GraphManager.IsPVE())
                PVEProxy.SavePlayerNodeId(p_node.NodeId);
            return base.OnTravellerStopped(p_node);
        }
    }
}
