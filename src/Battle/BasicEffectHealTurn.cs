/*
 * Heal over time. ApplySkill only records the releaser's heal rate and fixed bonuses, and
 * ApplyBuff heals the holder using them. ApplySkill therefore has to run first, or the fields keep
 * their defaults.
 */
namespace Battle
{
    class BasicEffectHealTurn : AbsBasicEffect
    {
        private Fix64 releaserAddHealRate;
        private Fix64 releaserAddHealFixed;

        public override CaculateHurtResult ApplySkill(VOSkill voSkill, IBattleActor releaser, IBattleActor target, int targetCount, int hurt_duration)
        {
            releaserAddHealRate = BattleFormula.CaculateChangeAttRated(releaser, NetProtocal.e_attr_type.add_heal_rate);
            releaserAddHealFixed = BattleFormula.CaculateChangeAttFixed(releaser, NetProtocal.e_attr_type.add_heal_fixed);

            return new CaculateHurtResult();
        }

        public override void ApplyBuff(IBattleBuff buff)
        {
            base.ApplyBuff(buff);
            // The heal is truncated to an int and shown as a positive number.
            Fix64 hp = (int)BattleFormula.CaculateTurnHeal(buff.Target, releaserAddHealRate, releaserAddHealFixed, paramss);
            buff.Target.VOBattleActor.hp += (int)hp;
            Singleton<BattleEffecControl>.instance.TextBloodToTarget(buff.Target, hp);
        }
    }
}
