/*
 * After a skill lands, adds buff paramss[3] to the target with chance paramss[0], raised by
 * paramss[2] when the target already has a buff of effect type paramss[1].
 */
namespace Battle
{
    class BasicEffectRateStrongCtr : AbsBasicEffect
    {
        public override void OnAfterApplySkill(VOSkill voSkill, IBattleActor releaser, IBattleActor target, int targetCount, CaculateHurtResult result)
        {
            int rate = paramss[0];
            bool hasRate2 = BattleBuffsControl.instance.HasAnyEffectBuffType(target.BattleID, paramss[1]);
            if (hasRate2)
            {
                // Example: a base of 30 plus a bonus of 20 is rolled at 50.
                rate += paramss[2];
            }

            bool isPass = BattleRandom.instance.IsPassRandom(rate);
            if (isPass)
            {
                BattleBuffsControl.instance.AddBuff(paramss[3], releaser, target);
            }
        }
    }
}
