/*
 * Effect-target strategy that returns every living actor on the side of the first target.
 */
using System.Collections.Generic;

using UnityEngine;
using System.Linq;

namespace Battle
{
	class BattleSkillEffectTargetSkillAll : IBattleSkillEffectTarget
	{
		public BattleSkillEffectTargetSkillAll ()
		{
		}

		public List<IBattleActor> GetEffectTargets (VOSkill voSkill, IBattleActor releaser, List<IBattleActor> targets)
		{
			// An empty target list makes First throw InvalidOperationException.
			IBattleActor first = targets.First ();

			return Singleton<BattleActorControl>.instance.GetSideAliveActors (first.VOBattleActor.side);
		}
	}
}
