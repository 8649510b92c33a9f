/*
 * With a chance of paramss[0], clears the target's forceAttack flag, passes zero as its action-bar
 * distance and refreshes it through ChangeDis.
 */
using NetProtocal;

namespace Battle
{
    /// <summary>
    /// [TableName("SqueezeLine")]
    /// 战斗行动条身份类
    /// </summary>
    class BasicEffectClearDis:AbsBasicEffect
    {
        public override void OnAfterApplySkill(VOSkill voSkill, IBattleActor releaser, IBattleActor target, int targetCount, CaculateHurtResult result)
        {
            if (Singleton<BattleRandom>.instance.IsPassRandom(paramss[0]))
            {
                target.VOBattleActor.forceAttack = false;
                Singleton<BattleOrderControl>.instance.ChangeActorAlreaDis(Fix64.Zero, target);
                ChangeDis(target);
            }
        }
    }
}
