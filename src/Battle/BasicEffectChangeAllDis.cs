/*
 * After a skill, rescales the action-bar distance of every living actor on the releaser's side by
 * paramss[0] over rate_denominator.
 */
using System.Collections.Generic;
using NetProtocal;

namespace Battle
{
    /// <summary>
    /// [TableName("AdvanceTarget")]
    /// 战斗行动条身份类  召唤师全部目标
    /// </summary>
    class BasicEffectChangeAllDis:AbsBasicEffect
    {
        //效果类  4

        public override void OnAfterApplySkill(VOSkill voSkill, IBattleActor releaser, IBattleActor target, int targetCount, CaculateHurtResult result)
        {
            List<IBattleActor>  actorList = Singleton<BattleActorControl>.instance.GetSideAliveActors(releaser.VOBattleActor.side);

            Fix64 rate = Fix64.c(paramss[0]) / BattleFormula.rate_denominator;

            for (int i = 0; i < actorList.Count; i++)
            {
                IBattleActor targetu = actorList[i];

                // Example: alreaDis 400 with a rate of 1.5 passes 600, and a rate of zero passes
                // zero. Each actor is updated and then refreshed through ChangeDis.
                Fix64 toalpa = targetu.VOBattleActor.alreaDis * rate;

                Singleton<BattleOrderControl>.instance.ChangeActorAlreaDis(toalpa, targetu);

                ChangeDis(targetu);
            }
        }
    }
}
