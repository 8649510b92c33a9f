/*
 * Runs the reactions of the attachments on the node where the traveller stopped. It collects every
 * attachment in the default section whose owner node is the traveller's node. It sorts them by
 * ascending OnStoppedPriority and calls OnTravellerStopped on each in turn. The first attachment
 * that returns false ends the chain. If every attachment returns true, control continues to
 * MineMonsterEvent. The turn state TravellerCheckEvent set here is the state that
 * WonderlandNode.ResetVisibilityCountDown treats as the traveller's own turn.
 */
using System;
using System.Collections.Generic;
using Game.Graph;
using Game.PVE;
using Game.Wonderland.Event;
using Game.Wonderland;

namespace Game.Wonderland.Event
{
    public class TravellerCheckEvent : IEvent
    {
        public TravellerCheckEvent()
        {

        }

        /// <summary>
        /// One list is shared by all calls. It is created lazily and cleared at the start of each
        /// Execute, so it only holds the attachments of the current stop.
        /// </summary>
        protected static List<IAttachment> m_on_stopped_execution_list = null;
        public static void Execute(IWonderlandManager p_wonderland_manager)
        {
            p_wonderland_manager.TurnState = TurnState.TravellerCheckEvent;

            WonderlandTraveller t_traveller = p_wonderland_manager.WonderlandTraveller;

            if (m_on_stopped_execution_list == null)
            {
                m_on_stopped_execution_list = new List<IAttachment>();
            }
            m_on_stopped_execution_list.Clear();
            p_wonderland_manager.DefaultSectionManager.AttachmentManager.AttachmentList.ForEach(
                (t_attachment) =>
                {
                    // Attachments are matched by reference equality between their owner node and
                    // the traveller's attached node.
                    bool t_is_attachment_atteched_to_clicked_node = t_attachment.OwnerNode == t_traveller.AttachedNode;
                    if (t_is_attachment_atteched_to_clicked_node)
                    {
                        m_on_stopped_execution_list.Add(t_attachment);
                    }
                });

            // Lower priority runs first; for example, priorities 3 and 1 run in the order 1, 3.
            // List.Sort is not stable, so attachments with equal priority have no fixed order.
            m_on_stopped_execution_list.Sort(AttachmentComparison);

            for (int t_attachment_index = 0;
                t_attachment_index < m_on_stopped_execution_list.Count;
                t_attachment_index++)
            {
                IAttachment t_attachment = m_on_stopped_execution_list[t_attachment_index];
                // A true result lets the next attachment run. A false result means this attachment
                // has taken over the turn, so Execute returns without reaching MineMonsterEvent.
                bool t_is_falling_down = t_attachment.OnTravellerStopped(t_traveller, t_traveller.AttachedNode);

                if (t_is_falling_down)
                {
                    // 可以继续执行
                    continue;
                }
                else
                {
                    // 不能继续执行
                    return;
                }
            }

            // go battle find: 怪物先服下毒药后遇到旅行家, 如怪物死亡, 则应该由
            // 旅行家来触发战斗.
            MineMonsterEvent.Execute(p_wonderland_manager);
        }

        /// <summary>
        /// Returns the priority difference: a negative value puts the first attachment earlier. For
        /// example, 5 and 2 give 3, so the second sorts first. If either argument is null, the
        /// result is -1.
        /// </summary>
        public static int AttachmentComparison(IAttachment p_1st_attachment, IAttachment p_2nd_attachment)
        {
            if (p_1st_attachment == null)
            {
                LogHelper.LogError("1st is null.");
                return -1;
            }

            if (p_2nd_attachment == null)
            {
                LogHelper.LogError("2nd is null.");
                return -1;
            }

            return p_1st_attachment.OnStoppedPriority - p_2nd_attachment.OnStoppedPriority;
        }


    }// TravellerCheckEvent class
}// Game.Wonderland.Event namespace
