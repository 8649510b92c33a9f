/*
 * After a skill lands, revives the target to paramss[0] percent of the releaser's max HP, unless
 * the target has a relive-resist buff, which shows a cannot-reborn text instead.
 */
namespace Battle
{
    class BasicEffectRelive : AbsBasicEffect
    {
        public override void OnAfterApplySkill(VOSkill voSkill, IBattleActor releaser, IBattleActor target, int targetCount, CaculateHurtResult result)
        {
            if (BattleBuffsControl.instance.HasAnyBasicEffectBuff(target.BattleID, BasicEffectType.ReliveResist))
            {
                BattleUIControl.instance.ShowFontEffect(SkillUIEffect.CantReborn, target);
                return ;
            }
            Relive(paramss[0], releaser, target);
        }
    }
}
