/*
 * A delayed explosion buff that records the releaser's max hp when applied. When the buff comes
 * off, it damages every living actor on the target's side by a share of that figure. It fires when
 * the buff ends early with the target's hp at or below zero, or when the turns run out with the
 * target still alive.
 */
using System.Collections.Generic;

namespace Battle
{
    class BasicEffectBoom : AbsBasicEffect
    {
        /// <summary>
        /// Captured at apply time, so later changes to the releaser's hpMax do not change the
        /// blast.
        /// </summary>
        private Fix64 releaserHpMax;

        public BasicEffectBoom()
        {
        }

        public override void ApplyBuff(IBattleBuff buff)
        {
            this.releaserHpMax = buff.Releaser.VOBattleActor.hpMax;
        }

        public override void OnDisApplyBuff(IBattleBuff buff)
        {
            if (buff.Turns > 0)
            {
                //delay turn
                if (buff.Target.VOBattleActor.hp <= Fix64.Zero)
                {
                    this.hurtTargetSide(buff.Target);
                }
            }
            else
            {
                //delay turn died
                if (buff.Target.VOBattleActor.hp > Fix64.Zero)
                {
                    this.hurtTargetSide(buff.Target);
                }
            }
        }

        private void hurtTargetSide(IBattleActor target)
        {
            // Example: if paramss[0] is a quarter of rate_denominator and the releaser's hpMax is
            // 800, each actor starts from 200 before OnSputterHP adjusts it.
            Fix64 rate = Fix64.FromInt64(paramss[0]) / BattleFormula.rate_denominator;
            Fix64 hpLost = this.releaserHpMax * rate;
            // The alive list is taken once, before any damage, and the buffed target is passed as
            // the source of every hurt call.
            List<IBattleActor> TargetSideActors = Singleton<BattleActorControl>.instance.GetSideAliveActors(target.VOBattleActor.side);
            for (int i = 0; i < TargetSideActors.Count; i++)
            {
                //跳血
                IBattleActor enemy = TargetSideActors[i];
                Fix64 willsetHp = Singleton<BattleBuffsControl>.instance.OnSputterHP(hpLost, target, enemy);
                enemy.VOBattleActor.hp -= willsetHp;
                //出伤害
                CaculateHurtResult chr = new CaculateHurtResult();
                chr.lostHp = willsetHp;
                Singleton<BattleEffecControl>.instance.TextBloodToTarget(enemy, -(int)(long)willsetHp);
                Singleton<BattleHurtsControl>.instance.HurtAnimate(null, chr, null, target, enemy, null, false);
                Singleton<BattleHurtsControl>.instance.DieTargetForce(target, enemy, null);
            }
        }
    }
}
