/*
 * Runs one battle at a time as a state machine. Init builds the state table, subscribes to UI and
 * battle notifications and sets up the sub-controls. A battle_start notification then checks the
 * BattleInfo, resets everything through Clear and enters the first state mapped from the battle
 * type. For server-run PvP, server messages (commands, state changes, finish times, results) are
 * queued or cached while IsLoading is true and passed to the current state otherwise. After
 * loading, DoBattleCommands replays the queued commands and the cached server state so the local
 * state machine reaches the server's turn. Clear, which StartBattle runs first, releases
 * coroutines, observers and PvP caches.
 */
using UnityEngine;
using System.Collections.Generic;
using NetProtocal;
using UnityEngine.Events;

namespace Battle{


    /// <summary>
    /// 战斗管理器
    /// </summary>
    class BattleManager {
		/// <summary>
		/// Eager singleton. Init must run before any battle, because StartBattle and Clear use
		/// DummyGO, States and the observers created there.
		/// </summary>
		public static readonly BattleManager instance = new BattleManager ();

		/// <summary>
		/// pvp_type value compared by IsCoverTest and IsLoading. While BattleInfo.pvp_type equals
		/// it, IsLoading stays true, so server messages are always queued or cached.
		/// </summary>
		private const int PVP_TYPE_COVER_TEST = 102;

		private BattleManager(){}

        /// <summary>
        /// Nullable so CheckNetwork can tell that no state has been entered yet. It is written only
        /// by SwitchState.
        /// </summary>
        private BattleStateTypes? StateTypeCurrent;
		public IBattleState StateCurrent { get; private set;}
		public BattleInfo BattleInfo { get; private set;}
		public Dictionary<BattleType, List<CTrialManager.CBattleRole> > FormationDic  { get; set;}//阵型字典
		internal GameObject DummyGO { get; private set;}
		internal DummyMonob DummyMono { get; private set;}
		private Dictionary<BattleStateTypes,IBattleState> States;
		/// <summary>
		/// Gives the first state SwitchState enters for each BattleType. StartBattle indexes it
		/// directly, so a battle type with no entry throws KeyNotFoundException.
		/// </summary>
		public Dictionary<BattleType,BattleStateTypes> BattleStartStateDic;

		/// <summary>
		/// Chosen per battle by SetUI. The PvP paths call OnHideLoadUI and OnPlayerLoadingProgress
		/// on it.
		/// </summary>
		public  IBattleLoadWinLoseUI battleLoadWinLoseUI { get; private set;}	

		public bool  AutoBattle { get; private set;}	

		/// <summary>
		/// Pending auto-attack for the coming turn. AddTurnAutoAttack keeps only the
		/// highest-priority candidate, and Clear resets it to null.
		/// </summary>
		public ITurnAutoAttack NextTurnAutoAttack { get; set; }	


		/// <summary>
		/// Speed multiplier, cycled 1, 2, 3 by OnChangeSpeed and copied into Time.timeScale.
		/// </summary>
		public int SpedBattle { get; private set;}

		/// <summary>
		/// Clear calls destroy on this loader and drops the reference.
		/// </summary>
		public BattleLoader LoaderCurrent;
		public bool IsForceStop { get; private set;}

		public bool IsCheckError { get; set;}

		public int TotalTurn { get; private set;}

		/// <summary>
		/// Handle kept so Clear can stop the CheckZheDang loop.
		/// </summary>
		private Coroutine checkZheDangCorotine = null;

		/// <summary>
		/// States and the dummy object must exist before InitNotification subscribes OnBattleStart,
		/// because starting a battle reaches SwitchState and DummyGO.SetActive.
		/// </summary>
		public void Init ()
		{
			InitDatas ();
			InitDummy ();
			InitStates ();
			InitNotification ();
			InitSubControls ();
		}

		/// <summary>
		/// PvE-like types start in PVE_Init, Record in Record_Init, Dungeon and every PvP variant
		/// in PVP_Init, and the cover test in Cover_Init.
		/// </summary>
		private void InitDatas ()
		{
			SpedBattle = 1;
			FormationDic = new Dictionary<BattleType, List<CTrialManager.CBattleRole>> ();
			BattleStartStateDic = new Dictionary<BattleType, BattleStateTypes>();
			BattleStartStateDic.Add(BattleType.PVE_Battle,BattleStateTypes.PVE_Init);
			BattleStartStateDic.Add(BattleType.Trial_Battle,BattleStateTypes.PVE_Init);
			BattleStartStateDic.Add(BattleType.Wonderland_Battle,BattleStateTypes.PVE_Init);
			BattleStartStateDic.Add(BattleType.PVE_BranchTask,BattleStateTypes.PVE_Init);
			BattleStartStateDic.Add(BattleType.Record,BattleStateTypes.Record_Init);
			BattleStartStateDic.Add(BattleType.Dungeon_Battle,BattleStateTypes.PVP_Init);
			BattleStartStateDic.Add(BattleType.PVP_Test,BattleStateTypes.PVP_Init);
			BattleStartStateDic.Add(BattleType.PVP_Offline,BattleStateTypes.PVP_Init);
			BattleStartStateDic.Add(BattleType.PVP_Online, BattleStateTypes.PVP_Init);
			BattleStartStateDic.Add(BattleType.PVP_Recast, BattleStateTypes.PVP_Init);
			BattleStartStateDic.Add(BattleType.PVP_Trial, BattleStateTypes.PVP_Init);
			BattleStartStateDic.Add(BattleType.PVP_Cover_Test ,BattleStateTypes.Cover_Init);
		}

