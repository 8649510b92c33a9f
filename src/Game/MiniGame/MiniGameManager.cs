/*
 * Runs one mini-game session through a static singleton. It holds the chosen level id, state,
 * countdown and win counter, and reads the game mode and level config rows from that id.
 * CreateInstance makes the manager, and EnterMiniGame must set the level id before CreateView,
 * InitGame or any config property is used. InitGame resets the session, Update drives the player
 * controller and the countdown each frame, and ExitMiniGame destroys the view and clears the
 * singleton. When time runs out, the countdown sets Win or Lose by mode and sends the matching
 * event to the main-logic PlayMaker FSM that the view loaded.
 */
using System;
using UnityEngine;
using Game;

namespace Game.MiniGame
{
	public class MiniGameManager
	{
        /// <summary>
        /// Starts as Not_Defined. InitGame moves it to Prepare, and only InBattle lets the
        /// countdown run.
        /// </summary>
        private MiniGameState		    m_mini_game_state			= MiniGameState.Not_Defined;
        /// <summary>
        /// Stays -1 until EnterMiniGame. GameMode, MiniGameMain, MiniGameModelLevelId and both
        /// level-config properties all look up this id, so they need it set first.
        /// </summary>
        private int					    m_mini_game_level_id		= -1;
        private float					m_mini_game_time			= 0f;
        private int					    m_mini_game_win_counter		= 0;
        private bool					m_gm_invincible				= false;

        /// <summary>
        /// Real-time stamp of the last countdown tick. The value 0 means the clock is unseeded, so
        /// the next InBattle frame seeds it and subtracts nothing.
        /// </summary>
        private float                   t_last_time                 = 0F;
        /// <summary>
        /// Seconds between the last two countdown ticks. It is static so GetDelta can be read
        /// without the instance, and it keeps its last value while paused or out of battle.
        /// </summary>
        private static float            m_delta_time                = 0F;

        /// <summary>
        /// The single live instance: null before CreateInstance and null again after Dispose.
        /// </summary>
        private static MiniGameManager  m_manager                   = null;

        #region Lifecycle
        
        public MiniGameManager()
        {
            // Both helpers exist from construction, so Update and the view's player callback can
            // use the player controller before anything is loaded.
            MiniGamePlayerController = new MiniGamePlayerController();
            MiniGameDropItemGenerator = new MiniGameDropItemGenerator();
        }

		public static MiniGameManager GetInstance
		{
			get
			{
				return m_manager;
			}
		}
		
		public static void CreateInstance()
		{
			// A second call keeps the existing instance and only logs an error, so Dispose must
			// run before a new session can be created.
			if (m_manager == null)
			{
				m_manager = new MiniGameManager();
                LogHelper.LogWarnning("------ MiniGameManager.CreateInstance()");
			}
			else
			{
                LogHelper.LogError("Instance already exist.");
			}
		}

        public void InitView()
        {

        }

        public void Dispose()
        {
            LogHelper.Log("MiniGameManager.Dispose()");
            DestroyView();

            // Clearing the static lets CreateInstance build a fresh manager. This object's own
            // fields are not reset.
            m_manager = null;
        }

        #endregion

        #region MiniGameMono

        private MiniGameMono m_mini_game_mono = null;
        public MiniGameMono MiniGameMono { get { return m_mini_game_mono; } set { m_mini_game_mono = value; } }

        #endregion

        #region MiniGameView & view

        private MiniGameView m_mini_game_view = null;
        public MiniGameView MiniGameView { get { return m_mini_game_view; } set { m_mini_game_view = value; } }

        #endregion

        #region MiniGamePlayerController

        private MiniGamePlayerController            m_mini_game_player_controller = null;
        public MiniGamePlayerController MiniGamePlayerController { get { return m_mini_game_player_controller; } set { m_mini_game_player_controller = value; } }

        #endregion

        #region MiniGameDropItemGenerator


        private MiniGameDropItemGenerator            m_mini_game_drop_item_generator = null;
        public MiniGameDropItemGenerator MiniGameDropItemGenerator { get { return m_mini_game_drop_item_generator; } set { m_mini_game_drop_item_generator = value; } }
        
        #endregion

        #region MiniGameState

        public MiniGameState GameState
		{
			get { return m_mini_game_state; }
			set
            {
                // The log runs before the assignment, so GameState still reads the old value in
                // the message.
                LogHelper.Log("MiniGameManager State Change : " + GameState + " ==> " + value);
                m_mini_game_state = value;
            }
		}

