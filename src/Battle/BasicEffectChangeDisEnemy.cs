/*
 * After a skill, scales the target's action-bar distance by paramss[0] over rate_denominator; for
 * example, 400 at half rate passes 200, and ChangeDis then refreshes it.
 */
using NetProtocal;

namespace Battle
{
    /// <summary>
    /// [TableName("UnlimitedWeapons")]
    /// 战斗行动条身份类 targetCount类
    /// </summary>
    class BasicEffectChangeDisEnemy:AbsBasicEffect
    {
        //效果类型 37
       
        public override void OnAfterApplySkill(VOSkill voSkill, IBattleActor releaser, IBattleActor target, int targetCount, CaculateHurtResult result)
        {
            Fix64 rate = Fix64.c(paramss[0]) / BattleFormula.rate_denominator;

            Fix64 toalpa = target.VOBattleActor.alreaDis * rate;

            Singleton<BattleOrderControl>.instance.ChangeActorAlreaDis(toalpa, target);

            ChangeDis(target);
        }
    }
}
