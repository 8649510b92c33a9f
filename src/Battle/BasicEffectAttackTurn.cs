/*
 * Deals damage over turns. ApplyBuff snapshots the releaser's damage attributes into an
 * AttackTurnInfo, and each turn start turns that snapshot into damage on the buff's target.
 * Because the snapshot is an instance field, ApplyBuff has to run before OnTurnStart, and later
 * changes to the releaser's attributes do not alter the ticks.
 */
using UnityEngine;
using NetProtocal;

namespace Battle
{
    class BasicEffectAttackTurn : AbsBasicEffect
    {
        private AttackTurnInfo attackTurnInfo;

        public override void ApplyBuff(IBattleBuff buff)
        {
            base.ApplyBuff(buff);

            attackTurnInfo = new AttackTurnInfo();
            attackTurnInfo.addDamageRate = BattleFormula.CaculateChangeAttRated(buff.Releaser, e_attr_type.add_hurt_rate);
            attackTurnInfo.addDamageFixe = BattleFormula.CaculateChangeAttFixed(buff.Releaser, e_attr_type.add_hurt_fixed);
            attackTurnInfo.skillAtt = BattleFormula.CacualteSkillAtt(buff.Releaser, paramss);
            attackTurnInfo.add_hurt_rate = buff.Releaser.VOBattleActor.attribInfo.add_hurt_rate;
            attackTurnInfo.add_hurt_fixed = buff.Releaser.VOBattleActor.attribInfo.add_hurt_fixed;

        }

        public override void OnTurnStart(IBattleBuff buff)
        {
            // Frozen buffs skip the tick entirely.
            if (buff.IsFreezing())
                return;

            Fix64 hurtValue = BattleFormula.CacualteTurnHurt(attackTurnInfo, buff.Target);

            hurtValue = BattleFormula.OnAttackHp(buff.Releaser, buff.Target, hurtValue);

            // Only the whole-number part is subtracted, and the same amount is shown negated as
            // floating text.
            buff.Target.VOBattleActor.hp -= Fix64.c((int)(long)hurtValue);

            Singleton<BattleEffecControl>.instance.TextBloodToTarget(buff.Target, -(int)(long)hurtValue);
        }
    }

    /// <summary>
    /// Plain holder for the values captured when the buff is applied.
    /// </summary>
    public class AttackTurnInfo
    {
        public Fix64 addDamageRate;
        public Fix64 addDamageFixe;
        public Fix64 skillAtt;
        public Fix64 add_hurt_rate;
        public Fix64 add_hurt_fixed;
    }
}
