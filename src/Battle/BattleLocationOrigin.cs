/*
 * Move strategy that returns the first target's current world position with no offset.
 */
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

namespace Battle
{
	class BattleLocationOrigin : IBattleSkillLocation
	{
		public BattleLocationOrigin ()
		{
		}

		public Vector3 GetMoveDestination (VOSkill voSkill, IBattleActor releaser, List<IBattleActor> targets)
		{
			// Throws InvalidOperationException on an empty list.
			return targets.First ().gameobject.transform.position;
		}
	}
}
