/*
 * Provides the shared base for buff-driven battle effects. Init stores the effect id, its config
 * row, the type taken from that row and the integer parameters. ApplyBuff then records the owning
 * buff that derived hooks read, so Init and ApplyBuff must both run before any hook that uses
 * paramss or buff. Each hook is virtual with a neutral default: no action, HP passed through
 * unchanged, buff addition accepted, skill not resisted, or an empty hurt result. A subclass
 * overrides only the events it reacts to. Protected helpers revive an actor, refresh turn order
 * after a distance change, pick a random living actor and play a buff's configured visual through
 * the battle coroutine runner.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Battle
{
    /// <summary>
    /// basic effect 抽象基类
    /// </summary>
    abstract class AbsBasicEffect : IBasicEffect
    {
        protected BasicEffectType type;
        protected int id;
        protected TDStruct.BasicEffect cfg;
        /// <summary>
        /// Integer parameters whose meaning each subclass defines by index; subclasses index it
        /// directly, so the config must supply as many entries as the subclass reads.
        /// </summary>
        protected int[] paramss;
        /// <summary>
        /// Owning buff, set by ApplyBuff; it stays null until then, so hooks that read it depend on
        /// ApplyBuff having run.
        /// </summary>
        protected IBattleBuff buff;
        public TDStruct.BasicEffect CfgBasicEffect
        {
            get
            {
                return cfg;
            }
        }
        public int ID { get { return id; } }
        public BasicEffectType Type { get { return type; } }
        /// <summary>
        /// Returns a copy, so callers cannot alter the stored parameters through this property.
        /// </summary>
        public int[] Paramss { get { return paramss.Clone() as int[]; } }

        public virtual void Init(int id, TDStruct.BasicEffect cfg, int[] paramss)
        {
            this.id = id;
            this.cfg = cfg;
            type = (BasicEffectType)cfg.Type;
            // The caller's array reference is kept rather than copied, so later changes to that
            // array show up here.
            this.paramss = paramss;
        }

        public virtual void ApplyBuff(IBattleBuff buff)
        {
            this.buff = buff;
        }

        public virtual void OnDisApplyBuff(IBattleBuff buff)
        {
        }

        public virtual void OnBeforApplySkill(VOSkill voSkill, IBattleActor releaser, IBattleActor target, int targetCount)
        {
        }

        public virtual void OnAfterApplySkill(VOSkill voSkill, IBattleActor releaser, IBattleActor target, int targetCount, CaculateHurtResult result)
        {
        }
        public virtual CaculateHurtResult ApplySkill(VOSkill voSkill, IBattleActor releaser, IBattleActor target, int targetCount, int hurt_duration)
        {
            return new CaculateHurtResult();
        }

        public virtual void OnConfirmSkill(ref VOSkill voSkill, ref IBattleActor releaser, ref IBattleActor clickTarget, ref List<IBattleActor> targets)
        {
        }

        public virtual void OnTargetHurt(VOSkill voSkill, IBattleActor releaser, IBattleActor target)
        {
        }

        public virtual void OnAnyActorDie(VOSkill voSkill, IBattleActor releaser, IBattleActor target)
        {
        }

        public virtual void OnAnyAfterSkill(VOSkill voSkill, CaculateHurtResult hurtResult, IBattleActor releaser, IBattleActor target)
        {
        }

        /// <summary>
        /// Damage hooks receive the HP about to be lost and return the amount actually to apply;
        /// the default leaves it unchanged.
        /// </summary>
        public virtual Fix64 OnAttackHP(Fix64 willLostHP, IBattleActor releaser)
        {
            return willLostHP;
        }

        public virtual Fix64 OnSputterHP(Fix64 willLostHP, IBattleActor releaser)
        {
            return willLostHP;
        }

        /// <summary>
        /// Returning false rejects the incoming buff; the default accepts every buff.
        /// </summary>
        public virtual bool OnAddBuff(TDStruct.BattleSkillBuff buffAdd)
        {
            return true;
        }

        public virtual void OnTurnStart(IBattleBuff buff)
        {
        }

        public virtual void OnTurnEnd(IBattleBuff buff)
        {
        }

        public virtual void OnAnyTurnEnd(IBattleBuff buff, IBattleActor releaser)
        {
        }

        public virtual bool IsResistSkillEffect(IBattleBuff buff, int basicEffecType)
        {
            return false;
        }

        public virtual void OnSkillHP(Fix64 skillLostHp, IBattleActor releaser)
        {
        }

        /// <summary>
        /// Sets the target's HP to percent of the releaser's max HP, scaled up by the target's
        /// heal-received rate, then resets its hurt animations, state and turn order. Example:
        /// releaser hpMax 1000, percent equal to half of rate_denominator and a heal rate of 0.2
        /// give 500 × 1.2 = 600.
        /// </summary>
        protected void Relive(int percent, IBattleActor releaser, IBattleActor target)
        {
            Fix64 percentFix64 = Fix64.c(percent) / BattleFormula.rate_denominator;
            Fix64 rateAdd = BattleFormula.CaculateChangeAttRated(target, NetProtocal.e_attr_type.add_beheal_rate);
            Fix64 hpTotal = releaser.VOBattleActor.hpMax * percentFix64;
            hpTotal *= (Fix64.One + rateAdd);
            // HP is assigned, not added, so whatever HP the target had is replaced.
            target.VOBattleActor.hp = Fix64.c((int)hpTotal);

            BattleHurtsControl.instance.ClearTargetHurtAnimats(target);
            target.SwitchState(ActorStateType.Idle);

            BattleEffecControl.instance.TextBloodToTarget(target, hpTotal);
            // The revived actor is put back into the turn order so it can act again.
            BattleOrderControl.instance.AddActor(target);
            UnityEngine.Debug.LogWarningFormat("Target Reborn:{0} percent:{1} rate:{2} hp:{3}", target.BattleID, percentFix64.RawValue, rateAdd.RawValue, hpTotal.RawValue);
        }

        /// <summary>
        /// The target's time is reset before the release order is recalculated, and the UI order is
        /// redrawn last so that it shows the new order.
        /// </summary>
        protected void ChangeDis(IBattleActor target)
        {
            BattleOrderControl.instance.ResetTimeByDis(target);
            BattleOrderControl.instance.CaculaterReleaseOrders();
            BattleOrderControl.instance.UpdateUIOrder();
        }

        /// <summary>
        /// Returns a random living actor from the given actor's side, or null when that side has
        /// none alive; ReliveAndAttack passes its releaser here.
        /// </summary>
        protected IBattleActor PickTarget(IBattleActor target)
        {
            List<IBattleActor> beforeTargets = BattleActorControl.instance.GetSideAliveActors(target.VOBattleActor.side);
            if (beforeTargets.Count <= 0)
            {
                return null;
            }
            return BattleTargetControl.instance.AutoPickSingleTarget(null, SkillAutoPickType.Random, beforeTargets);
        }

        /// <summary>
        /// Nothing is played while the battle is loading, or when the asset name is null, empty or
        /// the text "null".
        /// </summary>
        public static void AffectEffect(TDStruct.BattleSkillBuff CfgBattleBuff, IBattleActor target)
        {
            if (BattleManager.instance.IsLoading()) { return; }
            string ab = CfgBattleBuff.Affect_ab;
            if (ab == "null" || ab == null || ab == string.Empty) { return; }
            BindPointType bindPointType = (BindPointType)CfgBattleBuff.Affect_ab_node;
            BattleCoroutControl.instance.Start(AffectAnim(ab, target, bindPointType));
        }

        /// <summary>
        /// Affect_ex_type 1 shows the buff's name as skill talk on the target, and 2 plays the
        /// configured visual as AffectEffect does; other values do nothing.
        /// </summary>
        protected void AffectEx(IBattleBuff buff, IBattleActor target)
        {
            if (BattleManager.instance.IsLoading()) { return; }
            if (buff.CfgBattleBuff.Affect_ex_type == 1)
            {
                BattleUIControl.instance.SkillTalk(buff.CfgBattleBuff.Name, 0, 1500, target);
            } else if (buff.CfgBattleBuff.Affect_ex_type == 2)
            {
                string ab = buff.CfgBattleBuff.Affect_ab;
                if (ab == "null" || ab == null || ab == string.Empty) { return; }
                BindPointType bp = (BindPointType)buff.CfgBattleBuff.Affect_ab_node;
                BattleCoroutControl.instance.Start(AffectAnim(ab, target, bp));
            }
        }

        /// <summary>
        /// Attaches the visual at the bind point, waits BattleWait(2000) and then removes the same
        /// object.
        /// </summary>
        private static IEnumerator AffectAnim(string ab, IBattleActor target, BindPointType bp)
        {
            GameObject go = target.AddBindWorldPosEffect(ab, bp, false);
            // A failed load gives null, and there is nothing to remove later.
            if (go == null)
            {
                yield break;
            }
            yield return new BattleWait(2000);
            target.RemoveBindWorldPosEffect(go);
        }
    }
}
