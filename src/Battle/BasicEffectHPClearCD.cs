
/*
 * paramss[0] names a skill and paramss[1..] are hp-fraction thresholds. Each time the buff's
 * target is hurt, the first threshold reached and not yet fired zeroes that skill's cooldown.
 */
namespace Battle
{
    class BasicEffectHPClearCD : AbsBasicEffect
    {
        /// <summary>
        /// Highest threshold index already fired. It starts at 0 and only grows, so each index
        /// fires at most once.
        /// </summary>
        private int lastTriggerLevel;
        public BasicEffectHPClearCD()
        {
        }

        public override void OnTargetHurt(VOSkill voSkill, IBattleActor releaser, IBattleActor target)
        {
            Fix64 hpRate = this.buff.Target.VOBattleActor.hp / this.buff.Target.VOBattleActor.hpMax;
            for (int i = 1; i < this.paramss.Length; i++)
            {
                Fix64 rate = Fix64.FromInt64(this.paramss[i]) / BattleFormula.rate_denominator;
                // At most one trigger per hurt. With thresholds 0.7 and 0.4, hp falling from 0.8
                // to 0.35 fires index 1 now and index 2 on the next hurt.
                if (hpRate <= rate && this.lastTriggerLevel < i)
                {
                    //触发一次
                    this.lastTriggerLevel = i;
                    //清CD
                    int skillId = this.paramss[0];
                    VOSkill vos = Singleton<BattleSkillControl>.instance.GetSkil(skillId, this.buff.Target.BattleID);
                    vos.cd = 0;
                    return;
                }
            }

        }
    }
}
