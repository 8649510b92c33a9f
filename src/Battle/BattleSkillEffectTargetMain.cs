/*
 * Effect-target strategy that returns only the releaser's main target, whatever list is passed in.
 */
using System.Collections.Generic;

using UnityEngine;

namespace Battle
{
	class BattleSkillEffectTargetMain : IBattleSkillEffectTarget {

		public BattleSkillEffectTargetMain ()
		{
		}

		public List<IBattleActor> GetEffectTargets (VOSkill voSkill, IBattleActor releaser, List<IBattleActor> targets)
		{
			return new List<IBattleActor> { releaser.VOBattleActor.mainTarget };
		}
	}
}
