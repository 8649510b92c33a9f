
/*
 * While the buff is in effect, caps a single hit on its target at paramss[0]/rate_denominator of
 * the target's max hp.
 */
namespace Battle
{
    class BasicEffectHurtLimit : AbsBasicEffect
    {
        public BasicEffectHurtLimit()
        {
        }

        public override Fix64 OnAttackHP(Fix64 willLostHP, IBattleActor releaser)
        {
            if (!this.buff.IsAffect())
            {
                return willLostHP;
            }

            // Example: a rate of 0.1 and hpMax of 1000 cut 250 down to 100, while 80 passes
            // unchanged.
            Fix64 rate = Fix64.FromInt64(paramss[0]) / BattleFormula.rate_denominator;
            Fix64 limitHurt = rate * this.buff.Target.VOBattleActor.hpMax;
            if (limitHurt < willLostHP)
            {
                return limitHurt;
            }
            return willLostHP;
        }
    }
}
