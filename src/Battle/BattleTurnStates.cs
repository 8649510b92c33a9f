/*
 * Turn states for the end of a turn: the attack state runs a confirmed skill, the auto-attack and
 * auto-select states start a release without player input, and the over state wraps the turn up. A
 * skill flows from ConfirmSkill into a BattleSkill coroutine plus a timer coroutine. When the
 * timer fires, the skill is forced to finish and the turn moves to Over. Over resets the
 * releaser's speed and cooldowns and runs the turn-over hooks. It then checks the battle's end
 * rules and either changes the battle state or starts the next turn.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;
using System;

namespace Battle
{
    /// <summary>
    /// Battle turn state attack.
    /// 战斗攻击状态
    /// </summary>
    class BattleTurnStateAttack : AbsBattleTurnState
    {
        public BattleTurnStateAttack(BattleTurn battleTurn):base(battleTurn)
        {
        }
        /// <summary>
        /// Handles of the skill coroutine and of the timer that ends it, kept so both can be
        /// stopped early.
        /// </summary>
        Coroutine coroutineSkill;
        Coroutine coroutineComplete;
        /// <summary>
        /// Actors moved to the BattleBg layer for the current skill; SetActorToFront returns them
        /// to Default.
        /// </summary>
        List<IBattleActor> currentBackActors;

        System.Collections.IEnumerator enumeratorSkill;
        IBattleSkill currentSkill;
        public override void Enter ()
        {
			HideBattleUI();
        }

        private void HideBattleUI()
        {
        }

        private void SetActorToFront()
        {
            if (currentBackActors == null || currentBackActors.Count <= 0)
                return;
            BattleHelper.SetLayerRecursively(LayerType.Default, currentBackActors);
        }

        /// <summary>
        /// 释放技能前,有可能需要把前面几排单位设成另一个层次
        /// </summary>
        /// <param name="voSkill"></param>
        /// <param name="targets"></param>
        private void SetActorToBackground(VOSkill voSkill, List<IBattleActor> targets)
        {
            // A Fix_intersection of zero means the skill needs no actors moved behind it.
            if (voSkill.cfgSkillEx.Fix_intersection ==0)
                return;
            if (targets.Count <= 0)
                return;
            // 只以第一个目标来算，需求上没要求做成遮罩
            var poses = Singleton<BattleSceneControl>.instance.GetFrontTopPos(targets[0].VOBattleActor.posIndex, targets[0].VOBattleActor.side);
            // Stored in a field so the same actors are restored when the skill finishes or the
            // state exits.
            currentBackActors = Singleton<BattleActorControl>.instance.GetActorByPoses(poses, targets[0].VOBattleActor.side);
            if (currentBackActors == null || currentBackActors.Count <= 0)
                return;
            BattleHelper.SetLayerRecursively(LayerType.BattleBg, currentBackActors);
        }

        public override void ConfirmSkill(VOSkill voSkill, IBattleActor releaser, IBattleActor clickTarget, List<IBattleActor> targets)
        {
            SetActorToBackground(voSkill, targets);
            Singleton<BattleHurtsControl>.instance.ClearTargetHurtAnimats(releaser);
            // Buffs receive every argument by ref and may replace the skill, releaser, click
            // target or target list before anything below uses them.
            Singleton<BattleBuffsControl>.instance.OnConfirmSkill(ref voSkill,ref releaser, ref clickTarget, ref targets);
            // Only left-side releasers pay the skill's Energy cost. The flag is set back to true
            // after every confirmation, so a caller that clears it waives the cost for that one
            // release only.
            if (releaser.VOBattleActor.side == BattleSideType.Left && voSkill.isReduceLinghuo)
            {
                Singleton<BattleLinghControl>.instance.ChangeLinghuo(-voSkill.cfgSkill.Energy);
            }
            voSkill.isReduceLinghuo = true;

            currentSkill = new BattleSkill();
            // The skill gets its own copy of the target list, so later edits to the caller's list
            // do not reach it.
            enumeratorSkill = currentSkill.ReleaseSkill(voSkill, releaser, targets.ToList());
            coroutineSkill = Singleton<BattleCoroutControl>.instance.Start(enumeratorSkill);
            // The skill ends by time, not by its coroutine finishing: after
            // GetSkillReleaseDuration the timer forces completion and moves the turn to Over.
            coroutineComplete = Singleton<BattleCoroutControl>.instance.Start(WaitForSkillComplete(voSkill));
        }

        IEnumerator WaitForSkillComplete(VOSkill voSkill)
        {
            int duration = Singleton<BattleSkillControl>.instance.GetSkillReleaseDuration(voSkill);
            yield return new BattleWait(duration);
            ForceFinishSkill();
            battleTurn.SwitchState(BattleTurnStateType.Over);
        }

        /// <summary>
        /// 强制清空所有技能相关效果
        /// </summary>
        void ForceFinishSkill()
        {
            if (currentSkill != null) {
                // The driving coroutines are stopped first, so nothing advances them while the
                // enumerators are pushed to completion below.
                Singleton<BattleCoroutControl>.instance.Stop(this.coroutineSkill);
                this.StopAllSkillCorotines(this.currentSkill);
                BattleHelper.ForceCompleteEnumerator(this.enumeratorSkill);
                BattleHelper.ForceCompleteEnumerator(this.currentSkill.EnumeratorBullets);
                BattleHelper.ForceCompleteEnumerator(this.currentSkill.EnumeratorHurts);
                BattleHelper.ForceCompleteEnumerator(this.currentSkill.EnumeratorSkillTarget);
                BattleHelper.ForceCompleteEnumerator(this.currentSkill.EnumeratorOthers);
                if (!this.currentSkill.IsHurtComplete) {
                    Debug.LogErrorFormat("-------------------- skill: not complete --------------", currentSkill.IsHurtComplete);
                }
                // Emptying the list keeps a later Stop pass from touching the coroutines of a
                // finished skill.
                this.currentSkill.Coroutines.Clear();
            }
            this.SetActorToFront();
        }

        void StopAllSkillCorotines(IBattleSkill currentSkill) {
            for (int i = 0; i < currentSkill.Coroutines.Count; ++i) {
                Singleton<BattleCoroutControl>.instance.Stop(currentSkill.Coroutines[i]);
            }
        }

        public override void Clear()
        {
            ForceFinishSkill();
            // Stopping the timer keeps WaitForSkillComplete from switching the turn to Over after
            // Clear.
            if (coroutineComplete != null)
            {
                Singleton<BattleCoroutControl>.instance.Stop(coroutineComplete);
            }
            coroutineSkill = null; 
            coroutineComplete = null;
            enumeratorSkill = null;
            currentBackActors = null;
        }

        public override void Exit()
        {
            SetActorToFront();
        }
    }

    // NPC自动技能释放
    class BattleTurnStateAutoAttack : AbsBattleTurnState
    {
        public BattleTurnStateAutoAttack(BattleTurn battleTurn)
            : base(battleTurn)
        {
        }


        public override void Enter()
        {
            Debug.LogWarning("Enter State Auto Attack!");

            var turnAutoAttack = BattleManager.instance.NextTurnAutoAttack;
            AbsBasicEffect.AffectEffect(turnAutoAttack.CfgBattleBuff, turnAutoAttack.Releaser);
            var list = new List<IBattleActor>() { turnAutoAttack.Target };
            // mainTarget is set on the turn's CurrentReleaser, while the effect and skill below
            // use the auto-attack's own Releaser.
            battleTurn.CurrentReleaser.VOBattleActor.mainTarget = turnAutoAttack.Target;
            // The switch must come first: ConfirmSkill is forwarded to the current state, so only
            // after the switch does the Attack state release the skill.
            battleTurn.SwitchState(BattleTurnStateType.Attack);
            battleTurn.ConfirmSkill(turnAutoAttack.VoSkill, turnAutoAttack.Releaser, turnAutoAttack.Target, list);
        }
    }

    class BattleTurnStateAutoSelect : AbsBattleTurnState
    {
        public BattleTurnStateAutoSelect(BattleTurn battleTurn)
            : base(battleTurn)
        {
        }

        public override void Enter()
        {
            ReleaseAuto(battleTurn.CurrentReleaser);
        }
    }

    // 结束状态：检测战斗是否结束
    class BattleTurnStateOver : AbsBattleTurnState
    {
        private static Dictionary<BattleOverRule, IBattleOverReason> BattleOverReasonsAll =
    new Dictionary<BattleOverRule, IBattleOverReason>()
    {
        { BattleOverRule.LEFT_OR_RIGHT_DIE, new BattleOverWhyAllDead()},
        { BattleOverRule.MAX_TURNS, new BattleOverWhyReachLimitTurn()},
        { BattleOverRule.NPC_DIE, new BattleOverWhyNpcDead()},
    };
        public BattleTurnStateOver(BattleTurn battleTurn)
            : base(battleTurn)
        {
        }

        public static List<IBattleOverReason> GetBattleOverReasons(int battleOverRule)
        {
            var results = new List<IBattleOverReason>();
            
            // Each of the low eight bits is tested on its own, and the masked value is looked up
            // as a rule in ascending bit order. Example: battleOverRule 5 leads to lookups of rule
            // values 1 and 4, and unset bits look up the value 0.
            for (var shiftBy = 0; shiftBy < 8; shiftBy++)
            {
                var bit = 1 << shiftBy;
                var rule = (BattleOverRule)(battleOverRule & bit);
                if (BattleOverReasonsAll.ContainsKey(rule))
                {
                    results.Add(BattleOverReasonsAll[rule]);
                }
            }

            return results;
        }

        public override void Enter()
        {
            // ResetSpeed must run before CheckAutoAttack, because CheckAutoAttack can clear the
            // NextTurnAutoAttack that ResetSpeed reads.
            ResetSpeed();
            Singleton<BattleSkillControl>.instance.ReduceSKillCDS(battleTurn.CurrentReleaser);
            CheckAutoAttack();

            Singleton<BattleCoroutControl>.instance.Start(WaitForOver());
        }

        private void ResetSpeed()
        {
            var turnAutoAttack = BattleManager.instance.NextTurnAutoAttack;
            // Speed is left alone while a planned auto-attack has not yet run; in every other case
            // it is reset for the releaser.
            if (turnAutoAttack != null)
            {
                if (!turnAutoAttack.Excuted)
                {
                    Singleton<BattleOrderControl>.instance.AfterReleaseResetSpeed(battleTurn.CurrentReleaser);
                }

            } else
            {
                Singleton<BattleOrderControl>.instance.AfterReleaseResetSpeed(battleTurn.CurrentReleaser);
            }
        }

        IEnumerator WaitForOver()
        {
            var battleOverReasons = GetBattleOverReasons(BattleManager.instance.BattleInfo.battle_over_rules);
            for (int i = 0; i < battleOverReasons.Count; i++)
            {
                // The first rule that reports anything but None decides and ends the coroutine.
                // Left stores result 1 and leads to Win, and Right stores 0 and leads to Lose,
                // each after a wait, while Next switches at once.
                switch (battleOverReasons[i].isBattleOver(battleTurn))
                {
                    case BattleResultType.None:
                        break;
                    case BattleResultType.Next:
                        BattleManager.instance.SwitchState(BattleStateTypes.Next);
                        yield break;
                    case BattleResultType.Left:
                        BattleManager.instance.BattleInfo.result.result = 1;
                        yield return new BattleWait(1000);
                        BattleManager.instance.SwitchState(BattleStateTypes.Win);
                        yield break;
                    case BattleResultType.Right:
                        BattleManager.instance.BattleInfo.result.result = 0;
                        yield return new BattleWait(1000);
                        BattleManager.instance.SwitchState(BattleStateTypes.Lose);
                        yield break;
                }
            }

            // Reached only when every rule reports None, which includes an empty rule list.
            battleTurn.SwitchState(BattleTurnStateType.Start);            
        }
        
        public override void Exit ()
        {
            // Clears the releaser's mainTarget, including one set by the auto-attack state, and
            // sends the ended turn number in the guide notification.
            battleTurn.CurrentReleaser.VOBattleActor.mainTarget = null;
			GlobalFunction.SendNotification(ENotificationIDs.guide_sub_battle_turn_end, BattleManager.instance.TotalTurn);
            Debug.LogWarning("Battle Turn Complete!");

        }

        void CheckAutoAttack()
        {
            var turnAutoAttack = BattleManager.instance.NextTurnAutoAttack;
            // A finished auto-attack turn is consumed here and skips the buff and Linghuo
            // turn-over hooks; a normal turn, or one whose auto-attack has not run, goes through
            // them.
            if (turnAutoAttack != null && turnAutoAttack.Excuted)
            {
                // 自动回合结束
                BattleManager.instance.NextTurnAutoAttack = null;
            }
            else
            {
                Singleton<BattleBuffsControl>.instance.OnTurnOver(battleTurn.CurrentReleaser);
                Singleton<BattleLinghControl>.instance.OnTurnOver(battleTurn.CurrentReleaser);
            }
        }

        public override void Clear()
        {
            // Drops any pending auto-attack so it cannot run after Clear.
            BattleManager.instance.NextTurnAutoAttack = null;
        }

    }
}
