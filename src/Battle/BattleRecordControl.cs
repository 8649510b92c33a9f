/*
 * Replays a recorded PVP battle by feeding its saved commands, one at a time, to the current
 * battle state. Start switches the battle info to Record type and takes its command list.
 * RecordLoadComplete then runs the welcome and play states and begins TurnNext, which consumes
 * non-attack commands in a recursive loop and hands attack commands to the state, resuming only
 * when OnSkillReleaseComplete is called. For CoverTest battles the outcome goes to BattleGM,
 * either when the loading UI finishes after completion or at once on a failed check.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Game.Loading;
using NetProtocal;

namespace Battle{
	class BattleRecordControl : Singleton<BattleRecordControl>{

		private BattleInfo battleInfo;
		private List<VOBattleCommand> battleCommands;
		private int battleCommandIndex;
		bool isBattleComplete;

		int result;
		public BattleRecordControl(){
			
		}

		public void Start(BattleInfo battleInfo){
			isBattleComplete = false;
			UnityEngine.Debug.LogWarningFormat ("Start BattleRecord:{0}", battleInfo.pvp_id);
			// Restarting at index 1 makes the replay draw the BattleRandom sequence from the start
			// of the list.
			battleInfo.randomIndex = 1;
			battleInfo.recordOrgBattleType = battleInfo.battleType;
			battleInfo.battleType = BattleType.Record;
			battleCommands = battleInfo.battleCommands;
			// The recording is read only from the private battleCommands, while the battle info
			// starts again with no commands.
			battleInfo.battleCommands = new List<VOBattleCommand> ();
			this.battleInfo = battleInfo;
			GlobalFunction.SendNotification(ENotificationIDs.battle_start, battleInfo);

			// Removing first keeps a repeated Start from registering the handler twice; it is
			// added back only for CoverTest.
			Singleton<NotificationCenter>.instance.RemoveObserver (this, ENotificationIDs.loading_ui_finish, OnLoadingUIFinish);
			if (battleInfo.pvp_type == PVPType.CoverTest) {
				result = 0;
				Singleton<NotificationCenter>.instance.AddObserver (this, ENotificationIDs.loading_ui_finish, OnLoadingUIFinish);
			}
		}

		void OnLoadingUIFinish(INotification noti){
			// Loading UI events before the battle completes are ignored; the first one after
			// completion unsubscribes and reports result once.
			if (isBattleComplete) {
				isBattleComplete = false;
				Singleton<NotificationCenter>.instance.RemoveObserver (this, ENotificationIDs.loading_ui_finish, OnLoadingUIFinish);
				Singleton<BattleGM>.instance.CoverTestResult (GetCoverTestFileName(battleInfo), result);
			}
		}
			

		public void RecordLoadComplete(){
			Singleton<BattleCoroutControl>.instance.Start (InitBattleStates ());
		}


		IEnumerator InitBattleStates(){
            BattleManager.instance.SwitchState(BattleStateTypes.Record_Welcome);
			if (battleInfo.pvp_type != PVPType.CoverTest) {
				yield return new BattleWait (2000);
			}
			BattleManager.instance.SwitchState (BattleStateTypes.PVP_Play);

			yield return null;
			HideUI ();
			TurnNext ();

        }

		void HideUI(){
			GlobalFunction.SendNotification (ENotificationIDs.ui_battlemain_hide_auto);
			GlobalFunction.SendNotification (ENotificationIDs.ui_battlemain_hide_chat);
		}


		void TurnNext(){
			// A check error ends the replay with result 0 before any further command is read.
			if (BattleManager.instance.IsCheckError) {
				result = 0;
				RecordResult ();
				return;
			}
			var stateCurrent = BattleManager.instance.StateCurrent;
			if (battleCommandIndex < battleCommands.Count) {
				
                VOBattleCommand voBattleCommand = battleCommands[battleCommandIndex];
				// The index advances before the command is handled, so the recursive TurnNext
				// calls below read the next command.
				battleCommandIndex++;
                if (voBattleCommand.IsServerAuto())
				{
					stateCurrent.OnPVPServerStateChange (e_pvp_state.lib_pvp_state_play, e_pvp_turn_state.lib_pvp_turn_state_start);
					CheckDebug ();
                    stateCurrent.OnPVPServerStateChange(e_pvp_state.lib_pvp_state_play, e_pvp_turn_state.lib_pvp_turn_state_over);
					TurnNext ();
					return;
				}
				else if (voBattleCommand.gm_type != 0) {
					Singleton<BattleGM>.instance.HandleGMCommand (voBattleCommand);
					TurnNext ();
					return;
				}
                else if (voBattleCommand.next_round != 0)
				{
					stateCurrent.OnPVPServerStateChange(e_pvp_state.lib_pvp_state_next, e_pvp_turn_state.lib_pvp_turn_state_none);
					stateCurrent.OnPVPServerStateChange(e_pvp_state.lib_pvp_state_welcome, e_pvp_turn_state.lib_pvp_turn_state_none);
					stateCurrent.OnPVPServerStateChange(e_pvp_state.lib_pvp_state_play, e_pvp_turn_state.lib_pvp_turn_state_none);
					TurnNext ();
					return;
				}
                else
                { // other
					stateCurrent.OnPVPServerStateChange(e_pvp_state.lib_pvp_state_play, e_pvp_turn_state.lib_pvp_turn_state_start);
                    CheckDebug();
					stateCurrent.OnPVPServerStateChange(e_pvp_state.lib_pvp_state_play, e_pvp_turn_state.lib_pvp_turn_state_select);
                    stateCurrent.OnPVPServerStateChange(e_pvp_state.lib_pvp_state_play, e_pvp_turn_state.lib_record_turn_state_attack);
                    // No recursive call here: the replay waits until OnSkillReleaseComplete closes
                    // this turn and calls TurnNext.
                    stateCurrent.OnPVPBattleCommand(voBattleCommand);
                }
			}else{
				// Result 1 means every recorded command was consumed without a check error.
				result = 1;
				RecordResult();
			}
		}

        void RecordResult()
        {
			isBattleComplete = true;
			if (battleInfo.pvp_type == PVPType.CoverTest) {
				BattleManager.instance.SwitchState (BattleStateTypes.PVP_Over);
			} else {
				BattleManager.instance.OnPVPResult (battleInfo.pvp_result);
			}
            
        }

		public void OnSkillReleaseComplete(){
            BattleManager.instance.StateCurrent.OnPVPServerStateChange(e_pvp_state.lib_pvp_state_play, e_pvp_turn_state.lib_pvp_turn_state_over);
			TurnNext ();
		}


		public void CheckDebug(){
			if (battleInfo.debugs.Count <= 0) {
				return;
			}
            // Debug entries are indexed by turn, so turn 1 reads debugs[0].
            Singleton<BattleInfoCheckControl>.instance.CheckDebug(battleInfo.debugs[BattleManager.instance.TotalTurn - 1]);
		}

		public void OnQuit()
		{
            BattleManager.instance.SwitchState(BattleStateTypes.PVP_Over);
		}
			

		public void  OnBattleCheckFailed(BattleInfo battleInfo){
			if (battleInfo.pvp_type == PVPType.CoverTest) {
				Singleton<BattleGM>.instance.CoverTestResult (GetCoverTestFileName(battleInfo), 0);
			}
		}
			

		public string GetCoverTestFileName(BattleInfo battleInfo){
			// For pvp_id 42 this gives battle_info_1_42.bi.
			return "battle_info_1_" + battleInfo.pvp_id + ".bi";
		}


		public void Clear(){
			// Start does not reset battleCommandIndex, so a replay begins from the first command
			// only after this has run.
			battleCommandIndex = 0;
			battleCommands = null;
		}
	}
}