		private void InitDummy()
		{
			// Inactive host for DummyMono. StartBattle activates it and Clear deactivates it, so
			// it is active only while a battle runs.
			DummyGO = new GameObject("[BattleManager]");
			DummyGO.SetActive(false);
			DummyMono = DummyGO.AddComponent<DummyMonob>();
			DummyMono.Init();
		}

		private void InitSubControls()
		{
			Singleton<BattleSelecControl>.instance.Init();
			Singleton<BattleActorControl>.instance.Init();
			Singleton<BattleGM>.instance.Init();
		}

		private void InitNotification()
		{
			Singleton<NotificationCenter>.instance.AddObserver(this,ENotificationIDs.battle_start,OnBattleStart);
			Singleton<NotificationCenter>.instance.AddObserver(this,ENotificationIDs.ui_battlemain_auto_fight,OnAutoFight);
			Singleton<NotificationCenter>.instance.AddObserver(this,ENotificationIDs.ui_battlemain_speed,OnChangeSpeed);
			Singleton<NotificationCenter>.instance.AddObserver(this,ENotificationIDs.ui_battlemain_quit,OnQuit);
		}
		
		/// <summary>
		/// Holds one instance per state type, reused across battles; Clear empties each state
		/// rather than creating new ones. SwitchState throws for a type that is not registered
		/// here.
		/// </summary>
		private void InitStates()
		{
			States = new Dictionary<BattleStateTypes, IBattleState>();
			States.Add(BattleStateTypes.Init,new BattleStateInit());
			States.Add(BattleStateTypes.Wait,new BattleStateWait());
			States.Add(BattleStateTypes.Play,new BattleStatePlay());
			States.Add(BattleStateTypes.Win,new BattleStateWin());
			States.Add(BattleStateTypes.Lose,new BattleStateLose());
			States.Add(BattleStateTypes.Over,new BattleStateOver());
            States.Add(BattleStateTypes.Next, new BattleStateNext());
			States.Add(BattleStateTypes.Embattle,new BattleStateEmbattle());
			States.Add(BattleStateTypes.Welcome,new BattleStateWelcome());
            States.Add(BattleStateTypes.WelcomeNPC, new BattleStateWelcomeNPC());

            //online battle
            States.Add(BattleStateTypes.Offline, new BattleStateOffline());
			States.Add(BattleStateTypes.PVE_Init, new BattleStatePVEInit());
			States.Add(BattleStateTypes.PVP_Init,new BattleStatePVPInit());
			States.Add(BattleStateTypes.PVP_Welcome,new BattleStatePVPWelcome());
			States.Add(BattleStateTypes.PVP_Play,new BattleStatePVPPlay());
			States.Add(BattleStateTypes.PVP_Win,new BattleStatePVPWin());
			States.Add(BattleStateTypes.PVP_Lose,new BattleStatePVPLose());
			States.Add(BattleStateTypes.PVP_Next,new BattleStatePVPNext());
			States.Add(BattleStateTypes.PVP_Over,new BattleStatePVPOver());
			
			States.Add(BattleStateTypes.Record_Init,new BattleStateRecordInit());
			States.Add(BattleStateTypes.Record_Welcome,new BattleStateRecordWelcome());
			States.Add(BattleStateTypes.Cover_Init,new BattleStateInitCover());
		}

		/// <summary>
		/// The old state exits before the new one enters. While Enter runs, StateCurrent already
		/// points at the new state, so a nested SwitchState from inside Enter exits that new state.
		/// Switching to the current type exits the state and enters it again.
		/// </summary>
		public void SwitchState(BattleStateTypes stateType)
		{
			if(StateCurrent != null)
			{
				StateCurrent.Exit();
			}
			this.StateTypeCurrent = stateType;
			StateCurrent = States[stateType];
			StateCurrent.Enter();
		}

		/// <summary>
		/// The body is cast with `as`, so a body of another type arrives as null and the check
		/// control decides. On a failed check no battle starts and the record control is told
		/// instead.
		/// </summary>
		private void OnBattleStart(INotification noti)
		{
			Debug.Log("Battle Started!");
			var battleInfo = noti.Body as BattleInfo;
			if(Singleton<BattleInfoCheckControl>.instance.Check(battleInfo))
			{
				StartBattle(battleInfo);
			}else
			{
				Debug.LogError(Singleton<CommonMsgConfig>.instance.GetString(1070));
				Singleton<BattleRecordControl>.instance.OnBattleCheckFailed(battleInfo);
			}
		}

		/// <summary>
		/// BattleInfo must be assigned before ChangeBattleSpeed, SetUI and
		/// RegistPVPNotificationsIfPVP, because they read or write it. SetNetworkStatusByBattleType
		/// must run before StartCheckZheDang, which reads the saved network flag.
		/// </summary>
		private void StartBattle(BattleInfo battleInfo)
		{
			SpedBattle = 1;
			Clear();
			BattleInfo = battleInfo;
			DummyGO.SetActive(true);
			SetNetworkStatusByBattleType();
			ChangeBattleSpeed(battleInfo.battleSpeed);
			SetUI();
			RegistPVPNotificationsIfPVP();
			SwitchState(BattleStartStateDic[battleInfo.battleType]);
			StartCheckZheDang();
		}

		private void StartCheckZheDang()
		{
			// Runs only for non-server battles whose environment needed the network before the
			// battle, as saved by SetNetworkStatusByBattleType.
			if(!IsServerBattle() && lastEnvirementNeedNetwork)
			{
				checkZheDangCorotine = Singleton<BattleCoroutControl>.instance.Start(CheckZheDang());
			}
		}

		private bool lastEnvirementNeedNetwork = false;


