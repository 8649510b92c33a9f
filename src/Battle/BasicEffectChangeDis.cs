/*
 * Rescales the action-bar distance of a skill's target by paramss[0] over rate_denominator, passes
 * the product to BattleOrderControl and refreshes it through ChangeDis.
 */
using NetProtocal;

namespace Battle
{
    /// <summary>
    /// [TableName("ButlerMemento")]
    /// 战斗行动条身份类
    /// </summary>
    class BasicEffectChangeDis:AbsBasicEffect
    {
        //buff类1

        public override void OnAnyAfterSkill(VOSkill voSkill, CaculateHurtResult hurtResult, IBattleActor releaser, IBattleActor target)
        {
            // As a buff hook, this acts only when the buff holder cast the skill and the buff is
            // affecting; the skill's target, not the holder, is rescaled.
            if (releaser.BattleID != buff.Target.BattleID)
                return;

            if (!buff.IsAffect())
                return;

            Fix64 rate = Fix64.c(paramss[0]) / BattleFormula.rate_denominator;

            Fix64 toalpa = target.VOBattleActor.alreaDis * rate;

            Singleton<BattleOrderControl>.instance.ChangeActorAlreaDis(toalpa,target);

            ChangeDis(target);
        }

        /// <summary>
        /// As a skill effect, the same rescale runs with no checks.
        /// </summary>
        public override void OnAfterApplySkill(VOSkill voSkill, IBattleActor releaser, IBattleActor target, int targetCount, CaculateHurtResult result)
        {
            Fix64 rate = Fix64.c(paramss[0]) / BattleFormula.rate_denominator;

            Fix64 toalpa = target.VOBattleActor.alreaDis * rate;

            Singleton<BattleOrderControl>.instance.ChangeActorAlreaDis(toalpa, target);

            ChangeDis(target);
        }
    }
}
