/*
 * Multiplies incoming damage by a random factor between paramss[0] and paramss[1], both taken as
 * parts of rate_denominator.
 */
using UnityEngine;

namespace Battle
{
    /// <summary>
    /// [TableName("GeometricRandom")]
    /// 战斗伤害  概率直接加成
    /// </summary>
    class BasicEffectAttackRange:AbsBasicEffect
    {
        //效果类 30

        public override Fix64 OnAttackHP(Fix64 willLostHP, IBattleActor releaser)
        {
            Fix64 lower = Fix64.c(paramss[0]) / BattleFormula.rate_denominator;
            Fix64 upper = Fix64.c(paramss[1]) / BattleFormula.rate_denominator;

            Fix64 dis = upper - lower;

            // Linear pick: with bounds 0.8 and 1.2 and a random rate of 0.5, the factor is 1.0.
            Fix64 rate = lower + Singleton<BattleRandom>.instance.GetRandomFixRate() * dis;

            willLostHP *= rate;
            return willLostHP;
        }
    }
}
