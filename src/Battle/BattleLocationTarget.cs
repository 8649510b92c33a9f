/*
 * Move strategy that returns the first target's position plus the skill's move offset scaled by
 * the releaser.
 */
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

namespace Battle
{
	class BattleLocationTarget : IBattleSkillLocation
	{
		public BattleLocationTarget ()
        {
		}

		public Vector3 GetMoveDestination (VOSkill voSkill, IBattleActor releaser, List<IBattleActor> targets)
		{
			Vector3 offset = BattleHelper.ArrToVec3 (voSkill.cfgSkillEx.Move_f_location_offset);

			// With offset (0,0,-1) and releaser Scale 1.5, the result is the target position plus
			// (0,0,-1.5).
			return targets.First ().gameobject.transform.position + offset * releaser.VOBattleActor.cfgBattleActor.Scale;
		}
	}
}