		/// <summary>
		/// Loops until stopped. On each BattleWait(500) tick it hides Main's loading object if that
		/// object is active.
		/// </summary>
		private IEnumerator<BattleWait> CheckZheDang()
		{
			while (true)
			{
				yield return new BattleWait(500);
				if (!IsServerBattle() && Main.Instance.m_loading.activeSelf)
				{
					Main.Instance.m_loading.SetActive(false);
				}
			}
		}

		/// <summary>
		/// Also copies the auto-battle flag from BattleInfo. Dungeon and PVP_Trial share one UI,
		/// and PVP_Offline and PVP_Recast share another. PvE, Record and cover-test battles get the
		/// default UI.
		/// </summary>
		private void SetUI()
		{	
			AutoBattle = BattleInfo.isAutoBattle;
			switch(BattleInfo.battleType)
			{
				case BattleType.Dungeon_Battle:
				case BattleType.PVP_Trial:
					battleLoadWinLoseUI = new BattleLoadWinLoseUIDungeon();
					break;
				case BattleType.PVP_Test:
					battleLoadWinLoseUI = new BattleLoadWinLoseUITest();
					break;
				case BattleType.PVP_Offline:
				case BattleType.PVP_Recast:
					battleLoadWinLoseUI = new BattleLoadWinLoseUIOfflinePvp();
					break;
				case BattleType.PVP_Online:
					battleLoadWinLoseUI = new BattleLoadWinLoseUIRealtimePvp();
					break;
				default:
					battleLoadWinLoseUI = new BattleLoadWinLoseUIDefault();
					break;
			}
		}

		/// <summary>
		/// The body must be a boxed bool, or the unboxing cast throws. StateCurrent is used without
		/// a null check, so this needs an active state.
		/// </summary>
		private void OnAutoFight(INotification noti)
		{
			bool isAuto = (bool)noti.Body;
			SetAutoFight(isAuto);
			StateCurrent.SwitchAutoBattle(AutoBattle);			
		}

		/// <summary>
		/// Uses message key 1071 for records and 1072 otherwise. The confirm callback reads
		/// BattleInfo.battleType again when it runs. Server PvP types ask the server to quit
		/// instead of changing state locally, records go to the record control, and every other
		/// type switches straight to Lose.
		/// </summary>
		private void OnQuit(INotification noti)
		{
			string content = string.Empty;
			switch(BattleInfo.battleType)
			{
				case BattleType.Record:
					content = Singleton<CommonMsgConfig>.instance.GetString(1071);
					break;
				default:
					content = Singleton<CommonMsgConfig>.instance.GetString(1072);
				break;
			}
			GlobalFunction.ShowBox1(content, 2, false, (MsgBoxData data)=>
				{
					switch(BattleInfo.battleType)
					{
						case BattleType.PVP_Test:
						case BattleType.Dungeon_Battle:
						case BattleType.PVP_Offline:
						case BattleType.PVP_Online:
						case BattleType.PVP_Trial:
						case BattleType.PVP_Recast:
							Proxy<PVPProxy>.Instance.c2s_pvp_quit();
						break;
						case BattleType.Record:
							Singleton<BattleRecordControl>.instance.OnQuit();
						break;
						default:
							SwitchState(BattleStateTypes.Lose);
						break;
					}
				});
		}

		/// <summary>
		/// Writes the flag through to BattleInfo as well, so it stays with the battle info object.
		/// </summary>
		public void SetAutoFight(bool isAuto)
		{
			AutoBattle = isAuto;
			BattleInfo.isAutoBattle = AutoBattle;
		}
		
		private void OnChangeSpeed(INotification noti)
		{
			// Cycles 1→2→3→1; at speed 3, or any value other than 1 or 2, the next speed is 1. In
			// server battles only the request is sent, and local speed is left to whatever comes
			// back.
			int speedNext = SpedBattle == 1 ? 2 :(SpedBattle == 2 ? 3 : 1);
			if(!IsServerBattle())
			{
				ChangeBattleSpeed(speedNext);
			}
			else
			{
				Proxy<PVPProxy>.Instance.c2s_pvp_changespeed(speedNext);
			}
		}

		/// <summary>
		/// Time.timeScale scales all Unity time, not only the battle. Clear sets it back to 1.
		/// </summary>
		public void ChangeBattleSpeed(int speed)
		{
			SpedBattle = speed;
			BattleInfo.battleSpeed = speed;
			GlobalFunction.SendNotification(ENotificationIDs.ui_battlemain_change_sped,SpedBattle);
			Time.timeScale = SpedBattle;
		}
		

		/// <summary>
		/// Pre-increment means the first call after Clear reports round 1. The maximum turn count
		/// is resent on every call.
		/// </summary>
		public void AddTurn()
		{
			GlobalFunction.SendNotification(ENotificationIDs.ui_battlemain_set_round_max, this.BattleInfo.max_turns);
			GlobalFunction.SendNotification(ENotificationIDs.ui_battlemain_set_round,++TotalTurn);	
		}

