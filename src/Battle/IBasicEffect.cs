/*
 * Contracts for a battle effect. The base interface is set up by Init from an id, a config record
 * and an int parameter array. It then receives hooks across skill use, damage, buff lifetime and
 * turn boundaries. Four narrower interfaces extend it with an attribute change, a list of dispel
 * buff ids, an extra-release count and a reflection factor.
 */
using System.Collections.Generic;

namespace Battle
{
    /// <summary>
    /// 基础效果
    /// </summary>
    internal interface IBasicEffect
    {
        int ID
        {
            get;
        }

        int[] Paramss
        {
            get;
        }

        BasicEffectType Type
        {
            get;
        }

        TDStruct.BasicEffect CfgBasicEffect
        {
            get;
        }

        /// <summary>
        /// The three arguments match the ID, CfgBasicEffect and Paramss properties one for one.
        /// </summary>
        void Init(int id, TDStruct.BasicEffect cfg, int[] paramss);
        void ApplyBuff(IBattleBuff buff);
        void OnBeforApplySkill(VOSkill voSkill, IBattleActor releaser, IBattleActor target, int targetCount);
        /// <summary>
        /// Returns a CaculateHurtResult of the same type that OnAfterApplySkill and OnAnyAfterSkill
        /// accept, so a caller can pass it straight on.
        /// </summary>
        CaculateHurtResult ApplySkill(VOSkill voSkill, IBattleActor releaser, IBattleActor target, int targetCount, int hurt_duration);
        void OnAfterApplySkill(VOSkill voSkill, IBattleActor releaser, IBattleActor target, int targetCount, CaculateHurtResult result);
        /// <summary>
        /// Every argument is passed by ref, so an effect may swap the skill, the releaser, the
        /// clicked target or the whole target list before the skill is confirmed.
        /// </summary>
        void OnConfirmSkill(ref VOSkill voSkill, ref IBattleActor releaser, ref IBattleActor clickTarget, ref List<IBattleActor> targets);
        void OnTargetHurt(VOSkill voSkill, IBattleActor releaser, IBattleActor target);
        void OnAnyActorDie(VOSkill voSkill, IBattleActor releaser, IBattleActor target);
        void OnAnyAfterSkill(VOSkill voSkill, CaculateHurtResult hurtResult, IBattleActor releaser, IBattleActor target);
        void OnSkillHP(Fix64 skillLostHp, IBattleActor releaser);
        /// <summary>
        /// Takes the HP about to be lost and returns a Fix64, so an effect can hand back a changed
        /// amount.
        /// </summary>
        Fix64 OnAttackHP(Fix64 willLostHP, IBattleActor releaser);
        Fix64 OnSputterHP(Fix64 willLostHP, IBattleActor releaser);
        /// <summary>
        /// Returns a bool for the incoming buff config.
        /// </summary>
        bool OnAddBuff(TDStruct.BattleSkillBuff buffAdd);
        void OnDisApplyBuff(IBattleBuff buff);
        void OnTurnStart(IBattleBuff buff);
        void OnTurnEnd(IBattleBuff buff);
        void OnAnyTurnEnd(IBattleBuff buff, IBattleActor releaser);
        /// <summary>
        /// Takes the effect type as a plain int rather than a BasicEffectType.
        /// </summary>
        bool IsResistSkillEffect(IBattleBuff buff, int basicEffecType);
    }

    /// <summary>
    /// 修改属性的基础效果
    /// </summary>
    internal interface IBasicEffectAttr : IBasicEffect
    {
        NetProtocal.e_attr_type AttrType
        {
            get;
        }

        /// <summary>
        /// ChangeAmount is a method rather than a property, so its value is computed on each call.
        /// </summary>
        Fix64 ChangeAmount();
    }

    /// <summary>
    /// 驱散的基础效果
    /// </summary>
    internal interface IBasicEffectDispel : IBasicEffect
    {
        int[] DispelBuffIds
        {
            get;
        }
    }

    /// <summary>
    /// 额外释放的基础效果
    /// </summary>
    internal interface IBasicEffectExtraRelease : IBasicEffect
    {
        /// <summary>
        /// The battleID argument lets the count depend on the actor as well as the skill.
        /// </summary>
        int ExtraReleaseTimes(VOSkill VOSkill, int battleID);
    }

    /// <summary>
    /// 反弹的基础效果
    /// </summary>
    internal interface IBasicEffectRelect : IBasicEffect
    {
        Fix64 Mirror
        {
            get;
        }
    }
}
