/*
 * After a box monster lands on a node, this lets each other attachment on that node react to it,
 * then hands the turn back to player input. Execute fills the shared static list through
 * TryAddAttachment in a fixed order: visible monster, drop trap, needle trap, treasure box, key.
 * It calls OnAttachmentStopped on each in that order, and a false return skips the rest.
 */
using System.Collections.Generic;
using Game.Graph;
using Game.PVE;

namespace Game.Wonderland.Event
{
    /// <summary>
    /// 宝箱怪检查事件
    /// </summary>
    public class BoxMonsterCheckEvent
    {
        public BoxMonsterCheckEvent()
        {
        }

        public static void Execute(IWonderlandManager p_wonderland_manager, BoxMonsterAttachment p_box_monster)
        {
            LogHelper.Log("BoxMonsterCheckEvent.Execute()");
            // The state stays BoxMonsterCheckEvent while the reactions run and becomes
            // WaitingForInput only after the loop.
            p_wonderland_manager.TurnState = TurnState.BoxMonsterCheckEvent;

            WonderlandTraveller t_traveller = p_wonderland_manager.WonderlandTraveller;

            if (m_on_stopped_execution_list == null)
            {
                m_on_stopped_execution_list = new List<IAttachment>();
            }
            // The static list is reused across calls, so it is cleared here; otherwise attachments
            // from an earlier node would react again.
            m_on_stopped_execution_list.Clear();

            INode t_node = p_box_monster.OwnerNode;
            TryAddAttachment(t_node, AttachmentType.Wonderland_VisibleMonster);
            TryAddAttachment(t_node, AttachmentType.Wonderland_DropTrap);
            TryAddAttachment(t_node, AttachmentType.Wonderland_NeedleTrap);
            TryAddAttachment(t_node, AttachmentType.Wonderland_TreasureBox);
            TryAddAttachment(t_node, AttachmentType.Wonderland_Key);

            for (int i = 0; i < m_on_stopped_execution_list.Count; i++)
            {
                IAttachment t_attachment = m_on_stopped_execution_list[i];

                // True passes on to the next attachment. False ends the chain: a triggered trap
                // that kills the monster returns false, so the treasure box after it never sees
                // the monster.
                if (t_attachment.OnAttachmentStopped(p_box_monster, (INode)p_box_monster.OwnerNode))
                {
                    continue;
                }
                else
                {
                    break;
                }
            }

            p_wonderland_manager.TurnState = TurnState.WaitingForInput;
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
