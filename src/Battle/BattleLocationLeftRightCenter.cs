/*
 * Move strategy that picks the right-half center when the first target is on the Right side and
 * the left-half center otherwise.
 */
using System.Collections.Generic;

using UnityEngine;

namespace Battle
{
	class BattleLocationLeftRightCenter : IBattleSkillLocation
	{

		public BattleLocationLeftRightCenter ()
		{
		}

		public Vector3 GetMoveDestination (VOSkill voSkill, IBattleActor releaser, List<IBattleActor> targets)
		{
			// An empty list throws ArgumentOutOfRangeException here.
			return targets [0].VOBattleActor.side == BattleSideType.Right ? Singleton<BattleSceneControl>.instance.SceneCenterRight : Singleton<BattleSceneControl>.instance.SceneCenterLeft;
		}
	}
}
