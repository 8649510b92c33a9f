/*
 * Resolves a direct-damage skill hit. ApplySkill first screens out invincible or dodging targets.
 * It then gets the base result from BattleFormula, using the releaser's summed BreakDef rate, and
 * scales that damage by the DeathScythe hook, the releaser's ExtraDamage buff, the target's
 * ReduceDamage buffs and OnAttackHp. The whole-number damage is taken from the target's hp, and
 * Reflect and SuckBlood then act on the unrounded amount. Buff rates are sums of Buff_num[0] over
 * affecting buffs, divided by BattleFormula.rate_denominator to give fractions.
 */
using UnityEngine;
using System.Collections.Generic;
namespace Battle
{
    /// <summary>
    /// [TableName("RoundGuard")]
    /// 战斗直接伤害状态
    /// </summary>
    class BasicEffectAttack : AbsBasicEffect
    {
        /// <summary>
        /// Test switches shared by every instance; when one is set, Debug overwrites the formula's
        /// lostHp before any later scaling.
        /// </summary>
        public static bool isDebugSelf = false;
        public static bool isDebugEmeny = false;
        public static bool isDebugAll = false;

        /// <summary>
        /// The flags are checked in order, so isDebugAll overrides the other two, and isDebugSelf
        /// overrides isDebugEmeny when both are on; with isDebugSelf, a Left releaser deals 4000
        /// and a Right releaser deals one.
        /// </summary>
        private void Debug(CaculateHurtResult hurtResult, IBattleActor releaser)
        {
            if (isDebugEmeny)
            {
                if (releaser.VOBattleActor.side == BattleSideType.Left)
                {
                    hurtResult.lostHp = Fix64.One;
                }
                else
                {
                    hurtResult.lostHp = new Fix64(4000);
                }
            }

            if (isDebugSelf)
            {
                if (releaser.VOBattleActor.side == BattleSideType.Left)
                {
                    hurtResult.lostHp = new Fix64(4000);
                }
                else
                {
                    hurtResult.lostHp = Fix64.One;
                }
            }

            if (isDebugAll)
            {
                hurtResult.lostHp = Fix64.One;
            }


        }

        public override CaculateHurtResult ApplySkill(VOSkill voSkill, IBattleActor releaser, IBattleActor target, int targetCount,int hurt_duration)
        {
            // Invincibility is tested before the dodge roll, so an invincible target shows
            // Invincible instead of Miss; both exits return a fresh result without touching hp,
            // reflection or lifesteal.
            if (Singleton<BattleBuffsControl>.instance.IsUnbeDamage(target.BattleID))
            {
                Singleton<BattleUIControl>.instance.ShowFontEffect(SkillUIEffect.Invincible, target);
                return new CaculateHurtResult();
            }

            if (BattleFormula.IsDogue(voSkill, target))
            {
                Singleton<BattleUIControl>.instance.ShowFontEffect(SkillUIEffect.Miss, target);
                return new CaculateHurtResult();
            }

            // The releaser's summed BreakDef rate as a fraction, fed to the final-hurt formula.
            Fix64 breakDef = BreakDef(releaser);

            CaculateHurtResult hurtResult = BattleFormula.CacualteFinalHurt(voSkill, releaser, target, targetCount, paramss, breakDef);

            UnityEngine.Debug.LogWarningFormat("HurtResult:{0} IsCrit:{1}", hurtResult.lostHp.RawValue,  hurtResult.isCrit);
            Debug(hurtResult,releaser);


            // The multipliers apply in sequence to the Fix64 value; for example, base 1000 with
            // DeathScythe zero and ExtraDamage 0.2 gives 1200, and ReduceDamage at a quarter of
            // rate_denominator then gives 900.
            Fix64 finalHurtHp = hurtResult.lostHp;

            Fix64 p_deathScythe = DeathScythe(releaser,target);
            finalHurtHp *= (Fix64.One + p_deathScythe);
            UnityEngine.Debug.LogWarningFormat("DeathSycthe:{0}~n", finalHurtHp.RawValue);

            Fix64 pextraDamage = ExtraDamage(releaser,target);
            finalHurtHp *= (Fix64.One + pextraDamage);
            UnityEngine.Debug.LogWarningFormat("ExtraDamage:{0} ChangeHP:{1}", pextraDamage.RawValue, finalHurtHp.RawValue);

            finalHurtHp = ReduceDamage(target, finalHurtHp);
            UnityEngine.Debug.LogWarningFormat("ChangeHP_2:{0}~n", finalHurtHp.RawValue);

            finalHurtHp = BattleFormula.OnAttackHp(releaser, target, finalHurtHp);

            UnityEngine.Debug.LogWarningFormat("ChangeHP_3:{0}~n", finalHurtHp.RawValue);

            // The integer casts reduce the scaled damage to a whole number; only this value is
            // taken from hp and reported, while Reflect and SuckBlood below get the unrounded
            // finalHurtHp.
            Fix64 finalHurtLastHp = new Fix64((int)(long)finalHurtHp);

            UnityEngine.Debug.LogWarningFormat("LostHp:{0}~n", finalHurtLastHp.RawValue);


            // Hp is reduced before Reflect runs, and reflected damage can drop the releaser to
            // zero or below, in which case SuckBlood skips healing.
            target.VOBattleActor.hp -= finalHurtLastHp;

            Reflect(voSkill, releaser, target, finalHurtHp, hurt_duration);

            SuckBlood(releaser, finalHurtHp);

            hurtResult.lostHp = finalHurtLastHp;

            return hurtResult;
        }