		public int MiniGameLevelId
		{
			get { return m_mini_game_level_id; }
			set {
                m_mini_game_level_id = value;
            }
		}

		/// <summary>
		/// Returns the mode-level id stored in the current level's MiniGameMain row, not the level
		/// id itself. The DropGold and DropStone level configs are keyed by it.
		/// </summary>
		public int MiniGameModelLevelId
		{
			get { return MiniGameMain.ModeLevelCfgId; }
		}

		public GameMode GameMode
		{
			// Re-read from config on every access. For example, level id 3 looks up MiniGameMain
			// row 3 and casts that row's ModeId to GameMode.
			get { return (GameMode)Singleton<MiniGameMainConfig>.instance.GetInstanceCfg(this.MiniGameLevelId).ModeId; }
		}

		public float TimeRemainSec
		{
			get { return m_mini_game_time; }
			set { m_mini_game_time = value; }
		}

		public int WinCounter
		{
			get { return m_mini_game_win_counter; }
			set
			{
				m_mini_game_win_counter = value;
				
				// Each change sends a UI notification chosen by mode: DropStone sends the HP
				// update and DropGold sends the gold update. Any other mode sends nothing.
				switch (GameMode)
				{
					case GameMode.DropStone:
						GlobalFunction.SendNotification(ENotificationIDs.ui_mini_game__update_hp);
						break;
                    case GameMode.DropGold:
                        GlobalFunction.SendNotification(ENotificationIDs.ui_mini_game__update_gold);
                        break;
				}
			}
		}

        public bool GMInvincible
        {
            get { return m_gm_invincible; }
            set { m_gm_invincible = value; }
        }

        #endregion

        #region MiniGameMain Config

        public TDStruct.MiniGameMain MiniGameMain
		{
			get { return Singleton<MiniGameMainConfig>.instance.GetInstanceCfg(MiniGameLevelId); }
		}

		public TDStruct.MiniGameDropGoldLevelCfg DropGoldLevelCfg
		{
			get
			{
				// Guarded by mode so a DropStone level never reads a gold config. On a mismatch it
				// logs and returns null, so callers must handle null.
				if (GameMode == GameMode.DropGold)
				{
					return Singleton<MiniGameDropGoldLevelConfig>.instance.GetInstanceCfg(MiniGameModelLevelId);
				}
				else
				{
					LogHelper.LogError("Acess MiniGameDropGoldLevelCfg, GameMode Error: " + GameMode);
					return null;
				}
			}
		}

		public TDStruct.MiniGameDropStoneLevelCfg DropStoneLevelCfg
		{
			get
			{
				if (GameMode == GameMode.DropStone)
				{
					return Singleton<MiniGameDropStoneLevelConfig>.instance.GetInstanceCfg(MiniGameModelLevelId);
				}
				else
				{
					LogHelper.LogError("Acess MiniGameDropStoneLevelCfg, GameMode Error: " + GameMode);
					return null;
				}
			}
		}

		#endregion

		#region Interface

		public void EnterMiniGame(int p_level_id)
		{
			LogHelper.Log("MiniGameManager.EnterMiniGame( " + p_level_id + " )");
			
            // Only the id is stored here; state, time and counters wait for InitGame.
            MiniGameLevelId = p_level_id;
        }

		public void ExitMiniGame()
        {
            LogHelper.Log("MiniGameManager.ExitMiniGame()");
            Dispose();
        }
		
		public void CreateView(Action p_on_complete)
		{
			if (MiniGameView != null)
			{
				LogHelper.LogError("MiniGameView already exist.");
			}

			MiniGameView = new MiniGameView();
            // The view loads its objects through callbacks. p_on_complete runs later, from
            // MiniGameMono, once ViewCreated reports every tracked object present.
            MiniGameView.CreateView(p_on_complete);
		}
		
		public void DestroyView()
		{
			if(MiniGameView != null)
			{
				MiniGameView.DestroyView();
				// Nulling the reference lets a later CreateView start from an empty view.
				MiniGameView = null;
			}
		}

