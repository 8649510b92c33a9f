/*
 * Extends the attack effect by adding buff paramss[3] to the releaser before a skill applies to
 * its main target and removing it by config id afterwards; other targets leave the releaser
 * unchanged.
 */
namespace Battle
{
    class BasicEffectSwordShadow : BasicEffectAttack
    {
        public override void OnBeforApplySkill(VOSkill voSkill, IBattleActor releaser, IBattleActor target, int targetCount)
        {
            if (target.BattleID == releaser.VOBattleActor.mainTarget.BattleID)
            {
                BattleBuffsControl.instance.AddBuff(paramss[3], releaser, releaser);
            }
        }
        public override void OnAfterApplySkill(VOSkill voSkill, IBattleActor releaser, IBattleActor target, int targetCount, CaculateHurtResult result)
        {
            if (target.BattleID == releaser.VOBattleActor.mainTarget.BattleID)
            {
                BattleBuffsControl.instance.RemoveBuffByCfgId(releaser.BattleID, paramss[3]);
            }
        }
    }
}