        /// <summary>
        /// Hook for subclasses; the returned fraction is applied as (1 + value), so zero here
        /// leaves damage unchanged.
        /// </summary>
        protected virtual Fix64 DeathScythe(IBattleActor releaser, IBattleActor target)
        {
            return Fix64.Zero;
        }

        /// <summary>
        /// Uses only one ExtraDamage buff on the releaser and reads that buff's own effect
        /// parameters: paramss[0] chooses the direction, paramss[1] the hp threshold and paramss[2]
        /// the bonus, the last two as parts of rate_denominator.
        /// </summary>
        private Fix64 ExtraDamage(IBattleActor releaser, IBattleActor target)
        {
            IBattleBuff extraDamage = Singleton<BattleBuffsControl>.instance.GetOneBuffByBasicEffectType(releaser.BattleID, BasicEffectType.ExtraDamage);
            if (extraDamage == null)
                return Fix64.Zero;

            if (!extraDamage.IsAffect())
                return Fix64.Zero;

            Fix64 targetHpPercent = target.VOBattleActor.hp / target.VOBattleActor.hpMax;
            int[] paramss = extraDamage.BasicEffect.Paramss;
            int upOrDown = paramss[0];  //客户端处理为1 or -1
            Fix64 testPercent = new Fix64(paramss[1]) / BattleFormula.rate_denominator;
            UnityEngine.Debug.LogWarningFormat("+++++++++++++++++++ Extra Damange HPPercent:{0} UpOrDown:{1} TestPercent:{2}", targetHpPercent.RawValue,upOrDown,testPercent.RawValue);

            // Example: a target at 300 of 1000 hp is at 0.3; with a 0.5 threshold, direction -1
            // grants the bonus and direction 1 does not. Any other direction value yields zero.
            if (upOrDown == 1 && targetHpPercent > testPercent)
            {
                return new Fix64(paramss[2]) / BattleFormula.rate_denominator;
            }
            else if (upOrDown == -1 && targetHpPercent <= testPercent)
            {
                return new Fix64(paramss[2]) / BattleFormula.rate_denominator;
            }
            else
                return Fix64.Zero;

        }

        private static Fix64 BreakDef(IBattleActor releaser)
        {
            List<IBattleBuff> re = Singleton<BattleBuffsControl>.instance.GetAllsBuffByBasicEffectType(releaser.BattleID, BasicEffectType.BreakDef);

            Fix64 rate = GetAllBuffRate(re);

            return rate / BattleFormula.rate_denominator;
        }

