/*
 * Computes battle damage, healing, crit and dodge checks in Fix64 from actor attributes plus
 * active buffs. Most figures follow one pattern: a base attribute, scaled by summed rate buffs
 * divided by 10000, plus summed fixed buffs. CacualteFinalHurt chains the other helpers in this
 * order: skill attack, crit check, defense mitigation, damage rate, flat damage, then a
 * target-count factor. The crit and dodge checks each call GetRandomFix on BattleRandom.
 */
using UnityEngine;

namespace Battle
{
	//战斗公式体系
	internal class BattleFormula
	{
		/// <summary>
		/// Defense constant: mitigation is 1 / (1 + def / 660), so def 660 halves damage and def
		/// 1320 leaves one third.
		/// </summary>
		public static readonly Fix64 param_def_a = new Fix64(660);

		/// <summary>
		/// Rate parameters and rate buffs are stored in ten-thousandths; dividing by this turns
		/// 2500 into 0.25.
		/// </summary>
		public static readonly Fix64 rate_denominator = new Fix64(10000);
		
		/// <summary>
		/// The releaser's heal rate and flat bonus arrive as arguments, and only the target's
		/// received-heal buffs are read here. Example: paramss[0] 1000, releaser rate 0.2, target
		/// buffs +0.1 and -0.05, flat 50 gives 1000 * 1.25 + 50 = 1300.
		/// </summary>
		public static Fix64 CaculateTurnHeal(IBattleActor target, Fix64 releaserAddHealRate, Fix64 releaserAddHealFixed, int[] paramss) {
			Fix64 num = new Fix64(paramss[0]);
			Fix64 num2 = CaculateChangeAttRated(target, NetProtocal.e_attr_type.add_beheal_rate);
			Fix64 num3 = CaculateChangeAttRated(target, NetProtocal.e_attr_type.dec_beheal_rate);
			Fix64 num4 = num * (Fix64.One + releaserAddHealRate + num2 - num3) + releaserAddHealFixed;
			return num4;
		}

		/// <summary>
		/// Same shape as the turn heal, but the heal-rate buff is read from the releaser and the
		/// flat bonus is summed from add_heal_fixed buffs on the target.
		/// </summary>
		public static Fix64 CaculateFinalHeal(IBattleActor releaser, IBattleActor target, int[] paramss) {
			Fix64 num = new Fix64(paramss[0]);
			Fix64 num2 = CaculateChangeAttRated(releaser, NetProtocal.e_attr_type.add_heal_rate);
			Fix64 num3 = CaculateChangeAttRated(target, NetProtocal.e_attr_type.add_beheal_rate);
			Fix64 num4 = CaculateChangeAttRated(target, NetProtocal.e_attr_type.dec_beheal_rate);
			Fix64 add_heal_fixed = CaculateChangeAttFixed(target, NetProtocal.e_attr_type.add_heal_fixed);
			Fix64 num5 = Fix64.One + (num2 + num3 - num4);
			Fix64 num6 = num * num5;
			Fix64 result = num6 + add_heal_fixed;
			return result;
		}

		/// <summary>
		/// Uses the attack already stored in atkInfo; unlike CacualteFinalHurt there is no crit, no
		/// target-count factor and no minimum of one.
		/// </summary>
		public static Fix64 CacualteTurnHurt(AttackTurnInfo atkInfo, IBattleActor target) {
			Fix64 num = CaculateTargetDef(target);
			Fix64 num2 = Fix64.One / (Fix64.One + num / param_def_a);
			Fix64 damageRate = GetDamageRate(atkInfo, target);
			Fix64 damageFixe = GetDamageFixe(atkInfo, target);
			Fix64 result = atkInfo.skillAtt * num2 * damageRate + damageFixe;
			return result;
		}

