/*
 * While in effect, removes its own buff when the target is attacked, unless the attacker holds an
 * attack-unwake buff; the damage is returned unchanged either way.
 */
namespace Battle
{
    /// <summary>
    /// 睡眠：被攻击后醒来，攻击者拥有不唤醒效果时除外
    /// </summary>
    class BasicEffectSleep : AbsBasicEffect
    {
        public override Fix64 OnAttackHP(Fix64 willLostHP, IBattleActor releaser)
        {
            if (!buff.IsAffect()) { return willLostHP; }

            if (BattleBuffsControl.instance.HasAnyBasicEffectBuff(releaser.BattleID, BasicEffectType.AttackUnwake))
            {
                return willLostHP;
            }

            BattleBuffsControl.instance.RemoveBuff(buff.Target.BattleID, buff);
        
            return willLostHP;
        }
    }
}
