/*
 * Splits hits on the holder with the buff's releaser. While that friend is in battle with HP left,
 * it takes a share through its own splash reductions, and the holder takes the rest through
 * HurtSelf.
 */
namespace Battle
{
    class BasicEffectLinkHurt : AbsBasicEffect
    {
        public override Fix64 OnAttackHP(Fix64 willLostHP, IBattleActor releaser)
        {
            if (!buff.IsAffect())
            {
                return willLostHP;
            }
            //帮别人扛伤害
            IBattleActor friend = buff.Releaser;
            // A friend removed from the battle, or at zero HP, sends the whole hit to the holder.
            if (Singleton<BattleActorControl>.instance.GetActorByBattleId(friend.BattleID) == null)
            {
                return HurtSelf(willLostHP, releaser, buff.Target);
            }
            if (friend.VOBattleActor.hp <= Fix64.Zero)
            {
                return HurtSelf(willLostHP, releaser, buff.Target);
            }

            // The friend takes paramss[0] of the hit after its own reductions, and the holder
            // takes the remainder.
            Fix64 passedLostHP = willLostHP * ((Fix64)paramss[0] / BattleFormula.rate_denominator);
            Fix64 friendHurt = Singleton<BattleBuffsControl>.instance.OnSputterHP(passedLostHP, buff.Target, friend);

            friend.VOBattleActor.hp -= (int)friendHurt;
            Singleton<BattleEffecControl>.instance.TextBloodToTarget(friend, -(int)friendHurt);

            // 模拟一个假的伤害动画便于检查死亡
            Singleton<BattleHurtsControl>.instance.DieTargetForce(releaser, friend);

            Singleton<BattleHurtsControl>.instance.HurtAnimate(this, new CaculateHurtResult {lostHp = friendHurt}, null,releaser,friend);

            // Example: a 400 hit with a 0.25 share passes 100 to the friend, before the friend's
            // reductions, and 300 to the holder.
            return HurtSelf(willLostHP - passedLostHP, releaser, buff.Target);
        }

        /// <summary>
        /// Runs the holder's splash reductions, plays a non-critical hurt animation and returns the
        /// reduced damage truncated to int.
        /// </summary>
        private Fix64 HurtSelf(Fix64 lostHp, IBattleActor releaser, IBattleActor Target)
        {
            Fix64 hurt = Singleton<BattleBuffsControl>.instance.OnSputterHP(lostHp, releaser, Target);

            CaculateHurtResult result = new CaculateHurtResult();
            result.lostHp = hurt;
            result.isCrit = false;

            Singleton<BattleHurtsControl>.instance.HurtAnimate(null, result, null, releaser, Target);
            return (int)hurt;
        }
    }
}
