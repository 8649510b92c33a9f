/*
 * Recomputes node states on each update for the default section. Every node becomes UnKnown when
 * it is not self-visible and Normal otherwise, and its countdown is refreshed. Every attachment,
 * cast to IChapterObject, then refreshes its countdown. The node the player traveller stands on is
 * set to Normal last, so it stays Normal even when the loop made it UnKnown.
 */
using UnityEngine;
using System.Collections.Generic;
using Game.Graph;
using Game.PVE;

namespace Game.Wonderland
{
    public class WonderlandNodeStateManager : NodeStateManager
    {
        public WonderlandNodeStateManager(IGraphManager p_graph_manager) : base(p_graph_manager) { }

        public override void UpdateCustomRule()
        {
            // 【锁定】与【解锁】
            List<INode> t_node_list = GraphManager.DefaultSectionManager.NodeManager.NodeList;
            t_node_list.ForEach(delegate(INode t_node)
            {
                WonderlandNode wonderland_node = (WonderlandNode)t_node;
                if (!wonderland_node.SelfVisibility)
                {
                    wonderland_node.NodeState = NodeState.UnKnown;
                }
                else
                {
                    wonderland_node.NodeState = NodeState.Normal;
                }

                // 倒计时刷新
                wonderland_node.UpdateCountDown();
            });

            List<IAttachment> t_attachment_list = GraphManager.DefaultSectionManager.AttachmentManager.AttachmentList;
            t_attachment_list.ForEach(delegate(IAttachment t_attachment)
            {
                Game.PVE.IChapterObject t_chapter_obj = (Game.PVE.IChapterObject)t_attachment;
                t_chapter_obj.OnUpdateCountDown();
            });

            GraphManager.PlayerTraveller.AttachedNode.NodeState = NodeState.Normal;
        }
    }
}
