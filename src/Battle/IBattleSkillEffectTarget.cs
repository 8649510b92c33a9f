/*
 * Turns a skill, its releaser and the chosen targets into the actors it affects.
 */
using System.Collections.Generic;

namespace Battle
{
    internal interface IBattleSkillEffectTarget
    {
        List<IBattleActor> GetEffectTargets(VOSkill voSkill, IBattleActor releaser, List<IBattleActor> targets);
    }

}
