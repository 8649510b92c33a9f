/*
 * Computes where a releaser moves to before using a skill on its targets.
 */
using UnityEngine;

namespace Battle
{
    internal interface IBattleSkillLocation
    {
        Vector3 GetMoveDestination(VOSkill voSkill, IBattleActor releaser, System.Collections.Generic.List<IBattleActor> targets);
    }
}
