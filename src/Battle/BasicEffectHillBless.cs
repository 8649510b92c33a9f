/*
 * Absorbs part of each attack or splash hit while active. The amount absorbed is the smaller of
 * paramss[0] of max HP and paramss[1] of the hit, both over rate_denominator.
 */
using UnityEngine;

namespace Battle
{
    class BasicEffectHillBless : AbsBasicEffect
    {
        public override Fix64 OnAttackHP(Fix64 willLostHP, IBattleActor releaser)
        {
            if (!buff.IsAffect())
            {
                return willLostHP;
            }
            //free 本次百分比 固定
            Fix64 absorb = (Fix64)paramss[0] / BattleFormula.rate_denominator;
            Fix64 passParam = buff.Target.VOBattleActor.hpMax * absorb;

            //free 吸收百分比 伤害决定
            Fix64 passLostHP = (Fix64)paramss[1] / BattleFormula.rate_denominator;
            Fix64 lostHP = willLostHP * passLostHP;

            // Example: 0.1 of 1000 max HP caps the absorb at 100, and 0.5 of a 300 hit is 150. So
            // 100 is absorbed, leaving 200, and the result never goes below zero.
            Fix64 freeLostHP = passParam < lostHP ? passParam : lostHP;

            willLostHP -= (int)freeLostHP;
            if (willLostHP < Fix64.Zero)
            {
                willLostHP = Fix64.Zero;
            }
            Singleton<BattleUIControl>.instance.ShowFontEffect(SkillUIEffect.Shell, buff.Target);
            return willLostHP;
        }

        public override Fix64 OnSputterHP(Fix64 willLostHP, IBattleActor releaser)
        {
            return OnAttackHP(willLostHP, releaser);
        }
    }
}
