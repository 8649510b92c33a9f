/*
 * Decides whether the traveller's current node starts a battle. It sets the turn state to
 * TravellerCheckBattle and scans the node's attachments in list order. The first visible-monster
 * attachment that has a monster config is recorded in BattleInfo, and its battle is triggered
 * through TriggerMsgProxy. If no attachment leads to a battle, including monsters skipped for a
 * missing config, control passes to MonsterCheckEvent.
 */
using System.Collections.Generic;
using Game.Graph;
using Game.PVE;

namespace Game.Wonderland.Event
{
    public class TravellerCheckBattleEvent
    {
        public TravellerCheckBattleEvent()
        {
        }

        public static void Execute(IWonderlandManager p_wonderland_manager)
        {
            // The turn state is set before the scan, so any code reached from here sees
            // TravellerCheckBattle.
            p_wonderland_manager.TurnState = TurnState.TravellerCheckBattle;

            WonderlandTraveller t_traveller = p_wonderland_manager.WonderlandTraveller;
            INode t_traveller_node = t_traveller.AttachedNode;

            List<IAttachment> t_attachment_list = t_traveller_node.GetAttachments();
            for (int t_attachment_index = 0; t_attachment_index < t_attachment_list.Count; t_attachment_index++)
            {
                IAttachment t_attachment = t_attachment_list[t_attachment_index];

                bool t_is_visible_monster
                     = t_attachment.AttachmentType == AttachmentType.Wonderland_VisibleMonster;

                if (t_is_visible_monster)
                {
                    VisibleMonsterAttachment t_monster = (VisibleMonsterAttachment)t_attachment;
                    if (t_monster == null)
                    {
                        LogHelper.LogError("Monster is null.");
                        continue;
                    }

                    // BattleInfo is written before the config check, and it also saves the current
                    // turn count, so a monster skipped for a missing config has still been
                    // recorded.
                    p_wonderland_manager.BattleInfo.SetVisibleMonsterBattle((IVisibleMonsterAttachment)t_attachment);

                    if (t_monster.MonsterConfig == null)
                    {
                        LogHelper.LogError("MonsterConfig is null: "+ t_attachment.AttachmentId);
                        continue;
                    }

                    // trigger battle
                    Proxy<TriggerMsgProxy>.Instance
                        .TriggerWonderlandBattle(t_monster.MonsterConfig.BattleId);
                    // Returning ends the scan, so a call triggers at most one battle and never
                    // reaches MonsterCheckEvent.
                    return;
                }
            }
            
            // no monster found, go event.
            MonsterCheckEvent.Execute(p_wonderland_manager);
        }
    }// TravellerCheckBattleEvent class
}// Game.Wonderland.Event
