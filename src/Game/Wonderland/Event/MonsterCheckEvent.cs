/*
 * Runs the arrival reactions for every visible monster at most once per turn, then continues to
 * TravellerCheckEvent. MonsterOnStop walks all attachments. For each visible monster it collects
 * the box monster, traps, treasure box and key on that monster's node into a shared static list.
 * It then calls OnAttachmentStopped on them in that order until one returns false.
 */
using System.Collections.Generic;
using Game.Graph;
using Game.PVE;

namespace Game.Wonderland.Event
{
    /// <summary>
    /// 怪物检查事件
    /// </summary>
    public class MonsterCheckEvent
    {
        public MonsterCheckEvent()
        {
        }

        public static void Execute(IWonderlandManager p_wonderland_manager)
        {
            p_wonderland_manager.TurnState = TurnState.MonsterCheckEvent;

            // Equal counts mean the reactions already ran this turn: with TurnCount 3 and the
            // marker already 3, they are skipped, but the traveller check below still runs.
            if (p_wonderland_manager.MonsterEventExecutedTurnCount == p_wonderland_manager.TurnCount)
            {
                //OnStop事件已经被某个事物处理过
            }
            else
            {
                // The marker is set before the reactions run, so a second call in the same turn
                // skips them.
                p_wonderland_manager.MonsterEventExecutedTurnCount = p_wonderland_manager.TurnCount;
                MonsterOnStop(p_wonderland_manager);
            }

            TravellerCheckEvent.Execute(p_wonderland_manager);
        }

        public static void MonsterOnStop(IWonderlandManager p_wonderland_manager)
        {
            List<IAttachment> t_monster_list = p_wonderland_manager.DefaultSectionManager.AttachmentManager.AttachmentList;

            t_monster_list.ForEach(t_monster => {

                // Returning inside the ForEach lambda only skips this attachment.
                if (t_monster.AttachmentType != AttachmentType.Wonderland_VisibleMonster)
                    return;

                if (m_on_stopped_execution_list == null)
                {
                    m_on_stopped_execution_list = new List<IAttachment>();
                }
                // Cleared for each monster so it sees only its own node's attachments.
                m_on_stopped_execution_list.Clear();

                INode t_node = t_monster.OwnerNode;
                TryAddAttachment(t_node, AttachmentType.Wonderland_BoxMonster);
                TryAddAttachment(t_node, AttachmentType.Wonderland_DropTrap);
                TryAddAttachment(t_node, AttachmentType.Wonderland_NeedleTrap);
                TryAddAttachment(t_node, AttachmentType.Wonderland_TreasureBox);
                TryAddAttachment(t_node, AttachmentType.Wonderland_Key);

                for (int i = 0; i < m_on_stopped_execution_list.Count; i++)
                {
                    IAttachment t_attachment = m_on_stopped_execution_list[i];

                    // A false return, such as a triggered trap killing the monster, ends the chain
                    // for this monster only; the next monster is still processed.
                    if (t_attachment.OnAttachmentStopped(t_monster, t_node))
                    {
                        continue;
                    }
                    else
                    {
                        break;
                    }
                }
            });
        }

        protected static void TryAddAttachment(INode p_node, AttachmentType p_attachment_type)
        {
            // At most one attachment per type is collected; a missing type is skipped.
            IAttachment t_attachment = p_node.GetAttachment(p_attachment_type);
            if (t_attachment != null)
            {
                m_on_stopped_execution_list.Add(t_attachment);
            }
        }

        protected static List<IAttachment> m_on_stopped_execution_list = null;
    }
}
