/*
 * Forces the buff's target, when it confirms a skill, to use its first skill against the buff's
 * releaser alone, by rewriting the ref skill and the target list. Nothing changes when the target
 * has a codefense buff or the releaser is dead. The buff is removed once its releaser dies.
 */
using System.Collections.Generic;

namespace Battle
{
    /// <summary>
    /// 嘲讽：拥有者释放技能时，强制使用普通攻击并以嘲讽施加者为目标；施加者死亡时移除
    /// </summary>
    class BasicEffectSneer : AbsBasicEffect
    {
        public override void OnAnyActorDie(VOSkill voSkill, IBattleActor releaser, IBattleActor target)
        {
            if (target == buff.Releaser)
            {
                BattleBuffsControl.instance.RemoveBuff(buff.Target.BattleID, buff);
            }
        }

        public override void OnConfirmSkill(ref VOSkill voSkill, ref IBattleActor releaser, ref IBattleActor clickTarget, ref List<IBattleActor> targets)
        {
            if (!buff.IsAffect()) { return; }
            if (BattleBuffsControl.instance.HasAnyBasicEffectBuff(buff.Target.BattleID, BasicEffectType.Codefense))
            {
                UnityEngine.Debug.LogWarningFormat("releaser:{0} sneered failed: has codedefens", buff.Target.BattleID);
                return;// 有共击状态的 不可嘲讽
            }
            if (null != buff.Releaser.VOBattleActor&&buff.Releaser.VOBattleActor.hp > Fix64.Zero){// 释放者还活着才可以执行嘲讽行为
                UnityEngine.Debug.LogWarningFormat("releaser:{0} sneered form skill:{1} to:{2}", releaser.BattleID, voSkill.cfgSkill.Id, buff.Target.VOBattleActor.skills[0].id);
                // clickTarget is left as it was; only the target list and the skill are replaced.
                targets = new List<IBattleActor> { buff.Releaser };
                voSkill = buff.Target.VOBattleActor.skills[0];
            } else {
                UnityEngine.Debug.LogWarningFormat("releaser:{0} sneered failed: releaser dead", buff.Target.BattleID);
            }
        }
    }
}
