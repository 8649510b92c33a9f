/*
 * Effect-target strategy that returns every living actor on the releaser's own side.
 */
using System.Collections.Generic;

using UnityEngine;

namespace Battle
{
	class BattleSkillEffectTargetSelfAll : IBattleSkillEffectTarget {

		public BattleSkillEffectTargetSelfAll ()
		{
		}

		public List<IBattleActor> GetEffectTargets (VOSkill voSkill, IBattleActor releaser, List<IBattleActor> targets)
		{
			return Singleton<BattleActorControl>.instance.GetSideAliveActors (releaser.VOBattleActor.side);
		}
	}
}
