/*
 * Effect-target strategy that returns a new list holding only the releaser.
 */
using System.Collections.Generic;

using UnityEngine;

namespace Battle
{
	class BattleSkillEffectTargetSelf : IBattleSkillEffectTarget {

		public BattleSkillEffectTargetSelf ()
		{
		}

		public List<IBattleActor> GetEffectTargets (VOSkill voSkill, IBattleActor releaser, List<IBattleActor> targets)
		{
			return new List<IBattleActor> {
				releaser
			};
		}
	}
}
