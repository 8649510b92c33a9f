/*
 * After a skill lands, with chance paramss[0], adds buff paramss[1] to the releaser with the
 * skill's target as source.
 */
namespace Battle
{
    class BasicEffectSupervise : AbsBasicEffect
    {
        public override void OnAfterApplySkill(VOSkill voSkill, IBattleActor releaser, IBattleActor target, int targetCount, CaculateHurtResult result)
        {
            bool isPass = BattleRandom.instance.IsPassRandom(paramss[0]);
            if (isPass)
            {
                BattleBuffsControl.instance.AddBuff(paramss[1], target, releaser);
            }
        }
    }
}
