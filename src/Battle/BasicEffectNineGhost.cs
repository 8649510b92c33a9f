/*
 * When the skill leaves the target at zero HP or below, raises the releaser's alreaDis by
 * paramss[0]/rate_denominator of its current value and calls ChangeDis. For example, 0.25 on 400
 * adds 100.
 */
namespace Battle
{
    class BasicEffectNineGhost : AbsBasicEffect
    {
        public override void OnAfterApplySkill(VOSkill voSkill, IBattleActor releaser, IBattleActor target, int targetCount, CaculateHurtResult result)
        {
            if (target.VOBattleActor.hp <= Fix64.Zero)
            {
                Fix64 curAlreaDis = releaser.VOBattleActor.alreaDis;
                Fix64 add = (Fix64)paramss[0] / BattleFormula.rate_denominator * curAlreaDis;
                Singleton<BattleOrderControl>.instance.ChangeActorAlreaDis(add, releaser);
                ChangeDis(releaser);
            }
        }
    }
}
