/*
 * Sacrifice effect: after its skill lands, revives every dead ally of the releaser that lacks
 * ReliveResist, then kills the releaser.
 */
using System.Collections.Generic;

namespace Battle
{
    class BasicEffectDieReliveAll : AbsBasicEffect
    {
        public override void OnAfterApplySkill(VOSkill voSkill, IBattleActor releaser, IBattleActor target, int targetCount, CaculateHurtResult result)
        {
            //先复活需要复活的
            List<IBattleActor> dieActors = Singleton<BattleActorControl>.instance.GetSideDeadActors(releaser.VOBattleActor.side);
            for (int i = 0; i < dieActors.Count; i++)
            {
                IBattleActor dieActor = dieActors[i];
                //先检测复活抵抗
                if (Singleton<BattleBuffsControl>.instance.HasAnyBasicEffectBuff(dieActor.BattleID, BasicEffectType.ReliveResist))
                {
                    //该角色免疫复活
                    Singleton<BattleUIControl>.instance.ShowFontEffect(SkillUIEffect.CantReborn, dieActor);
                    continue;
                }
                // Relive uses paramss[0]. The revived actor then gets order progress of
                // ORDER_MAX_LENGTH times paramss[1]/rate_denominator, for example 0.3 of the full
                // length.
                Relive(paramss[0], releaser, dieActor);
                //按比例回复行动值
                Fix64 rate = (Fix64)paramss[1] / BattleFormula.rate_denominator;
                Singleton<BattleOrderControl>.instance.ChangeActorAlreaDis(BattleConsts.ORDER_MAX_LENGTH * rate, dieActor);
                //回到战场界面
                ChangeDis(dieActor);
            }

            //再原地自杀
            Fix64 hp = releaser.VOBattleActor.hp;
            // Subtracting the current HP leaves exactly zero, and the floating text shows the same
            // amount as a loss. The death comes after the loop, so the dead list read at the start
            // does not include the releaser.
            releaser.VOBattleActor.hp -= hp;
            Singleton<BattleEffecControl>.instance.TextBloodToTarget(releaser, -hp);
            Singleton<BattleHurtsControl>.instance.DieTargetForce(releaser, releaser, null);
        }
    }
}
