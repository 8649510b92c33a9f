/*
 * Gates the battle check on monster movement. It returns early while the player traveller is not
 * Idle or any visible monster is not Idle, and otherwise runs TravellerCheckBattleEvent. It is
 * called after each monster's move completes and once from TurnStartEvent, so the check runs once
 * every visible monster has settled.
 */
using System.Collections.Generic;
using Game.Graph;
using Game.PVE;

namespace Game.Wonderland.Event
{
    /// <summary>
    /// 检查怪物是否移动完成
    /// </summary>
    public class CheckFirstMoveFinishEvent
    {
        public CheckFirstMoveFinishEvent()
        {
        }

        public static void Execute(IWonderlandManager p_wonderland_manager)
        {
            //战斗过不再执行移动结束事件，比如战中时候的死亡和逃跑
            if (p_wonderland_manager.PlayerTraveller.TravellerState != TravellerState.Idle)
            {
                return;
            }

            // Other attachment types are ignored; a monster that did not move stays Idle and does
            // not hold up the check.
            List<IAttachment> t_monster_list = p_wonderland_manager.DefaultSectionManager.AttachmentManager.AttachmentList;
            for (int i = 0; i < t_monster_list.Count; ++i)
            {
                IAttachment t_attachment = t_monster_list[i];

                switch (t_attachment.AttachmentType)
                {
                    case AttachmentType.Wonderland_VisibleMonster:
                        // Returning here is the wait: MonsterMoveToEvent calls this event again as
                        // each move finishes.
                        if (t_attachment.AttachmentState != AttachmentState.Idle)
                        {
                            //还有怪没有移动完，等所有怪的移动做完再说
                            return;
                        }
                        break;
                    default:
                        break;
                }
            }

            //怪物移动完成后进入战斗检查
            TravellerCheckBattleEvent.Execute(p_wonderland_manager);
        }
    }
}
