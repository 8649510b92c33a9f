/*
 * Read-write record of one automatic attack: releaser, target, skill, executed flag, priority and
 * buff config.
 */
using TDStruct;

namespace Battle
{
	internal interface ITurnAutoAttack
	{
		IBattleActor Releaser { get; set; }

		IBattleActor Target { get; set; }

		VOSkill VoSkill { get; set; }

		bool Excuted { get; set; }

		int Priority { get; set; }

		BattleSkillBuff CfgBattleBuff { get; set; }
	}
}
