/*
 * Shields the buff's target with paramss[0] percent of the buff releaser's max HP, soaking attack
 * and splash damage while the buff is in effect and the target still has HP. When a hit empties
 * the shield, the buff is removed. Then each actor listed alive on the attacker's side takes
 * paramss[1] percent of the buff releaser's max HP, reduced by that actor's splash hooks.
 */
namespace Battle
{
    /// <summary>
    /// 护盾：吸收伤害，护盾值为施加者最大生命值的参数1百分比；护盾被击破时，对攻击者阵营所有存活角色造成施加者最大生命值参数2百分比的伤害。
    /// </summary>
    class BasicEffectSwardThree : AbsBasicEffect
    {
        private Fix64 maxShellHp;

        public override void ApplyBuff(IBattleBuff buff)
        {
            base.ApplyBuff(buff);

            Fix64 percent = Fix64.c(paramss[0]) / BattleFormula.rate_denominator;
            maxShellHp = buff.Releaser.VOBattleActor.hpMax * percent;
        }

        public override Fix64 OnAttackHP(Fix64 willLostHP, IBattleActor releaser)
        {
            if (!buff.IsAffect()) { return willLostHP; }
            if (buff.Target.VOBattleActor.hp <= Fix64.Zero) { return willLostHP; }
            // Example: a shield of 200 against 350 incoming returns 150 and breaks the shield;
            // against 150 incoming it returns 0 and leaves 50 with no break.
            if (willLostHP > maxShellHp)
            {
                willLostHP -= maxShellHp;
                maxShellHp = Fix64.Zero;
            }
            else
            {
                maxShellHp -= willLostHP;
                willLostHP = Fix64.Zero;
            }
            BattleUIControl.instance.ShowFontEffect(SkillUIEffect.Shell, buff.Target);

            // 护盾已被击破
            if (maxShellHp <= Fix64.Zero)
            {
                // The releaser is saved before RemoveBuff because it sizes the burst that follows.
                IBattleActor buffReleaser = buff.Releaser;
                BattleBuffsControl.instance.RemoveBuff(buff.Target.BattleID, buff);
                hurtTargetSide(releaser, buffReleaser);
                return willLostHP;
            }

            return willLostHP;
        }

        /// <summary>
        /// Here target is the buff's releaser, which only sizes the damage; the victims are the
        /// living actors on releaser's side, releaser included, which loses HP but gets no hurt
        /// animation.
        /// </summary>
        private void hurtTargetSide(IBattleActor releaser, IBattleActor target)
        {
            Fix64 percent = Fix64.c(paramss[1]) / BattleFormula.rate_denominator;
            Fix64 totalHp = target.VOBattleActor.hpMax * percent;
            var sideActors = BattleActorControl.instance.GetSideAliveActors(releaser.VOBattleActor.side);
            for (int i = 0; i < sideActors.Count; i++)
            {
                IBattleActor sideActor = sideActors[i];
                Fix64 realDamage = BattleBuffsControl.instance.OnSputterHP(totalHp, releaser, sideActor);
                sideActor.VOBattleActor.hp -= realDamage;
                CaculateHurtResult hurtResult = new CaculateHurtResult();
                hurtResult.lostHp = realDamage;

                BattleEffecControl.instance.TextBloodToTarget(sideActor, -(int)realDamage);
                if (sideActor.BattleID != releaser.BattleID)
                {
                    BattleHurtsControl.instance.HurtAnimate(null, hurtResult, null, releaser, sideActor, null, false);
                }
                // DieTargetForce is called for each victim once its HP has been lowered.
                BattleHurtsControl.instance.DieTargetForce(releaser, sideActor, null);
            }
        }

        public override Fix64 OnSputterHP(Fix64 willLostHP, IBattleActor releaser)
        {
            return OnAttackHP(willLostHP, releaser);
        }
    }
}
