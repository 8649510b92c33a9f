/*
 * Deals no damage itself: when its buff is affecting and the buff's releaser is not under strong
 * control, it queues an automatic attack by that releaser, using its first skill, against the same
 * target.
 */
using UnityEngine;

namespace Battle
{
    /// <summary>
    /// [TableName("OriginalBlow")]
    /// 战斗合击触发状态  无视对象技能 70
    /// </summary>
    class BasicEffectCoAttack : AbsBasicEffect
    {
        public override CaculateHurtResult ApplySkill(VOSkill voSkill, IBattleActor releaser, IBattleActor target, int targetCount,int hurt_duration)
        {

            if (!buff.IsAffect())
                return new CaculateHurtResult();

            IBattleActor unexpectedly = buff.Releaser;

            if (Singleton<BattleBuffsControl>.instance.IsStrongCtr(unexpectedly.BattleID))
                return new CaculateHurtResult();

            TurnAutoAttack adviceTurnAttack = new TurnAutoAttack();
            adviceTurnAttack.VoSkill = unexpectedly.VOBattleActor.skills[0];
            adviceTurnAttack.Releaser = unexpectedly;
            adviceTurnAttack.Target = target;
            // The queue priority is this effect's configured Priority.
            adviceTurnAttack.Priority = CfgBasicEffect.Priority;

            BattleManager.instance.AddTurnAutoAttack(adviceTurnAttack);

            // Every path returns an empty result.
            return new CaculateHurtResult();
        }
    }
}
