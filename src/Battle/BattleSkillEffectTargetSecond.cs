/*
 * Effect-target strategy that returns the skill targets without the releaser's main target.
 */
using System.Collections.Generic;

using UnityEngine;
using System.Linq;

namespace Battle
{
	class BattleSkillEffectTargetSecond : IBattleSkillEffectTarget
	{

		public BattleSkillEffectTargetSecond ()
		{
		}


		public List<IBattleActor> GetEffectTargets (VOSkill voSkill, IBattleActor releaser, List<IBattleActor> targets)
		{
			// Except has set semantics, so duplicate actors in targets also collapse to one.
			return targets.Except (new List<IBattleActor>{ releaser.VOBattleActor.mainTarget }).ToList ();
		}
	}
}
