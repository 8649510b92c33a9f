/*
 * Box monster on a graph node that can pick a neighbouring node to flee to and that hands meetings
 * with visible monsters to VisibleMonsterAttachment. GetEscapeTarget compares each outgoing edge's
 * direction with the direction from the box monster to the wonderland traveller and picks a node
 * on the far side from the player. It then rejects that node if its edge has a gate locked for
 * this attachment's keeper, or if a box monster already sits there.
 */
using Game.PVE;
using G = Game.Graph;

namespace Game.Wonderland
{
    public class BoxMonsterAttachment : WonderlandAttachment, IVisibleMonsterAttachment
    {
        public BoxMonsterAttachment(
            G.IGraphManager p_graph_manager, int p_attachment_type)
            : base(p_graph_manager, p_attachment_type)
        {
            OnStoppedPriority = 10;
        }

        public const float ESCAPE_SPEED = 8f;

        public void ShowCanntEscape()
        {
            LogHelper.Log("BoxMonsterAttachment.ShowCanntEscape()");
            LogHelper.NotImplemented();
        }


        public override bool OnAttachmentStopped(
            G.IAttachment p_monster_attachment, G.INode p_node)
        {
            // 盒子怪物状态下遇到显性怪物，显性怪物执行状态转移
            if (p_monster_attachment.AttachmentType == PVE.AttachmentType.Wonderland_VisibleMonster)
            {
                // The visible monster drives the transition; this attachment passes itself and the
                // node where the two met.
                VisibleMonsterAttachment.ExecuteVisibleMonsterAndBoxMonster((VisibleMonsterAttachment)p_monster_attachment
                    ,this,p_node);
                return true;
            }

            // Any other attachment type stopping here is ignored, with the same true result.
            return true;
        }


        /// <summary>
        /// 获取逃离目标，逃离目标是指玩家未来将到达，但在逃跑瞬间盒子怪所在位置的下一个行走目标点。
        /// </summary>
        /// <returns></returns>
        public G.INode GetEscapeTarget()
        {
            var var_player = WonderlandManager.WonderlandTraveller;
            var var_player_dir = var_player.Position - OwnerNode.Position;

            G.INode t_escape_target_node = null;
            G.IEdge t_escape_target_edge = null;

            var var_node_edges = OwnerNode.EdgeList;
            var_node_edges.ForEach(t_edge =>
                {
                    var var_node = t_edge.TargetNode;
                    var var_node_dir = var_node.Position - OwnerNode.Position;

                    // Vector3.Angle returns 0 to 180, so this keeps directions within 10 degrees
                    // of straight away from the player. With the player at (0,0,0) and the box at
                    // (1,0,0), a neighbour at (2,0,0) gives 180 and matches, while one at (1,0,1)
                    // gives 90 and does not. When several edges match, the last one in EdgeList
                    // wins.
                    var var_dir_angle = UnityEngine.Vector3.Angle(var_node_dir, var_player_dir);
                    if (var_dir_angle <= 190 && var_dir_angle >= 170)
                    {
                        LogHelper.Log("Target found: " + var_node.GetDescription());
                        t_escape_target_node = var_node;
                        t_escape_target_edge = t_edge;
                    }
                }
             );

            // 结果判断
            if (t_escape_target_node == null) { return null; }

            // 锁住的目标不可跑
            if (t_escape_target_edge.HaveGate && t_escape_target_edge.IsGateLocked(AttachmentKeeper)) { return null; }

            var var_box_tenant = t_escape_target_node.GetAttachment(PVE.AttachmentType.Wonderland_BoxMonster);
            if (var_box_tenant != null) { return null; }

            return t_escape_target_node;
        }

        public override string GetDescription()
        {
            return "BoxMonsterAttachment ==> " + base.GetDescription();
        }
    }
}