		/// <summary>
		/// Ties go to the newer candidate, and with nothing pending the threshold is -1. The winner
		/// keeps its own isReduceLinghuo value and the loser is forced to true. Example: pending
		/// priority 5 with flag false, then a new priority 3 arrives → the new one is dropped with
		/// its flag set to true, and the pending one keeps false.
		/// </summary>
		public void AddTurnAutoAttack(ITurnAutoAttack TurnAutoAttack)
		{
			var priority = TurnAutoAttack.Priority;
			var pirorityNext = NextTurnAutoAttack == null ? -1 : NextTurnAutoAttack.Priority;

			if(priority >= pirorityNext)
			{
				var isReduceLinghuoCurrent = TurnAutoAttack.VoSkill.isReduceLinghuo;
				if(NextTurnAutoAttack != null)
				{
					NextTurnAutoAttack.VoSkill.isReduceLinghuo = true;
				}
				NextTurnAutoAttack = TurnAutoAttack;
				NextTurnAutoAttack.VoSkill.isReduceLinghuo = isReduceLinghuoCurrent;
			}else
			{
				var isReduceLinghuoNext = NextTurnAutoAttack.VoSkill.isReduceLinghuo;
				TurnAutoAttack.VoSkill.isReduceLinghuo = true;
				NextTurnAutoAttack.VoSkill.isReduceLinghuo = isReduceLinghuoNext;
			}
	
			// Logs whichever attack is pending after the comparison.
			Debug.LogWarningFormat("------ AddTurnAutoAttack BID:{0} SkillId:{1}, IsReduce:{2}", NextTurnAutoAttack.Releaser.BattleID,NextTurnAutoAttack.VoSkill.id,NextTurnAutoAttack.VoSkill.isReduceLinghuo);
		}

		public void PlayBgMusic()
		{
			Singleton<BattleSceneControl>.instance.PlayerBGMusic(BattleInfo);
		}

		public bool IsCoverTest()
		{
			return BattleInfo.pvp_type == PVP_TYPE_COVER_TEST;
		}

		/// <summary>
		/// Does nothing when no state is active. Server battles end in PVP_Over and others in Over.
		/// IsForceStop stays true until the next Clear.
		/// </summary>
		public void ForceStop()
		{
			if(StateCurrent == null)
				return;
			IsForceStop = true;

			if(IsServerBattle())
			{
				SwitchState(BattleStateTypes.PVP_Over);
			}else
			{
				SwitchState(BattleStateTypes.Over);
			}
			
		}

		/// <summary>
		/// Leaves BattleInfo, AutoBattle and SpedBattle as they are. The per-battle CheckZheDang
		/// handle is stopped before the coroutine control is cleared, and ClearPVP stops the replay
		/// coroutine.
		/// </summary>
		public void Clear()
		{
			IsCheckError = false;
			IsForceStop = false;
			Singleton<BattleCoroutControl>.instance.Stop(checkZheDangCorotine);
			checkZheDangCorotine = null;
			Singleton<BattleCoroutControl>.instance.Clear();
			DummyGO.SetActive(false);
			TotalTurn = 0;
			Time.timeScale = 1;
			// States are reused between battles, so each one must drop its per-battle data here.
			foreach(var state in States)
			{
				state.Value.Clear();
			}
			StateCurrent = null;
			NextTurnAutoAttack = null;
			if(LoaderCurrent != null)
			{
				LoaderCurrent.destroy();
			}
			LoaderCurrent = null;
			ClearPVP();
			ClearPVPNotifications();
			Singleton<BattleInfoCheckControl>.instance.clearTurnDebugInfo();
		}

		/// <summary>
		/// Saves the login proxy's NeedNetwork and turns it off for the battle. SetNetorkStatusBack
		/// restores the saved value, and CheckPVPLoaderComplete sets it to whether the battle is
		/// server-run.
		/// </summary>
		private void SetNetworkStatusByBattleType()
		{
			lastEnvirementNeedNetwork = Proxy<LoginProxy>.Instance.NeedNetwork;
			Proxy<LoginProxy>.Instance.NeedNetwork = false;
		}

		public void SetNetorkStatusBack()
		{
			Proxy<LoginProxy>.Instance.NeedNetwork = lastEnvirementNeedNetwork;
		}