        public void InitGame()
        {
            LogHelper.Log("MiniGameManager.InitGame()");

            /// 	GameState
            {
                // Prepare does not start the clock, because UpdateTimeRemain only counts in
                // InBattle, and InitGame never sets InBattle.
                GetInstance.GameState = MiniGameState.Prepare;
            }

            /// 	GameMode
            {
                LogHelper.Log("GameMode ==> " + GameMode);
            }

            /// 	TimeRemain
            {
                TimeRemainSec = MiniGameMain.TimeSec;
                // Unseeds the clock so the first InBattle frame subtracts zero instead of the time
                // since an earlier session.
                t_last_time = 0F;
                LogHelper.Log("TimeRemainSec ==> " + TimeRemainSec);

                Proxy<MiniGameProxy>.Instance.UpdateTime();
            }

            // Cleared on every InitGame.
            GMInvincible = false;

            /// 	WinCounter
            switch (GameMode)
            {
                case GameMode.DropGold:
                {
                    // DropGold starts its counter at 0.
                    WinCounter = 0;
                }
                break;

                case GameMode.DropStone:
                {
                    TDStruct.MiniGameMain t_mini_game = Singleton<MiniGameMainConfig>.instance.GetInstanceCfg(MiniGameLevelId);
                    // DropStone starts from the level's WinCfg, and this assignment already sends
                    // the HP notification through the setter.
                    WinCounter = t_mini_game.WinCfg;
                }
                break;

                default:
                    LogHelper.LogError("GameMode error: " + GameMode);
                    break;
            }

            LogHelper.Log("WinCounter" + ": " + WinCounter);
        }

		public void Update()
		{
            if (GetInstance.IsPaused())
            {
                // The clock is seeded again on resume, so the pause is not taken off the time left.
                t_last_time = 0F;
                return;
            }

            {
				// The player controller is updated in every unpaused state; only the countdown
				// checks for InBattle.
				GetInstance.MiniGamePlayerController.Update();
            }

            {
                this.UpdateTimeRemain();
            }
        }
		
        /// <summary>
        /// 时间递减
        /// </summary>
        protected void UpdateTimeRemain()
        {
            // 不断计算时间，不然虚拟时间算出来的差值会差很多
            if (GameState != MiniGameState.InBattle)
            {
                return;
            }

            if (t_last_time == 0)
            {
                // Seeding with the current time makes this first delta exactly 0.
                t_last_time = Time.realtimeSinceStartup;
            }

            // Time.realtimeSinceStartup ignores Time.timeScale, so the countdown follows
            // wall-clock time.
            m_delta_time = Time.realtimeSinceStartup - t_last_time;
            t_last_time = Time.realtimeSinceStartup;

            // Example: with 60 s left and ticks 0.02 s apart, the first InBattle frame leaves 60
            // and the second leaves 59.98.
            TimeRemainSec = TimeRemainSec - MiniGameManager.GetDelta();
            // The test is strictly below zero, so landing exactly on 0 ends the game on the next
            // tick.
            if (TimeRemainSec < 0)
            {
                LogHelper.Log("MiniGame TimeUp.");

                // Running out of time is a loss in DropGold and a win in DropStone. Win and Lose
                // both leave InBattle, so later ticks return early.
                switch (GameMode)
                {
                    case GameMode.DropGold:
                        Lose();
                        break;

                    case GameMode.DropStone:
                        Win();
                        break;

                    default:
                        LogHelper.LogError("GameMode error: " + GameMode);
                        break;
                }

                // Clamped so TimeRemainSec reads 0 rather than a small negative remainder.
                TimeRemainSec = 0;
            }
        }

        public void Win()
        {
            LogHelper.Log("MiniGameManager.Win()");

            // The state changes before the FSM event, so anything the FSM triggers already sees
            // Win. It needs MiniGameView and its main-logic object to be loaded.
            GameState = MiniGameState.Win;

            GameObject t_main_logic_go = this.MiniGameView.PlayMakerMainLogicGo;
            PlayMakerFSM t_fsm = PlayMakerHelper.GetPlayMakerFsm(t_main_logic_go);
            t_fsm.SendEvent("Win");
        }

        public void Lose()
        {
            LogHelper.Log("MiniGameManager.Lose()");

            GameState = MiniGameState.Lose;

            GameObject t_main_logic_go = this.MiniGameView.PlayMakerMainLogicGo;
            PlayMakerFSM t_fsm = PlayMakerHelper.GetPlayMakerFsm(t_main_logic_go);
            t_fsm.SendEvent("Lose");
        }

        public bool IsPaused()
        {
            if (GameState == MiniGameState.Paused)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the last countdown tick's delta from UpdateTimeRemain, not Unity's frame delta.
        /// </summary>
        public static float GetDelta()
        {
            return m_delta_time;
        }

        #endregion
    }
}
