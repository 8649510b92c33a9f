/*
 * Base class for the turn states of a battle. Every hook is an empty virtual method, so a subclass
 * overrides only the events it reacts to and the others do nothing. Each state keeps the
 * BattleTurn it was built with and calls back into it to change state or to confirm a skill. It
 * also supplies a shared automatic skill release, plus a countdown that estimates server time from
 * the client clock and pushes the remaining seconds to the battle UI.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Battle
{
    abstract class AbsBattleTurnState : IBattleTurnState, IBattleTurnStatePVP
    {
        protected BattleTurn battleTurn;
        public AbsBattleTurnState(BattleTurn battleTurn)
        {
            this.battleTurn = battleTurn;
        }
        /// <summary>
        /// 进入状态
        /// </summary>
        public virtual void Enter()
        {
        }

        /// <summary>
        /// 退出状态
        /// </summary>
        public virtual void Exit() { }

        /// <summary>
        /// 转为全手动
        /// </summary>
        public virtual void SwitchAuto() { }

        /// <summary>
        /// 切换技能
        /// </summary>
        /// <param name="voSkill"></param>
        public virtual void SwitchSkill(VOSkill voSkill) { }

        /// <summary>
        /// 确认技能释放
        /// 逻辑处理
        /// </summary>
        /// <param name="voSkill"></param>
        /// <returns></returns>
        public virtual void ConfirmSkill(VOSkill voSkill, IBattleActor releaser, IBattleActor clickTarget, List<IBattleActor> targets) { }

        /// <summary>
        /// Picks the releaser's priority skill against the turn's focus target. Heal skills choose
        /// targets by HP percent and all other skills choose randomly. The first selected target
        /// becomes the main target, so the selection must not be empty. The turn switches to Attack
        /// before ConfirmSkill is called on it.
        /// </summary>
        protected virtual void ReleaseAuto(IBattleActor releaser)
        {
            VOSkill skill = Singleton<BattleSkillControl>.instance.GetPrioritySkill(releaser, battleTurn.currentFocusTarget);

            SkillAutoPickType skillType = SkillAutoPickType.Random;
            if (Singleton<BattleSkillControl>.instance.IsHealSkill(skill))
            {
                skillType = SkillAutoPickType.HPPercent;
            }
            List<IBattleActor> selectTargets = Singleton<BattleSkillControl>.instance.AutoSelectTarget(skill, skillType, releaser, battleTurn.currentFocusTarget);
            //执行攻击
            releaser.VOBattleActor.mainTarget = selectTargets[0];
            battleTurn.SwitchState(BattleTurnStateType.Attack);
            battleTurn.ConfirmSkill(skill, releaser, selectTargets[0], selectTargets);
        }

        public virtual void Clear()
        {
        }

        /// <summary>
        /// Sends 0 to the countdown display before stopping the timer.
        /// </summary>
        protected void StopCountDown()
        {
            GlobalFunction.SendNotification(ENotificationIDs.ui_battlemain_countdown, 0);
            Singleton<TimerManager>.instance.StopTimer(countDownTimerId);
        }
        protected int countDownTimerId;

        /// <summary>
        /// 倒计时结束时间，单位ms
        /// </summary>
        protected long countDownFinishTime;
        /// <summary>
        /// Every 0.5 s, estimates server time as serverTime plus the client time elapsed since
        /// clientTime. For example, serverTime 100000, clientTime 5000 and an unscaled time of 7.2
        /// s give 102200; a finish time of 110000 then sends 7 whole seconds (7800 ms truncated).
        /// Once past the finish time, the timer stops itself.
        /// </summary>
        protected void StartCountDown()
        {
            countDownTimerId = Singleton<TimerManager>.instance.AddLoopTimerAction(0.5f, (a) =>
            {
                long finishTime = countDownFinishTime;
                BattleInfo battleInfo = BattleManager.instance.BattleInfo;
                long clientCurrentTime = (long)(Time.unscaledTime * 1000);
                long diffTime = clientCurrentTime - battleInfo.clientTime;
                long serverCurrentTime = battleInfo.serverTime + diffTime;
                if (serverCurrentTime > finishTime)
                {
                    //计时器结束
                    StopCountDown();
                }
                else
                {
                    int restTime = (int)(finishTime - serverCurrentTime) / 1000;
                    GlobalFunction.SendNotification(ENotificationIDs.ui_battlemain_countdown, restTime);
                }
            });
        }

        public virtual void OnPVPBattleCommand(VOBattleCommand voBattleCommand)
        {
        }

        public virtual void OnPVPServerStateChange(NetProtocal.e_pvp_state state, NetProtocal.e_pvp_turn_state turn_state)
        {
        }
        /// <summary>
        /// The countdown tick reads this field on every call, so a later finish time takes effect
        /// without restarting the timer.
        /// </summary>
        public virtual void OnPVPServerStateWillFinish(long finishTime)
        {
            countDownFinishTime = finishTime;
        }
    }
}