		/// <summary>
		/// Only server battles watch for network loss and main-menu requests. The CheckNetwork
		/// coroutine handle is not kept, unlike checkZheDangCorotine.
		/// </summary>
		private void RegistPVPNotificationsIfPVP()
		{
			if(!IsServerBattle())
				return;
			Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.network_closed, OnNetWorkClosed);
			Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.GO_TO_MAIN_MENU, OnGotoMainMenu);
			didNetworkClosed = false;
			Singleton<BattleCoroutControl>.instance.Start(CheckNetwork());
		}

		private  void ClearPVPNotifications()
		{
			Singleton<NotificationCenter>.instance.RemoveObserver(this, ENotificationIDs.network_closed, OnNetWorkClosed);
			Singleton<NotificationCenter>.instance.RemoveObserver(this, ENotificationIDs.GO_TO_MAIN_MENU, OnGotoMainMenu);
		}

		/// <summary>
		/// Set by OnNetWorkClosed and consumed by CheckNetwork on its next frame.
		/// </summary>
		private bool didNetworkClosed = false;
		/// <summary>
		/// Polls every frame. A closed network moves the battle to Offline only from PVP_Welcome,
		/// PVP_Next or PVP_Play; in other states the flag is consumed and ignored.
		/// </summary>
		private IEnumerator<BattleWait> CheckNetwork()
		{
			while(true)
			{
				if(didNetworkClosed)
				{
					didNetworkClosed = false;
					if(StateTypeCurrent != null)
					{
						switch(StateTypeCurrent.Value)
						{
							case BattleStateTypes.PVP_Welcome:
							case BattleStateTypes.PVP_Next:
							case BattleStateTypes.PVP_Play:
								SwitchState(BattleStateTypes.Offline);
							break;
						}
					}
				}
				yield return null;
			}
		}

		private void OnGotoMainMenu(INotification noti)
		{
			SwitchState(BattleStateTypes.PVP_Over);
		}

		private void OnNetWorkClosed(INotification noti)
		{
			didNetworkClosed = true;
			
		}

		/// <summary>
		/// One-entry caches of the latest server state and turn state received while loading.
		/// CacheServerStateChange clears and fills both together, so their first entries belong
		/// together.
		/// </summary>
		private List<e_pvp_turn_state>  cachePvPTurnStates = new List<e_pvp_turn_state>();
		private List<e_pvp_state> cachePvPStates = new List<e_pvp_state>();

		/// <summary>
		/// Replays a queued command as a finished turn. If IsServerAuto() is true, it sends start
		/// then over with no command. If only is_server_auto is 1, it sends start, attack, the
		/// command, then over, skipping select. Otherwise it sends start, select, attack, the
		/// command and over.
		/// </summary>
		private void RecastWhenLastTurnOver(VOBattleCommand bm)
		{
			Debug.LogWarningFormat("++++ battleCommand RecastTurnOver:{0} auto:{1}", bm.Index,bm.is_server_auto);

			if(bm.IsServerAuto())
			{
				StateCurrent.OnPVPServerStateChange(e_pvp_state.lib_pvp_state_play, e_pvp_turn_state.lib_pvp_turn_state_start);
				StateCurrent.OnPVPServerStateChange(e_pvp_state.lib_pvp_state_play, e_pvp_turn_state.lib_pvp_turn_state_over);
			}else if(bm.is_server_auto == 1)
			{
				StateCurrent.OnPVPServerStateChange(e_pvp_state.lib_pvp_state_play, e_pvp_turn_state.lib_pvp_turn_state_start);
				StateCurrent.OnPVPServerStateChange(e_pvp_state.lib_pvp_state_play, e_pvp_turn_state.lib_pvp_turn_state_attack);
				StateCurrent.OnPVPBattleCommand(bm);
				StateCurrent.OnPVPServerStateChange(e_pvp_state.lib_pvp_state_play, e_pvp_turn_state.lib_pvp_turn_state_over);
			}else
			{
				StateCurrent.OnPVPServerStateChange(e_pvp_state.lib_pvp_state_play, e_pvp_turn_state.lib_pvp_turn_state_start);
				StateCurrent.OnPVPServerStateChange(e_pvp_state.lib_pvp_state_play, e_pvp_turn_state.lib_pvp_turn_state_select);
				StateCurrent.OnPVPServerStateChange(e_pvp_state.lib_pvp_state_play, e_pvp_turn_state.lib_pvp_turn_state_attack);
				StateCurrent.OnPVPBattleCommand(bm);
				StateCurrent.OnPVPServerStateChange(e_pvp_state.lib_pvp_state_play, e_pvp_turn_state.lib_pvp_turn_state_over);
			}
		}

		/// <summary>
		/// Moves the state to match the cached server state: next goes to next only, and welcome
		/// passes through next first. Any other cached state does nothing.
		/// </summary>
		private void RecastWhenLastTurnNone()
		{
			var stateFirst = GetCachePVPServerStateFirst();
			switch(stateFirst)
			{
					case e_pvp_state.lib_pvp_state_next:
						StateCurrent.OnPVPServerStateChange(e_pvp_state.lib_pvp_state_next, e_pvp_turn_state.lib_pvp_turn_state_none);
					break;
					case e_pvp_state.lib_pvp_state_welcome:
						StateCurrent.OnPVPServerStateChange(e_pvp_state.lib_pvp_state_next, e_pvp_turn_state.lib_pvp_turn_state_none);
						StateCurrent.OnPVPServerStateChange(e_pvp_state.lib_pvp_state_welcome, e_pvp_turn_state.lib_pvp_turn_state_none);
					break;
			}
		}


		/// <summary>
		/// Turn index from the latest cached server state. DoBattleCommands compares it with
		/// TotalTurn + 1.
		/// </summary>
		private int lastTurnIndex;
		/// <summary>
		/// Zero means no finish time has been received.
		/// </summary>
		private long lastWillFinishTime;
		private c_pvp_result cacheBattleResult = null;
		/// <summary>
		/// False until the replay finishes or the server reports loading complete. IsLoading
		/// depends on it.
		/// </summary>
		private bool isPVPInitComplete = false;
		private Coroutine lastBattleCommandCorotine = null;
		

		/// <summary>
		/// Started by OnPVPInitComplete. With no queued commands it enters from the cached turn:
		/// for none with a nonzero state it goes to welcome; for select it goes to welcome and
		/// play, then start and select. Otherwise it enters welcome then play. It then drains the
		/// queue, merges the last command with the cached turn, applies the cached finish time and
		/// result, and tells the server loading is complete.
		/// </summary>
		private IEnumerator<BattleWait> DoBattleCommands()
		{
			BattleInfo battleInfo = this.BattleInfo;

			if (battleInfo.battleCommands.Count <= 0)
			{
				var turnState = GetCachePVPServerTurnStateFirst();
				switch(turnState)
				{
					case e_pvp_turn_state.lib_pvp_turn_state_none:
						e_pvp_state state = GetCachePVPServerStateFirst();
						if(state != 0)
						{
							SwitchState(BattleStateTypes.PVP_Welcome);
						}
					break;
					case e_pvp_turn_state.lib_pvp_turn_state_select:
						SwitchState(BattleStateTypes.PVP_Welcome);
						SwitchState(BattleStateTypes.PVP_Play);
						StateCurrent.OnPVPServerStateChange(e_pvp_state.lib_pvp_state_play,e_pvp_turn_state.lib_pvp_turn_state_start);
						StateCurrent.OnPVPServerStateChange(e_pvp_state.lib_pvp_state_play,e_pvp_turn_state.lib_pvp_turn_state_select);
					break;
					default:
					break;
				}
			}else
			{
				SwitchState(BattleStateTypes.PVP_Welcome);
				SwitchState(BattleStateTypes.PVP_Play);
			}

			while (battleInfo.battleCommands.Count > 0)
			{	
				Debug.LogWarningFormat("^^^^^^^^^^^^^(battleInfo.battleCommands.Count):{0}", battleInfo.battleCommands.Count);

				var battleCommand = battleInfo.battleCommands[0];
				// Each command is removed before it runs. Commands that arrive during the yields
				// are appended to this same list while IsLoading is still true, so this loop
				// drains them too.
				battleInfo.battleCommands.RemoveAt(0);

				// Only a final non-GM command is merged with the cached server turn. Example: with
				// three queued normal commands, the first two run as whole turns with a frame
				// between them, and the third takes this branch.
				if(battleInfo.battleCommands.Count == 0 && battleCommand.gm_type == 0)
				{
					var turnState = GetCachePVPServerTurnStateFirst();
					// A new-round command with cached turn none only goes through
					// RecastWhenLastTurnNone; the command itself is not executed. For start,
					// select or attack, the command moves through next, welcome and play, then the
					// turn phases are replayed up to the cached one.
					if(battleCommand.next_round != 0)
					{
						switch(turnState)
						{
							case e_pvp_turn_state.lib_pvp_turn_state_none:
								RecastWhenLastTurnNone();
							break;
							case e_pvp_turn_state.lib_pvp_turn_state_start:
								ExcuteBattleCommand(battleCommand);
								StateCurrent.OnPVPServerStateChange(e_pvp_state.lib_pvp_state_play, e_pvp_turn_state.lib_pvp_turn_state_start);
							break;
							case e_pvp_turn_state.lib_pvp_turn_state_select:
								ExcuteBattleCommand(battleCommand);
								StateCurrent.OnPVPServerStateChange(e_pvp_state.lib_pvp_state_play, e_pvp_turn_state.lib_pvp_turn_state_start);
								StateCurrent.OnPVPServerStateChange(e_pvp_state.lib_pvp_state_play, e_pvp_turn_state.lib_pvp_turn_state_select);
							break;
							case e_pvp_turn_state.lib_pvp_turn_state_attack:
								ExcuteBattleCommand(battleCommand);
								StateCurrent.OnPVPServerStateChange(e_pvp_state.lib_pvp_state_play, e_pvp_turn_state.lib_pvp_turn_state_start);
								StateCurrent.OnPVPServerStateChange(e_pvp_state.lib_pvp_state_play, e_pvp_turn_state.lib_pvp_turn_state_attack);
							break;
							default:
								Debug.LogErrorFormat("Unknown DoBattleCommand  next_round TurnState:{0}", turnState);
							break;

						}
					}else
					{
						// The command is replayed as a finished turn, then a new turn is opened up
						// to the cached phase. For attack, cached index 5 with TotalTurn 4 feeds
						// the command into an open start/attack turn with no over. Any other index
						// finishes the command's turn first, then opens start and attack.
						switch(turnState)
						{
							case e_pvp_turn_state.lib_pvp_turn_state_over:
								RecastWhenLastTurnOver(battleCommand);
							break;
							case e_pvp_turn_state.lib_pvp_turn_state_start:
								RecastWhenLastTurnOver(battleCommand);
								StateCurrent.OnPVPServerStateChange(e_pvp_state.lib_pvp_state_play, e_pvp_turn_state.lib_pvp_turn_state_start);
							break;
							case e_pvp_turn_state.lib_pvp_turn_state_attack:
								if(lastTurnIndex == TotalTurn + 1)
								{
									StateCurrent.OnPVPServerStateChange(e_pvp_state.lib_pvp_state_play, e_pvp_turn_state.lib_pvp_turn_state_start);
									StateCurrent.OnPVPServerStateChange(e_pvp_state.lib_pvp_state_play, e_pvp_turn_state.lib_pvp_turn_state_attack);
									StateCurrent.OnPVPBattleCommand(battleCommand);
								}else
								{
									RecastWhenLastTurnOver(battleCommand);
									StateCurrent.OnPVPServerStateChange(e_pvp_state.lib_pvp_state_play, e_pvp_turn_state.lib_pvp_turn_state_start);
									StateCurrent.OnPVPServerStateChange(e_pvp_state.lib_pvp_state_play, e_pvp_turn_state.lib_pvp_turn_state_attack);
								}
							break;
							case e_pvp_turn_state.lib_pvp_turn_state_select:
								RecastWhenLastTurnOver(battleCommand);
								StateCurrent.OnPVPServerStateChange(e_pvp_state.lib_pvp_state_play, e_pvp_turn_state.lib_pvp_turn_state_start);
								StateCurrent.OnPVPServerStateChange(e_pvp_state.lib_pvp_state_play, e_pvp_turn_state.lib_pvp_turn_state_select);
							break;
							case e_pvp_turn_state.lib_pvp_turn_state_none:
								RecastWhenLastTurnOver(battleCommand);
								RecastWhenLastTurnNone();
							break;
							default:
								Debug.LogErrorFormat("Unknown DoBattleCommand TurnState:{0}", turnState);
							break;
						}
					}
				}else
				{
					ExcuteBattleCommand(battleCommand);
					yield return null;
				}
			}

			if (battleInfo.battleCommands.Count > 0)
			{
				Debug.LogErrorFormat("BattleCommands Error Count:{0}",battleInfo.battleCommands.Count);

			}

			// The cached finish time and result reach the state before the completion flag is set.
			ExcuteCachePVPServerStateChange();
			isPVPInitComplete = true;
			Proxy<PVPProxy>.Instance.c2s_pvp_loading_complete();
		}

		/// <summary>
		/// GM commands skip the state machine. A server-auto command becomes an empty start/over
		/// turn. A next-round command only drives next, welcome and play and is not passed to the
		/// state. Any other command runs as a full turn.
		/// </summary>
		private void ExcuteBattleCommand(VOBattleCommand battleCommand)
		{
			if(battleCommand.gm_type != 0)
			{
				Singleton<BattleGM>.instance.HandleGMCommand(battleCommand);
			}else
			{
				if(battleCommand.IsServerAuto())
				{
					StateCurrent.OnPVPServerStateChange(e_pvp_state.lib_pvp_state_play, e_pvp_turn_state.lib_pvp_turn_state_start);
					StateCurrent.OnPVPServerStateChange(e_pvp_state.lib_pvp_state_play, e_pvp_turn_state.lib_pvp_turn_state_over);
					return;
				}

				if(battleCommand.next_round != 0)
				{
					StateCurrent.OnPVPServerStateChange(e_pvp_state.lib_pvp_state_next, e_pvp_turn_state.lib_pvp_turn_state_none);
					StateCurrent.OnPVPServerStateChange(e_pvp_state.lib_pvp_state_welcome, e_pvp_turn_state.lib_pvp_turn_state_none);
					StateCurrent.OnPVPServerStateChange(e_pvp_state.lib_pvp_state_play, e_pvp_turn_state.lib_pvp_turn_state_none);
				}else
				{	
				StateCurrent.OnPVPServerStateChange(e_pvp_state.lib_pvp_state_play, e_pvp_turn_state.lib_pvp_turn_state_start);
				StateCurrent.OnPVPServerStateChange(e_pvp_state.lib_pvp_state_play, e_pvp_turn_state.lib_pvp_turn_state_select);
				StateCurrent.OnPVPServerStateChange(e_pvp_state.lib_pvp_state_play, e_pvp_turn_state.lib_pvp_turn_state_attack);
				StateCurrent.OnPVPBattleCommand(battleCommand);
				StateCurrent.OnPVPServerStateChange(e_pvp_state.lib_pvp_state_play, e_pvp_turn_state.lib_pvp_turn_state_over);
				}
			}
		}

		/// <summary>
		/// The result is shown at most once, after the load UI is hidden, and then dropped.
		/// lastWillFinishTime is kept, so a later call sends it again.
		/// </summary>
		public void ExcuteCachePVPServerStateChange()
		{
			if(lastWillFinishTime != 0)
			{
				StateCurrent.OnPVPServerStateWillFinish(lastWillFinishTime);
			}
			cachePvPStates.Clear();
			cachePvPTurnStates.Clear();
			if(cacheBattleResult != null)
			{
				battleLoadWinLoseUI.OnHideLoadUI();
				StateCurrent.OnPVPResult(cacheBattleResult);
				cacheBattleResult = null;
			}
			
		}

		/// <summary>
		/// Replay starts only while the socket is connected. Otherwise the load UI is hidden and
		/// isPVPInitComplete stays false, so messages keep being cached.
		/// </summary>
		public void OnPVPInitComplete()
		{
			if (NSocket.GetInstance().GetStatus() == NSocket.EStatus.e_connected)
			{
				lastBattleCommandCorotine = Singleton<BattleCoroutControl>.instance.Start(DoBattleCommands());
			}else
			{
				battleLoadWinLoseUI.OnHideLoadUI();
			}
		}

		/// <summary>
		/// Replaces the false set by StartBattle with the server-battle flag. If the socket is
		/// disconnected, it switches to Over and listens for GO_TO_MAIN_MENU, which leads to
		/// PVP_Over.
		/// </summary>
		public void CheckPVPLoaderComplete()
		{
			Proxy<LoginProxy>.Instance.NeedNetwork = this.IsServerBattle();
			if(!IsServerBattle())
				return;
			if (NSocket.GetInstance().GetStatus() != NSocket.EStatus.e_connected)
			{
				SwitchState(BattleStateTypes.Over);
				Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.GO_TO_MAIN_MENU, OnGotoMainMenu);
			}
		}

		/// <summary>
		/// A result of 1 is accepted silently. Any other value is logged and shown, with the number
		/// appended.
		/// </summary>
		public void OnPVPBattleCommandResult(int result)
		{
			if (result == 1)
				return;

			Debug.LogError(Singleton<CommonMsgConfig>.instance.GetString(1073)+result);
			GlobalFunction.ShowBox1(Singleton<CommonMsgConfig>.instance.GetString(1074)+result, 1);
		}

		/// <summary>
		/// While loading, the command is queued for DoBattleCommands. After loading, GM commands go
		/// to BattleGM, server-auto commands are dropped and the rest go to the current state.
		/// </summary>
		public void OnPVPBattleCommand(VOBattleCommand voBattleCommand)
		{
			if(IsLoading())
			{
				BattleInfo.battleCommands.Add(voBattleCommand);
			}else
			{
				if(voBattleCommand.gm_type != 0)
				{
					Singleton<BattleGM>.instance.HandleGMCommand(voBattleCommand);
				}else
				{
					if(voBattleCommand.IsServerAuto())
						return;
					StateCurrent.OnPVPBattleCommand(voBattleCommand);
				}
			}
		}

		/// <summary>
		/// While loading, only the latest change and its turn_index are kept. After loading,
		/// turn_index is not used.
		/// </summary>
		public void OnPVPServerStateChange(e_pvp_state state, e_pvp_turn_state turn_state, int turn_index)
		{
			if(IsLoading())
			{
				CacheServerStateChange(state, turn_state, turn_index);
			}else
			{
				StateCurrent.OnPVPServerStateChange(state, turn_state);
			}
		}

		public void OnPVPPlayerOnline (long playerId, long waitTilTime)
		{
			StateCurrent.OnPVPPlayerOnline(playerId, waitTilTime);
		}

		public void onPVPPlayerOffline (long playerId, long waitTilTime)
		{
			StateCurrent.OnPVPPlayerOffline(playerId, waitTilTime);
		}
		
		/// <summary>
		/// While loading, a later result overwrites an earlier one, and
		/// ExcuteCachePVPServerStateChange delivers the cached result.
		/// </summary>
		public void OnPVPResult(c_pvp_result result)
		{
			if(IsLoading())
			{
				cacheBattleResult = result;
			}else
			{
				if (StateCurrent == null)
					return;
				StateCurrent.OnPVPResult(result);
			}
		}

		/// <summary>
		/// The finish time is stored even after loading, which lets ExcuteCachePVPServerStateChange
		/// send it again.
		/// </summary>
		public void OnPVPServerStateWillFinish(long finishTime)
		{
			lastWillFinishTime = finishTime;
			if(IsLoading())
				return;
			StateCurrent.OnPVPServerStateWillFinish(finishTime);
		}

		/// <summary>
		/// Returns none when the cache is empty. Both caches are filled together, so checking
		/// cachePvPStates is enough.
		/// </summary>
		public e_pvp_turn_state GetCachePVPServerTurnStateFirst()
		{
			if(cachePvPStates.Count <= 0)
				return e_pvp_turn_state.lib_pvp_turn_state_none;
			return cachePvPTurnStates[0];
		}

		/// <summary>
		/// Returns loading when the cache is empty.
		/// </summary>
		public e_pvp_state GetCachePVPServerStateFirst()
		{
			if(cachePvPStates.Count <= 0)
				return e_pvp_state.lib_pvp_state_loading;
			return cachePvPStates[0];
		}

		public void CacheServerStateChange(e_pvp_state state, e_pvp_turn_state turn_state, int turn_index)
		{
			cachePvPStates.Clear();
			cachePvPTurnStates.Clear();
			cachePvPStates.Add(state);
			cachePvPTurnStates.Add(turn_state);
			lastTurnIndex = turn_index;
		}

		/// <summary>
		/// For play, it switches and forwards only when the current state is not
		/// BattleStatePVPPlay; if it already is, nothing happens. Next and welcome switch without
		/// forwarding, and other states are ignored.
		/// </summary>
		public void DoPVPServerStateChange(e_pvp_state state, e_pvp_turn_state turn_state)
		{
			Debug.LogWarningFormat("PvP server state changed state:{0} turn_state:{1} ",state,turn_state);
			switch (state)
			{
				case e_pvp_state.lib_pvp_state_play:
					if (!(StateCurrent is BattleStatePVPPlay))
					{
						SwitchState(BattleStateTypes.PVP_Play);
						StateCurrent.OnPVPServerStateChange(state, turn_state);
					}
					break;
				case e_pvp_state.lib_pvp_state_next:
					SwitchState(BattleStateTypes.PVP_Next);
					break;
				case e_pvp_state.lib_pvp_state_welcome:
					SwitchState(BattleStateTypes.PVP_Welcome);
					break;
			}
		}

		/// <summary>
		/// The cover test counts as loading even though it is not a server battle. Other non-server
		/// battles are never loading.
		/// </summary>
		public bool IsLoading()
		{
			if(this.BattleInfo.pvp_type == PVP_TYPE_COVER_TEST)
			{
				return true;
			}

			return IsServerBattle() && !isPVPInitComplete;
		}

		public void OnPVPLoadingProgress(long playerId, int progress)
		{
			battleLoadWinLoseUI.OnPlayerLoadingProgress(playerId, progress);
		}

		/// <summary>
		/// Marks loading as finished before the state's handler runs, so messages from then on go
		/// straight to the state.
		/// </summary>
		public void OnPVPLoadingComplete()
		{
			GlobalFunction.SendNotification(ENotificationIDs.battle_inited, this.BattleInfo.battleType);
			isPVPInitComplete = true;
			StateCurrent.OnPVPLoadingComplete();
		}

		/// <summary>
		/// Any nonzero pvp_type that is not a record counts, including the cover-test value.
		/// </summary>
		public bool IsServerBattle()
		{	
			return BattleInfo.pvp_type != 0 && !BattleInfo.isRecord;
		}

		private bool IsServerBattling()
		{
			return BattleInfo != null && !BattleInfo.isBattleOver && IsServerBattle();
		}

		/// <summary>
		/// Acts only when IsWait is 0 and an unfinished server battle exists. It then goes to
		/// PVP_Over.
		/// </summary>
		public void OnGameLoaded(int IsWait)
		{
			if(IsWait != 0)
				return;
			if(IsServerBattling())
			{
				OnGotoMainMenu(null);
			}
		}

		/// <summary>
		/// Stops the replay coroutine and resets BattleGM along with the caches.
		/// </summary>
		public void ClearPVP()
		{
			cachePvPStates.Clear();
			cachePvPTurnStates.Clear();
			lastWillFinishTime = 0;
			cacheBattleResult = null;
			isPVPInitComplete = false;
			Singleton<BattleCoroutControl>.instance.Stop(lastBattleCommandCorotine);
			Singleton<BattleGM>.instance.Clear();
		}

	}
}
