/*
 * Gives BasicEffectAttack its DeathScythe modifier, which is positive while the target's HP share
 * exceeds a configured threshold and negative otherwise.
 */
namespace Battle
{
    class BasicEffectDeathScythe : BasicEffectAttack
    {
        protected override Fix64 DeathScythe(IBattleActor releaser, IBattleActor target)
        {
            Fix64 leaveHPPersent = target.VOBattleActor.hp / target.VOBattleActor.hpMax;
            Fix64 paramLimiteHPPersent = (Fix64)paramss[3] / BattleFormula.rate_denominator;
            // With paramss[3] and paramss[4] giving 0.5 and 0.2, a target at 60% HP yields +0.2. A
            // target at exactly 50% falls to the else branch and yields -0.2.
            if (leaveHPPersent > paramLimiteHPPersent)
            {
                return ((Fix64)paramss[4]) / BattleFormula.rate_denominator;
            }
            else
            {
                return -((Fix64)paramss[4]) / BattleFormula.rate_denominator;
            }
        }
    }
}
