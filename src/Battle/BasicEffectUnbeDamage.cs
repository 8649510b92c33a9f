/*
 * Cancels all attack and splash damage to its holder by returning zero; neither hook checks
 * whether the buff is in effect.
 */
namespace Battle
{
    /// <summary>
    /// 免伤：角色免疫从伤害表现得到的伤害
    /// </summary>
    class BasicEffectUnbeDamage : AbsBasicEffect
    {
        public override Fix64 OnAttackHP(Fix64 willLostHP, IBattleActor releaser)
        {
            return Fix64.Zero;
        }

        public override Fix64 OnSputterHP(Fix64 willLostHP, IBattleActor releaser)
        {
            return Fix64.Zero;
        }
    }
}
