/*
 * Loss state for PVP that moves on to the PVP over state.
 */
using NetProtocal;

namespace Battle
{
    class BattleStatePVPLose : BattleStateLose
    {
        public BattleStatePVPLose():base()
        {

        }

        protected override void GotoNextState()
        {
            BattleManager.instance.SwitchState(BattleStateTypes.PVP_Over);
        }

        /// <summary>
        /// The empty override means a match result received in this state does not trigger another
        /// state switch.
        /// </summary>
        public override void OnPVPResult(c_pvp_result result)
        {
           
        }
    }
}
