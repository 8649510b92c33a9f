/*
 * Move strategy that returns the center of all targets, as computed by
 * BattleHelper.GetTargetsCenter.
 */
using System.Collections.Generic;

using UnityEngine;

namespace Battle
{
	class BattleLocationSome : IBattleSkillLocation
	{
		public BattleLocationSome ()
		{
		}

		public Vector3 GetMoveDestination (VOSkill voSkill, IBattleActor releaser, List<IBattleActor> targets)
		{
			return BattleHelper.GetTargetsCenter (targets);
		}
	}
}
