/*
 * After a skill lands, with chance paramss[0], adds buff paramss[1] to the releaser with the
 * target as source, and buff paramss[2] to the target from the releaser.
 */
namespace Battle
{
    class BasicEffectStealCritRate : AbsBasicEffect
    {
        private Fix64 stealRate;
        public override void OnAfterApplySkill(VOSkill voSkill, IBattleActor releaser, IBattleActor target, int targetCount, CaculateHurtResult result)
        {
            bool isStealPass = BattleRandom.instance.IsPassRandom(paramss[0]);
            if (!isStealPass)
            {
                return;
            }
            BattleBuffsControl.instance.AddBuff(paramss[1], target, releaser);
            BattleBuffsControl.instance.AddBuff(paramss[2], releaser, target);
        }
    }
}
