/*
 * Move strategy that always returns the scene center, ignoring the skill, the releaser and the
 * targets.
 */
using System.Collections.Generic;

using UnityEngine;

namespace Battle
{
	class BattleLocationCenter : IBattleSkillLocation
	{
		public BattleLocationCenter ()
		{
		}
		
		public Vector3 GetMoveDestination (VOSkill voSkill, IBattleActor releaser, List<IBattleActor> targets)
		{
            return Singleton<BattleSceneControl>.instance.SceneCenter;
		}
	}
}
