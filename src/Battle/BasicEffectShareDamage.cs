/*
 * When the buff's target is about to take attack damage, splits it evenly over every actor that
 * the buff control lists with a share-damage buff on the target's side. Each other sharer takes
 * its part through its splash hooks: its HP drops, numbers are shown, a hurt animation plays and
 * death is checked. The target's own part is returned.
 */
using System;
using System.Collections.Generic;

namespace Battle
{
    /// <summary>
    /// 同阵营拥有“承伤效果”状态的角色平摊受到的伤害
    /// </summary>
    class BasicEffectShareDamage : AbsBasicEffect
    {
        public override Fix64 OnAttackHP(Fix64 willLostHP, IBattleActor releaser)
        {
            List<IBattleActor> shareActors = BattleBuffsControl.instance.GetAllActorsWithSameBasicEffectBuff(BasicEffectType.ShareDamage, buff.Target.VOBattleActor.side);
            UnityEngine.Debug.LogWarningFormat("BasicEffectShareDamage Count:{0}", shareActors.Count);
            if (shareActors.Count > 0)
            {
                // Example: 90 damage over 3 listed sharers gives 30 each; 30 is returned for the
                // target, and the two others take 30 each before their own splash reductions.
                Fix64 hpAmount = willLostHP / Fix64.c(shareActors.Count);
                Fix64 assignDamage = Fix64.c_i(hpAmount);

                CaculateHurtResult hurtResult = new CaculateHurtResult();
                hurtResult.lostHp = assignDamage;
                for (int i=0;i< shareActors.Count;i++)
                {
                    IBattleActor shareActor = shareActors[i];
                    // The target's share is applied through the return value, not by changing its
                    // HP here.
                    if (shareActor.BattleID == buff.Target.BattleID)
                    {
                        continue;
                    }
                    Fix64 realDamage = BattleBuffsControl.instance.OnSputterHP(assignDamage, releaser, shareActor);
                    shareActor.VOBattleActor.hp -= Fix64.c_i(realDamage);
                    BattleEffecControl.instance.TextBloodToTarget(shareActor, -(int)realDamage);

                    BattleHurtsControl.instance.HurtAnimate(this, hurtResult, null, releaser, shareActor, null, false);
                    BattleHurtsControl.instance.DieTarget(null, releaser, shareActor);
                }
                return assignDamage;
            }
            // With no sharers listed, the damage passes through unchanged.
            return willLostHP;
        }
    }
}
