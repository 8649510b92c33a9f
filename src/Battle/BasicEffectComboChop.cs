/*
 * Extra-release buff tied to the skill ids listed from paramss[3] onward. ExtraReleaseTimes grants
 * more releases as the releaser loses hp, and OnAnyActorDie chains another attack when the buff's
 * releaser kills an enemy of the holder with a listed skill. paramss[0] is the hp-loss step,
 * paramss[1] the one-based skill index for the chained attack and paramss[2] a buff given on each
 * such kill.
 */
namespace Battle
{
    class BasicEffectComboChop:AbsBasicEffect,IBasicEffectExtraRelease
    {

        /// <summary>
        /// 获取额外连击技能的连击次数
        /// </summary>
        /// <returns></returns>
        public int ExtraReleaseTimes(VOSkill voSkill, int battleID)
        {
            // Unlisted skills get no extra releases.
            if (!IsRequiredSkill(voSkill.cfgSkill.Id, paramss)) return 0;

            IBattleActor releaser = Singleton<BattleActorControl>.instance.GetActorByBattleId(battleID);

            VOBattleActor voa = releaser.VOBattleActor;

            Fix64 compareRate = Fix64.c(paramss[0]) / BattleFormula.rate_denominator;
            Fix64 hplost = Fix64.One - voa.hp / voa.hpMax;
            // Example: a compareRate of 0.25 with hp at 500 of 1000 gives hplost 0.5 and two extra
            // releases; at full hp the count is zero.
            Fix64 times = Fix64.c_i(hplost / compareRate);

            UnityEngine.Debug.LogWarningFormat("??? ExtraReleaseTimes ?? battleID:{0} compareRate:{1} hplost:{2} times:{3}", battleID,compareRate.RawValue,hplost.RawValue,times.RawValue);

            return (int)(long)times;
        }

        public override void OnAnyActorDie(VOSkill voSkill, IBattleActor releaser, IBattleActor target)
        {
            // This returns early for a death with no releaser or no skill, a kill by another
            // actor, a kill of the holder itself or of an ally of the holder, and a kill with an
            // unlisted skill.
            if (releaser == null)
                return;

            if (releaser.BattleID != buff.Releaser.BattleID)
                return;

            if (buff.Target.BattleID == target.BattleID)
                return;

            if (voSkill == null)
                return;

            if (!IsRequiredSkill(voSkill.cfgSkill.Id, paramss))
                return;

            if (target.VOBattleActor.side == buff.Target.VOBattleActor.side)
                return;

            Singleton<BattleBuffsControl>.instance.AddBuff(paramss[2], releaser, releaser, false);

            // PickTarget is given the dead actor; when it returns null, the paramss[2] buff has
            // already been granted but no attack is queued.
            IBattleActor t = PickTarget(target);

            if (t == null)
                return;

            TurnAutoAttack adviceTurnAttack = new TurnAutoAttack();
            // paramss[1] counts from one, so 1 selects skills[0].
            adviceTurnAttack.VoSkill = releaser.VOBattleActor.skills[paramss[1] - 1];
            adviceTurnAttack.VoSkill.isReduceLinghuo = false;  //效果中不去消费灵火 
            adviceTurnAttack.Releaser = releaser;
            adviceTurnAttack.Target = t;
            adviceTurnAttack.Priority = CfgBasicEffect.Priority;
            adviceTurnAttack.CfgBattleBuff = buff.CfgBattleBuff;

            BattleManager.instance.AddTurnAutoAttack(adviceTurnAttack);
        }

        private bool IsRequiredSkill(int cfgSkillId, int[] paramss)
        {
            // Indexes 0 to 2 hold other settings, so the search starts at 3; an array of three or
            // fewer entries matches nothing.
            for (int i = 3; i < paramss.Length; i++)
            {
                if (cfgSkillId == paramss[i])
                    return true;
            }

            return false;
        }
    }
}
