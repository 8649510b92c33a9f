/*
 * Effect-target strategy that returns the given target list itself, not a copy.
 */
using System.Collections.Generic;

using UnityEngine;

namespace Battle
{
	class BattleSkillEffectTargetSkill : IBattleSkillEffectTarget
	{

		public BattleSkillEffectTargetSkill ()
		{
		}

		public List<IBattleActor> GetEffectTargets (VOSkill voSkill, IBattleActor releaser, List<IBattleActor> targets)
		{
			return targets;
		}
	}
}
