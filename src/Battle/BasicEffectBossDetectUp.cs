
/*
 * At each turn start, fires when the target's hp fraction is at or below
 * paramss[0]/rate_denominator and IsOneSideAllDeadEx holds for its side. It then zeroes the
 * cooldown of skill paramss[1] and removes itself, queuing no attack.
 */
namespace Battle
{
    class BasicEffectBossDetectUp : AbsBasicEffect
    {
        public BasicEffectBossDetectUp()
        {
        }

        public override void OnTurnStart(IBattleBuff buff)
        {
            IBattleActor target = buff.Target;
            Fix64 rate = Fix64.FromInt64(this.paramss[0]) / BattleFormula.rate_denominator;
            // Example: a threshold of 0.3 with hp 250 of 1000 gives 0.25, which passes.
            Fix64 hpRate = target.VOBattleActor.hp / target.VOBattleActor.hpMax;
            if (rate >= hpRate && Singleton<BattleActorControl>.instance.IsOneSideAllDeadEx(target.VOBattleActor.side, target.BattleID))
            {
                //触发
                int skillId = paramss[1];
                //重置CD
                VOSkill vos = Singleton<BattleSkillControl>.instance.GetSkil(skillId, buff.Target.BattleID);
                vos.cd = 0;
                //删除特殊效果
                Singleton<BattleBuffsControl>.instance.RemoveBuff(target.BattleID, buff);
            }
        }
    }
}