		/// <summary>
		/// paramss feeds CacualteSkillAtt and needs at least three entries; targetCount must be a
		/// key of BattleMath.Sqrl (1 to 6) or the lookup throws KeyNotFoundException.
		/// </summary>
		public static CaculateHurtResult CacualteFinalHurt(VOSkill voSkill, IBattleActor releaser, IBattleActor target, int targetCount, int[] paramss, Fix64 breakDef) {
			Fix64 num = CacualteSkillAtt(releaser, paramss);
			Fix64 num2 = Fix64.One;
			bool num3 = IsCrit(voSkill, releaser, target);
			Fix64 num4 = CaculateTargetDef(target);
			// On crit the multiplier is 1 + crit_hurt / 10000 + crit_hurt buffs (crit_hurt 5000
			// with no buffs gives 1.5), and defense is scaled by 1 - breakDef, so breakDef 0.3
			// keeps 70 percent.
			if (num3) {
				Fix64 num5 = CaculateChangeAttRated(releaser, NetProtocal.e_attr_type.crit_hurt);
				num2 = Fix64.One + releaser.VOBattleActor.attribInfo.crit_hurt / rate_denominator + num5;
				num4 *= Fix64.One - breakDef;
			}
			Fix64 num6 = Fix64.One / (Fix64.One + num4 / param_def_a);
			Fix64 damageRate = GetDamageRate(releaser, target);
			Fix64 damageFixe = GetDamageFixe(releaser, target);
			Debug.LogWarningFormat(" )))))) -- caculate_final_hurtR:{0} T:{1} DamageRate:{2} DamageFixe:{3}~n", new object[]
			{
				releaser.BattleID,
				target.BattleID,
				damageRate,
				damageFixe
			});
			// The target-count factor multiplies the whole sum, flat damage included.
			Fix64 factor = ((Fix64)7 - BattleMath.Sqrl[targetCount]) / (Fix64)6;
			Fix64 num7 = (num * num6 * num2 * damageRate + damageFixe) * factor;
			// A total at or below zero becomes one, so a hit that reaches this point always costs
			// at least one HP.
			CaculateHurtResult result = new CaculateHurtResult
			{
				isCrit = num3,
				lostHp = ((num7 <= Fix64.Zero) ? Fix64.One : num7)
			};
			return result;
		}

		/// <summary>
		/// Attack bonuses from atkInfo minus the target's base flat reduction and its reduction
		/// buffs; the result can be negative.
		/// </summary>
		public static Fix64 GetDamageFixe(AttackTurnInfo atkInfo, IBattleActor target) {
			BattleAttribInfo attribInfo = target.VOBattleActor.attribInfo;
			Fix64 num = CaculateChangeAttFixed(target, NetProtocal.e_attr_type.reduce_hurt_fixed);
			Fix64 result = atkInfo.add_hurt_fixed + atkInfo.addDamageFixe - attribInfo.reduce_hurt_fixed - num;
			return result;
		}

		public static Fix64 GetDamageFixe(IBattleActor releaser, IBattleActor target) {
			BattleAttribInfo attribInfo = releaser.VOBattleActor.attribInfo;
			BattleAttribInfo attribInfo2 = target.VOBattleActor.attribInfo;
			Fix64 num = CaculateChangeAttFixed(releaser, NetProtocal.e_attr_type.add_hurt_fixed);
			Fix64 num2 = CaculateChangeAttFixed(target, NetProtocal.e_attr_type.reduce_hurt_fixed);
			Fix64 result = attribInfo.add_hurt_fixed + num - attribInfo2.reduce_hurt_fixed - num2;
			return result;
		}

		public static Fix64 GetDamageRate(AttackTurnInfo atkInfo, IBattleActor target) {
			BattleAttribInfo attribInfo = target.VOBattleActor.attribInfo;
			Fix64 num = CaculateChangeAttRated(target, NetProtocal.e_attr_type.reduce_hurt_rate);
			Fix64 num2 = Fix64.One + atkInfo.add_hurt_rate + atkInfo.addDamageRate - attribInfo.reduce_hurt_rate - num;
			return num2 <= Fix64.Zero ? Fix64.OneTenThousand : num2;
		}

		/// <summary>
		/// The releaser's base add_hurt_rate is added as stored, while the buffs of either side go
		/// through the 10000 divisor; a non-positive sum is replaced by Fix64.OneTenThousand.
		/// </summary>
		public static Fix64 GetDamageRate(IBattleActor releaser, IBattleActor target) {
			BattleAttribInfo attribInfo = releaser.VOBattleActor.attribInfo;
			BattleAttribInfo attribInfo2 = target.VOBattleActor.attribInfo;
			Fix64 num = CaculateChangeAttRated(releaser, NetProtocal.e_attr_type.add_hurt_rate);
			Fix64 num2 = CaculateChangeAttRated(target, NetProtocal.e_attr_type.reduce_hurt_rate);
			Fix64 num3 = Fix64.One + attribInfo.add_hurt_rate + num - attribInfo2.reduce_hurt_rate - num2;
			return num3 <= Fix64.Zero ? Fix64.OneTenThousand : num3;
		}

		/// <summary>
		/// Crit value is releaser crit plus Skill_crit plus crit buffs, minus the target's
		/// anti_crit and Skill_anti_crit; the hit crits when that value is at least the random
		/// draw.
		/// </summary>
		public static bool IsCrit(VOSkill voSkill, IBattleActor releaser, IBattleActor target) {
			BattleAttribInfo attribInfo = releaser.VOBattleActor.attribInfo;
			Fix64 num = CaculateChangeAttFixed(releaser, NetProtocal.e_attr_type.crit);
			Fix64 num2 = attribInfo.crit + (Fix64)voSkill.cfgSkill.Skill_crit + num;
			num2 -= GetAntiCrit(voSkill, target);
			return num2 >= Singleton<BattleRandom>.instance.GetRandomFix();
		}

