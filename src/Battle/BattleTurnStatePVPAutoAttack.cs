/*
 * Auto-attack turn state for PVP. Besides logging on Enter, it can build a battle command from a
 * skill, a releaser, a click target and targets, then send it to the server.
 */
using NetProtocal;
using UnityEngine;

namespace Battle
{

    class BattleTurnStatePVPAutoAttack : AbsBattleTurnState
    {
        public BattleTurnStatePVPAutoAttack(BattleTurn battleTurn) : base(battleTurn) { }

        public override void Enter()
        {
            Debug.LogWarning("Enter PVP Turn State Auto Attack!");
        }

        /// <summary>
        /// The command carries only the config skill id and the battle ids of the releaser, the
        /// click target and the targets.
        /// </summary>
        private void SendBattleSkillCommandToServer(VOSkill voSkill, IBattleActor releaser, IBattleActor clickTarget, System.Collections.Generic.List<IBattleActor> targets)
        {
            //production c2s command object 
            VOBattleCommand voCommand = new VOBattleCommand()
            {
                skill_id = voSkill.cfgSkill.Id,
                releaser_id = releaser.VOBattleActor.battleId,
                click_target_battle_id = clickTarget.VOBattleActor.battleId,
                target_battle_ids = BattleHelper.GetTragetsIDs(targets)
            };
            //need to wait cause cant be repeat select for next time
            battleTurn.SwitchState(BattleTurnStateType.PVP_Select_Wait);
            Proxy<PVPProxy>.Instance.c2s_pvp_battle_command(voCommand);
        }
    }
}