        /// <summary>
        /// Public static so the target's damage reduction can be applied outside ApplySkill; the
        /// summed rate is capped at rate_denominator, so the multiplier stays at or above zero. A
        /// rate of half of rate_denominator halves the damage.
        /// </summary>
        public static  Fix64 ReduceDamage(IBattleActor target,Fix64 changeHP)
        {
            Fix64 rate = GetAllBuffRate(target.BattleID, BasicEffectType.ReduceDamage);
            if (rate > BattleFormula.rate_denominator)
                rate = BattleFormula.rate_denominator;

            changeHP *= (Fix64.One - rate / BattleFormula.rate_denominator);

            return changeHP;
        }

        private void Reflect(VOSkill voSkill, IBattleActor releaser, IBattleActor target, Fix64 changeHP,int hurt_duration)
        {
            IBattleBuff mirror = Singleton<BattleBuffsControl>.instance.GetOneBuffByBasicEffectType(target.BattleID, BasicEffectType.Mirror);
            if (mirror != null)
            {
                if (!mirror.IsAffect())
                    return;

                IBasicEffectRelect mirroe_basic = mirror.BasicEffect as IBasicEffectRelect;

                // Mirror is taken as a part of rate_denominator, and the releaser receives the
                // remaining share; for example, 1000 damage with Mirror at 30 percent reflects
                // 700.
                Fix64 reflectHurt = changeHP * (Fix64.One - mirroe_basic.Mirror / BattleFormula.rate_denominator);

                releaser.VOBattleActor.hp -= Fix64.c_i(reflectHurt);


                Singleton<BattleEffecControl>.instance.HurtEffectToTarget(voSkill, releaser, -(int)(long)reflectHurt, hurt_duration, false,false);
            }
        }



        private void SuckBlood(IBattleActor releaser, Fix64 changeHP)
        {
            // A releaser already at or below zero hp, including one just brought there by Reflect,
            // gains nothing.
            if (releaser.VOBattleActor.hp <= Fix64.Zero)
                return;

            List<IBattleBuff> relist = Singleton<BattleBuffsControl>.instance.GetAllsBuffByBasicEffectType(releaser.BattleID, BasicEffectType.SuckBlood);

            Fix64 rate = GetAllBuffRate(relist);

            // All affecting SuckBlood buffs add up; for example, rates totalling a fifth of
            // rate_denominator heal 200 from 1000 damage, and results that are not positive are
            // ignored.
            Fix64 SuckBloodHP = rate / BattleFormula.rate_denominator * changeHP;

            if (SuckBloodHP > Fix64.Zero)
            {
                releaser.VOBattleActor.hp += Fix64.c_i(SuckBloodHP);

                Singleton<BattleEffecControl>.instance.TextBloodToTarget(releaser,(int)(long)SuckBloodHP);
            }
        }

        /// <summary>
        /// Adds Buff_num[0] of each affecting buff of the given type on the actor; an actor with no
        /// such buffs gives zero. The result is raw and still has to be divided by
        /// rate_denominator.
        /// </summary>
        static Fix64 GetAllBuffRate(int battleID, BasicEffectType type)
        {
            List<IBattleBuff> re = Singleton<BattleBuffsControl>.instance.GetAllsBuffByBasicEffectType(battleID, type);

            Fix64 result = Fix64.Zero;

            int count = re.Count;
            for (int i = 0; i < count; i++)
            {
                IBattleBuff buff = re[i];

                if (!buff.IsAffect())
                    continue;

                result += new Fix64(buff.CfgBattleBuff.Buff_num[0]);
            }

            return result;
        }

        /// <summary>
        /// Same summation, for a list the caller has already fetched.
        /// </summary>
        static Fix64 GetAllBuffRate(List<IBattleBuff> buffs)
        {
            Fix64 result = Fix64.Zero;

            int count = buffs.Count;
            for (int i = 0; i < count; i++)
            {
                IBattleBuff buff = buffs[i];

                if (!buff.IsAffect())
                    continue;

                result += Fix64.c(buff.CfgBattleBuff.Buff_num[0]);
            }

            return result;
        }
    }
}