		private static Fix64 GetAntiCrit(VOSkill voSkill, IBattleActor target) {
			return target.VOBattleActor.attribInfo.anti_crit + (Fix64)voSkill.cfgSkill.Skill_anti_crit;
		}

		/// <summary>
		/// Example: def 400, rate buffs totalling 2500, flat buffs 50 gives 400 * 1.25 + 50 = 550.
		/// </summary>
		public static Fix64 CaculateTargetDef(IBattleActor target) {
			BattleAttribInfo attribInfo = target.VOBattleActor.attribInfo;
			Fix64 num = CaculateChangeAttRated(target, NetProtocal.e_attr_type.def_rate);
			Fix64 num2 = CaculateChangeAttFixed(target, NetProtocal.e_attr_type.def);
			Fix64 result = attribInfo.def * (Fix64.One + num) + num2;
			return result;
		}

		/// <summary>
		/// Quadratic in the releaser's attack, with paramss[0] and [1] in ten-thousandths and [2]
		/// flat. With {0, 15000, 100} and attack 1000: 1.5 * 1000 + 100 = 1600.
		/// </summary>
		public static Fix64 CacualteSkillAtt(IBattleActor releaser, int[] paramss) {
			Fix64 num = (Fix64)paramss[0] / rate_denominator;
			Fix64 num2 = (Fix64)paramss[1] / rate_denominator;
			Fix64 num3 = (Fix64)paramss[2];
			Fix64 num4 = CaculateReleaserAtt(releaser);
			Fix64 result = num * num4 * num4 + num2 * num4 + num3;
			return result;
		}

		public static Fix64 CaculateReleaserAtt(IBattleActor releaser) {
			BattleAttribInfo attribInfo = releaser.VOBattleActor.attribInfo;
			Fix64 num = CaculateChangeAttRated(releaser, NetProtocal.e_attr_type.att_rate);
			Fix64 num2 = CaculateChangeAttFixed(releaser, NetProtocal.e_attr_type.att);
			Fix64 result = attribInfo.att * (Fix64.One + num) + num2;
			return result;
		}

		/// <summary>
		/// Sums ChangeAmount over the actor's buffs for attType with no divisor, giving zero when
		/// there are none. Each buff's BasicEffect must be an IBasicEffectAttr or the cast throws
		/// InvalidCastException.
		/// </summary>
		public static Fix64 CaculateChangeAttFixed(IBattleActor battleActor, NetProtocal.e_attr_type attType) {
			var sameAttrBuff = Singleton<BattleBuffsControl>.instance.GetSameAttrBuff(attType, battleActor.BattleID);
			Fix64 zero = Fix64.Zero;
			int i = 0;
			int count = sameAttrBuff.Count;
			while (i < count) {
				IBattleBuff battleBuff = sameAttrBuff[i];
				var effectID = (IBasicEffectAttr)battleBuff.BasicEffect;
				zero += effectID.ChangeAmount();
				i++;
			}
			return zero;
		}

		/// <summary>
		/// Same sum as CaculateChangeAttFixed divided by 10000: buffs of 2000 and 500 return 0.25.
		/// </summary>
		public static Fix64 CaculateChangeAttRated(IBattleActor battleActor, NetProtocal.e_attr_type attType) {
			var sameAttrBuff = Singleton<BattleBuffsControl>.instance.GetSameAttrBuff(attType, battleActor.BattleID);
			Fix64 zero = Fix64.Zero;
			int i = 0;
			int count = sameAttrBuff.Count;
			while (i < count) {
				IBattleBuff battleBuff = sameAttrBuff[i];
				var effectID = (IBasicEffectAttr)battleBuff.BasicEffect;
				zero += effectID.ChangeAmount();
				i++;
			}
			return zero / rate_denominator;
		}

		public static Fix64 OnAttackHp(IBattleActor releaser, IBattleActor target, Fix64 changeHP) {
			return Singleton<BattleBuffsControl>.instance.OnAttackHP(changeHP, releaser, target);
		}

		/// <summary>
		/// The threshold is 10000 minus target dodge plus Hit_correct, and the hit is dodged when
		/// the draw exceeds it. Dodge 1500 and Hit_correct 0 give 8500.
		/// </summary>
		public static bool IsDogue(VOSkill voSkill, IBattleActor target) {
			Fix64 num = rate_denominator - target.VOBattleActor.attribInfo.dodge + (Fix64)voSkill.cfgSkill.Hit_correct;
			Fix64 randomFix = Singleton<BattleRandom>.instance.GetRandomFix();
			return num < randomFix;
		}
	}
}
