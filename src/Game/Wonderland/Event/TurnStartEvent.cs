/*
 * Starts a turn by having every visible monster call TakeAction. It then runs
 * CheckFirstMoveFinishEvent, which holds the battle check until all monster moves are done.
 */
using System.Collections.Generic;
using Game.Graph;
using Game.PVE;
using Game.Wonderland;

namespace Game.Wonderland.Event
{
    /// <summary>
    /// 回合开始事件
    /// 功能：
    ///     挑选回合开局﹑并移动
    ///     【进 CheckFirstMoveFinishEvent】
    /// </summary>
    public class TurnStartEvent : IEvent
    {
        public TurnStartEvent()
        {
        }

        public static void Execute(IWonderlandManager p_wonderland_manager)
        {
            p_wonderland_manager.TurnState = TurnState.FirstGlobalMove;


            List<IAttachment> t_monster_list = p_wonderland_manager.DefaultSectionManager.AttachmentManager.AttachmentList;
            t_monster_list.ForEach(t_attachment =>
            {
                if ( t_attachment.AttachmentType == AttachmentType.Wonderland_VisibleMonster)
                {
                    VisibleMonsterAttachment t_visible_monster = t_attachment as VisibleMonsterAttachment;
                    //怪物移动
                    t_visible_monster.TakeAction();
                }
            });

            // Also called directly, so a turn in which no monster starts walking still reaches the
            // battle check without waiting for a move callback.
            CheckFirstMoveFinishEvent.Execute(p_wonderland_manager);
        }
    }
}
