/*
 * Holds one battle turn as a state machine. Every state object is built once with a back reference
 * to this turn, and SwitchState exits the current state before entering the next. Skill choice,
 * confirmation, auto mode and PVP commands are forwarded to whichever state is current, so a state
 * must have been entered first. The turn also runs focus-target picking on right-side actors
 * through BattleSelecControl, keeping the chosen actor in currentFocusTarget and its selected hint
 * in step.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Battle{
	/// <summary>
	/// 战斗回合
	/// </summary>
    class BattleTurn
    {
        /// <summary>
        /// There is one instance per state type, reused on every switch, so any fields a state
        /// keeps persist across turns until Clear.
        /// </summary>
        Dictionary<BattleTurnStateType, IBattleTurnState> states;
        public IBattleTurnState battleTurnStateCurrent;
        // 回合的集火目标
        public IBattleActor currentFocusTarget { get; private set; }
        /// <summary>
        /// The actor taking the current turn; the over state reads it to reset speed, cut skill
        /// cooldowns and clear its mainTarget.
        /// </summary>
        public IBattleActor CurrentReleaser { get; set; }
        public BattleTurn()
        {
            InitStates();
        }
        // 初始化states状态机
        void InitStates(){
            states = new Dictionary<BattleTurnStateType, IBattleTurnState>();
            states[BattleTurnStateType.Start] = new BattleTurnStateStart(this);
            states[BattleTurnStateType.Select]  = new BattleTurnStateSelect(this);
            states[BattleTurnStateType.AutoSelect] = new BattleTurnStateAutoSelect(this);
            states[BattleTurnStateType.AutoAttack] = new BattleTurnStateAutoAttack(this);
            states[BattleTurnStateType.Attack]  = new BattleTurnStateAttack(this);
            states[BattleTurnStateType.Over] = new BattleTurnStateOver(this);

            states[BattleTurnStateType.PVP_Start] = new BattleTurnStatePVPStart(this);
			states[BattleTurnStateType.PVP_Select] = new BattleTurnStatePVPSelect(this);
			states[BattleTurnStateType.PVP_Select_Wait] = new BattleTurnStatePVPSelectWait(this);
            states[BattleTurnStateType.PVP_Attack] = new BattleTurnStatePVPAttack(this);
            states[BattleTurnStateType.PVP_Over] = new BattleTurnStatePVPOver(this);

            states[BattleTurnStateType.Record_Attack] = new BattleTurnStateRecordAttack(this);        }

        /// <summary>
        /// 开始选择流程:默认流程，以一个角色为中心，战斗正常的流程
        /// </summary>
        /// <param name="stateType">State type.</param>
        public void SwitchState(BattleTurnStateType stateType)
        {
            // The current state is null only before the first switch or after Clear, and that is
            // when no Exit is run.
            if (battleTurnStateCurrent != null)
            {
                battleTurnStateCurrent.Exit();
            }
            // A type missing from the dictionary throws KeyNotFoundException. Enter may itself
            // call SwitchState, as the auto-attack state does, so the new state can already be
            // replaced when this returns.
            battleTurnStateCurrent = states[stateType];
            battleTurnStateCurrent.Enter();
        }

        // 根据选择的技能进入相应的状态
        public void SwitchSkill(VOSkill voSkill)
        {
            battleTurnStateCurrent.SwitchSkill(voSkill);
        }

        public void ConfirmSkill(VOSkill voSkill, IBattleActor releaser, IBattleActor clickTarget, List<IBattleActor> targets)
        {
            battleTurnStateCurrent.ConfirmSkill(voSkill, releaser, clickTarget, targets);
        }

        public void SwitchToAuto(bool autoBattle)
        {
            battleTurnStateCurrent.SwitchAuto();
        }
        // 重置对某个对象的攻击开关
        void SwitchFocusAttack(bool autoBattle)
        {
            if (autoBattle)
            {
                StartFocusAttack();
            }
            else
            {
                EndFocusAttack();
            }
        }

        void StartFocusAttack()
        {
            // Tagging the right side makes those actors the only hits BattleSelecControl will
            // report.
            var rightTeams = Singleton<BattleActorControl>.instance.GetSideActors(BattleSideType.Right);
            BattleHelper.SetTargetsTag(rightTeams, BattleConsts.TAG_FOR_SELECT);
            Singleton<BattleSelecControl>.instance.Begin(Singleton<BattleUIControl>.instance.BattleMainRayCaster, BattleConsts.TAG_FOR_SELECT);
            Singleton<BattleSelecControl>.instance.targetSelectEvent += OnTargetSelectHint;
            Singleton<BattleSelecControl>.instance.targetSelectedEvent += OnTargetSelected;
            // Re-shows the hint for a focus target kept from an earlier session.
            HintFocusTarget(currentFocusTarget, true);
        }

        /// <summary>
        /// Hides the previous actor's hint and records the hovered actor as the focus, without
        /// showing a hint for it.
        /// </summary>
        void OnTargetSelectHint(GameObject gameObject)
        {
            if (currentFocusTarget != null)
            {
                currentFocusTarget.ShowSelectedHint(false);
            }
            currentFocusTarget = Singleton<BattleActorControl>.instance.TryGetActorByGameObject(gameObject);
        }

        void OnTargetSelected(GameObject gameObject)
        {
            var lastFocusTarget = currentFocusTarget;
            currentFocusTarget = Singleton<BattleActorControl>.instance.TryGetActorByGameObject(gameObject);
            // Choosing the actor that is already the focus toggles focus off; choosing any other
            // actor moves the hint to it.
            if (lastFocusTarget == currentFocusTarget)
            {
                HintFocusTarget(currentFocusTarget, false);
                currentFocusTarget = null;
            }
            else
            {
                HintFocusTarget(lastFocusTarget, false);
                HintFocusTarget(currentFocusTarget, true);
            }
        }

        /// <summary>
        /// Unsubscribes before End so that no event reaches this turn after selection stops; the
        /// focus target itself is kept.
        /// </summary>
        void EndFocusAttack()
        {
            Singleton<BattleSelecControl>.instance.targetSelectEvent -= OnTargetSelectHint;
            Singleton<BattleSelecControl>.instance.targetSelectedEvent -= OnTargetSelected;
            Singleton<BattleSelecControl>.instance.End();
            HintFocusTarget(currentFocusTarget, false);
        }
        void HintFocusTarget(IBattleActor target, bool isShow)
        {
            // Null targets and dead actors (hp at or below zero) get no hint change.
            if (target != null && target.VOBattleActor.hp > Fix64.Zero)
            {
                target.ShowSelectedHint(isShow);
            }
        }

        // pvp 战报处理 
		public void OnPVPBattleCommand(VOBattleCommand voBattleCommand)
        {
			battleTurnStateCurrent.OnPVPBattleCommand(voBattleCommand);
        }

        /// <summary>
        /// 战报播放结束后(或者超时)，用正确的状态覆盖客户端状态
        /// </summary>
        /// <param name="state"></param>
        /// <param name="turn_state"></param>
		public void OnPVPServerStateChange(NetProtocal.e_pvp_state state, NetProtocal.e_pvp_turn_state turn_state)
        {
            // Only turn_state picks the new state; state is used only in the error log.
            // lib_pvp_turn_state_none leaves the current state running, and no server state here
            // leads to PVP_Select_Wait.
            switch (turn_state)
            {
            case NetProtocal.e_pvp_turn_state.lib_pvp_turn_state_start:
                SwitchState(BattleTurnStateType.PVP_Start);
                break;
            case NetProtocal.e_pvp_turn_state.lib_pvp_turn_state_select:
                SwitchState(BattleTurnStateType.PVP_Select);
                break;
            case NetProtocal.e_pvp_turn_state.lib_pvp_turn_state_attack:
                SwitchState(BattleTurnStateType.PVP_Attack);
                break;
            case NetProtocal.e_pvp_turn_state.lib_record_turn_state_attack:
                SwitchState(BattleTurnStateType.Record_Attack);
                break;
            case NetProtocal.e_pvp_turn_state.lib_pvp_turn_state_over:
                SwitchState(BattleTurnStateType.PVP_Over);
                break;
            case NetProtocal.e_pvp_turn_state.lib_pvp_turn_state_none:
                break;
            default:
                Debug.LogErrorFormat("Unknow pvp server state:{0} turn_state:{1}", state, turn_state);
                break;
            }
        }

        public void OnPVPServerStateWillFinish(long finishTime)
        {
            battleTurnStateCurrent.OnPVPServerStateWillFinish(finishTime);
        }
        
        public void Rest()
        {
        }

        public void Clear()
        {
            // Each state cleans up after itself first; the current state gets no Exit call and is
            // simply dropped.
            foreach (KeyValuePair<BattleTurnStateType, IBattleTurnState> kv in states)
            {
                kv.Value.Clear();
            }
            currentFocusTarget = null;
            battleTurnStateCurrent = null;
            CurrentReleaser = null;
        }
    }
}
