/*
 * Follow-up attack buff. When an actor on the holder's side, other than the buff's releaser, uses
 * its first skill on a living enemy, the holder queues its own first skill against that enemy. The
 * holder must be alive, the buff must be affecting and the holder must not be under strong
 * control.
 */
using UnityEngine;
using NetProtocal;

namespace Battle
{
    /// <summary>
    /// [TableName("EmbraceMe")]
    /// 战斗某目标对其他指定目标发起响应攻击的buff
    /// </summary>
    class BasicEffectCoidleAttack : AbsBasicEffect
    {

        public override void OnAnyAfterSkill(VOSkill voSkill, CaculateHurtResult hurtResult, IBattleActor releaser, IBattleActor target)
        {
            //有效命中
            if (!buff.IsAffect())
                return;

            if (buff.Target.VOBattleActor.hp <= Fix64.Zero)
                return;

            IBattleActor unexpectedly = buff.Target;

            if (Singleton<BattleBuffsControl>.instance.IsStrongCtr(unexpectedly.BattleID))
                return;

            // The target must be an enemy of the holder, and the skill user must be on the
            // holder's side.
            if (target.VOBattleActor.side == unexpectedly.VOBattleActor.side)
                return;

            if (releaser.VOBattleActor.side != unexpectedly.VOBattleActor.side)
                return;

            // Attacks by the buff's releaser never trigger the follow-up, while an attack by the
            // holder itself passes these checks.
            if (releaser.BattleID == buff.Releaser.BattleID)
                return;

            if (!IsNormalSkill(voSkill, releaser))
                return;

            if (target.VOBattleActor.hp <= Fix64.Zero)
                return;

            AffectEx(buff, buff.Target);

            TurnAutoAttack adviceTurnAttack = new TurnAutoAttack();
            adviceTurnAttack.VoSkill = unexpectedly.VOBattleActor.skills[0];
            adviceTurnAttack.Releaser = unexpectedly;
            adviceTurnAttack.Target = target;
            adviceTurnAttack.Priority = CfgBasicEffect.Priority;
            adviceTurnAttack.CfgBattleBuff = buff.CfgBattleBuff;
            BattleManager.instance.AddTurnAutoAttack(adviceTurnAttack);

        }

        private bool IsNormalSkill(VOSkill voSkill, IBattleActor releaser)
        {
            // Compares configs, so any VOSkill sharing the first skill's cfgSkill counts as a
            // normal attack.
            return releaser.VOBattleActor.skills[0].cfgSkill == voSkill.cfgSkill;
        }
    }
}
