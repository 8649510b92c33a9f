/*
 * Turn-transition state: Enter refreshes the action-order UI, and Exit advances each of the hurt,
 * actor, light and UI controllers by calling NextRightRound on it.
 */
using UnityEngine;

namespace Battle
{
    class BattleStatePVPNext : AbsBattleState
    {
        public BattleStatePVPNext()
        {

        }
        public override void Enter()
        {
            Singleton<BattleOrderControl>.instance.UpdateUIOrder();
        }

        public override void Exit()
        {
            // The round advances when this state is left, not when it is entered.
            NextRound();
        }

        void NextRound()
        {
            Singleton<BattleHurtsControl>.instance.NextRightRound();
            Singleton<BattleActorControl>.instance.NextRightRound();
            Singleton<BattleLightControl>.instance.NextRightRound();
            Singleton<BattleUIControl>.instance.NextRightRound();
        }
    }
}
