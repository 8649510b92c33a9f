/*
 * While its buff is in effect, lowers splash damage to the buff's target through
 * BasicEffectAttack.ReduceDamage; otherwise the damage passes through.
 */
namespace Battle
{
    class BasicEffectReduceDamange : AbsBasicEffect
    {
        public override Fix64 OnSputterHP(Fix64 willLostHP, IBattleActor releaser)
        {
            if (!buff.IsAffect())
            {
                return willLostHP;
            }
            return BasicEffectAttack.ReduceDamage(buff.Target, willLostHP);
        }
    }
}
