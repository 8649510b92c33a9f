/*
 * Move strategy that places the releaser in front of the first target, applying the skill and
 * target offsets.
 */
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

namespace Battle
{
	class BattleLocationFront : IBattleSkillLocation
	{

		public BattleLocationFront ()
		{
		}

		public Vector3 GetMoveDestination (VOSkill voSkill, IBattleActor releaser, List<IBattleActor> targets)
		{
			// An empty list makes First throw InvalidOperationException.
			IBattleActor target = targets.First ();
			float scale = releaser.VOBattleActor.cfgBattleActor.Scale;
			Vector3 moveOffset = BattleHelper.ArrToVec3 (voSkill.cfgSkillEx.Move_f_location_offset) * scale;

			// The offset comes from the target's Front_offset but is scaled by the releaser's
			// Scale; with skill offset (1,0,0), front offset (0.5,0,0) and scale 2 the combined
			// offset is (3,0,0).
			Vector3 selfOffset = BattleHelper.ArrToVec3 (target.VOBattleActor.cfgBattleActor.Front_offset) * scale;

			return BattleHelper.GetFrontPos (targets.First ().gameobject.transform, moveOffset + selfOffset);
		}
	}
}
