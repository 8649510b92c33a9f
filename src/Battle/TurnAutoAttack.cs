/*
 * Plain data for an attack queued for the next turn: releaser, target, skill, priority and buff
 * config. It also holds the Excuted flag, which the PvP start state sets once the attack is
 * consumed.
 */
namespace Battle
{
	class TurnAutoAttack : ITurnAutoAttack
	{
		public IBattleActor Releaser{ get; set; }

		public IBattleActor Target{ get; set; }

		public VOSkill VoSkill { get; set; }

		public bool Excuted { get; set; }

		public int Priority { get; set; }

        public TDStruct.BattleSkillBuff CfgBattleBuff { get; set; }
    }
}
