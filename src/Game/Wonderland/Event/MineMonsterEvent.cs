/*
 * Resolves the mine step of a turn. If MineManager reports an event, the battle info is marked as
 * a mine monster battle and a battle starts with MineManager's BattleId; otherwise the turn ends.
 */
using System;

namespace Game.Wonderland.Event
{
    class MineMonsterEvent
    {
        public MineMonsterEvent()
        {
        }

        public static void Execute(IWonderlandManager p_wonderland_manager)
        {
            p_wonderland_manager.TurnState = TurnState.MineMonsterEvent;

            Boolean t_has_event = p_wonderland_manager.MineManager.OnMineEvent();
            if ( t_has_event )
            {
                LogHelper.Log("MineMonster triggered, now enter battle.");
                p_wonderland_manager.BattleInfo.SetMineMonsterBattle();
                Proxy<TriggerMsgProxy>.Instance.TriggerWonderlandBattle(p_wonderland_manager.MineManager.BattleId);
            }
            else
            {
                // In the battle case the turn is not finished here.
                TurnFinishEvent.Execute(WonderlandManager.Instance);
            }
        }
    }
}
