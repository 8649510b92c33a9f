/*
 * Keeps the mini-game player's runtime state: facing and animation state, a dizzy timer, an
 * invincibility timer, and on-screen left and right press flags. Hit and catch handlers from the
 * FSM actions change that state and raise or lower MiniGameManager.GetInstance.WinCounter, which
 * ends the round through Win or Lose. Update must run every frame for the timers to count down.
 * Move shifts the player sideways but only while the game is InBattle.
 */
using UnityEngine;


namespace Game.MiniGame
{
	//角色
	public class MiniGamePlayerController 
	{
		/// <summary>
		/// Dizzied copies this into DizzyTime, so at about 60 frames per second a stun lasts
		/// roughly 60 Update calls.
		/// </summary>
		protected const float DIZZY_TIME = 1.0f;//眩晕秒数
		protected const float INVINCIBLE_TIME = 1.0f;//长无敌时间
		protected const float MINI_GAME_HITTED_FLASH_TIME = 0.5f;//受击闪烁

		/// <summary>
		/// Counts down in Update; any value of zero or below means not invincible. IsInvincible
		/// also returns true whenever the manager's GMInvincible flag is set.
		/// </summary>
		private float m_invincible_time = 0.0f;//无敌时间
		private float m_dizzy_time = 0.0f;//晕眩时间
		private bool m_is_press_left=false;
		private bool m_is_press_right=false;

		PlayerState m_player_state = PlayerState.Not_Defined;//角色状态
		public PlayerState PlayerState
		{
			get { return m_player_state; }
			// Ignored entirely while DizzyTime is above zero. Dizzied must therefore set the state
			// before it starts the timer, and Update must let the timer run out before it switches
			// back to Stand.
			set
			{
				if(IsDizzy())
				{
					//Dizzy时候不又更新状态！
					return;
				}

				// Facing and animation are touched only on a real change, so the per-frame
				// assignments from PlayerMono do not restart the animation. Dizzy has no facing
				// case, so the player keeps whatever direction it had.
				if(m_player_state != value)
				{
					switch(value)
					{
                    case PlayerState.WalkLeft:
						MiniGameManager.GetInstance.MiniGameView.PlayerGo.transform.forward = Vector3.left;
						break;
                    case PlayerState.WalkRight:
						MiniGameManager.GetInstance.MiniGameView.PlayerGo.transform.forward = Vector3.right;
						break;
                    case PlayerState.Stand:
						MiniGameManager.GetInstance.MiniGameView.PlayerGo.transform.forward = -Vector3.forward;
                        break;
                    }

					switch (value)
					{
                        case PlayerState.Dizzy:
						MiniGameManager.GetInstance.MiniGameView.PlayAnimation("c_h_pve_wanglu_xuanyun");//昏迷
						break;
                        case PlayerState.WalkLeft:
                        case PlayerState.WalkRight:

						switch(MiniGameManager.GetInstance.GameMode)
						{
						case GameMode.DropGold:
							MiniGameManager.GetInstance.MiniGameView.PlayAnimation("c_h_pve_wanglu_jiedaojinbi");//捡金币
							break;
						case GameMode.DropStone:
							MiniGameManager.GetInstance.MiniGameView.PlayAnimation("c_h_pve_wanglu_duobishitou");//多避石头
							break;
						default:
							{
								LogHelper.LogError("Mode Error: "+MiniGameManager.GetInstance.GameMode);
							}
							break;
						}
						break;
                    case PlayerState.Stand:
						MiniGameManager.GetInstance.MiniGameView.PlayAnimation("c_h_pve_wanglu_idle");//木有作为,作站立
						break;
                    }
				}

				// The state is stored even when it did not change and nothing was played.
				m_player_state = value;
			}
		}
		//无敌时间
		public float InVincibleTime
		{
			get { return m_invincible_time; }
			set
			{
				m_invincible_time = value;
			}
		}

		//晕昏睡时间
		protected float DizzyTime
		{
			get { return m_dizzy_time; }
			set
			{
				m_dizzy_time = value;
			}
		}

		public bool IsPressLeft
		{
			get{ return m_is_press_left;}
			set{ m_is_press_left = value;}
		}

		public bool IsPressRight
		{
			get{ return m_is_press_right;}
			set{ m_is_press_right = value;}
		}

		/// <summary>
		/// Returning while paused freezes both timers, so a pause does not use up a stun or
		/// invincibility.
		/// </summary>
		public void Update()
		{
			if (MiniGameManager.GetInstance.IsPaused()) 
			{
				return;
			}

			//昏迷
			if (IsDizzy ())
			{
				// The timer may go below zero. When it reaches or crosses zero on this frame, the
				// state goes back to Stand; the setter accepts that because IsDizzy is already
				// false.
				DizzyTime -= MiniGameManager.GetDelta ();

				if (!IsDizzy ())
				{
					PlayerState = PlayerState.Stand;
				}
			}
				
			//无敌
			if (IsInvincible ())
			{
				// With GMInvincible set, IsInvincible stays true, so this value keeps falling
				// below zero. That has no effect, because the flag alone decides the result.
				InVincibleTime -= MiniGameManager.GetDelta ();
			}
		}

		//移动
        public void Move(int p_x_dir)
        {
			//Direction	//-1左移 +1右移
			if(MiniGameManager.GetInstance == null)
			{
				LogHelper.LogWarnning ("Instance is null.");
				return;
			}

			if(MiniGameManager.GetInstance.MiniGameView == null)
			{
				LogHelper.LogWarnning ("View is null.");
				return;
			}

            GameObject player = MiniGameManager.GetInstance.MiniGameView.PlayerGo;

            if (player == null)
            {
                LogHelper.LogWarnning("PlayerGo is null.");
                return;
            }

            if(MiniGameManager.GetInstance.GameState != MiniGameState.InBattle)
            {
                return;
            }

            // Example: direction -1, PlayerSpeed 5 and a frame delta of 0.02 give a step of -0.1
            // world units.
            float delta = p_x_dir * GetSpeed() * MiniGameManager.GetDelta();

            Vector3 curWorldPos = player.transform.position;
            //用ScreenPos来计算是否在边界！
            Vector3 newWorldPos = curWorldPos + new Vector3(delta, 0.0f, 0.0f);
            Vector3 newScreenPos = MiniGameManager.GetInstance.MiniGameView.Camera.WorldToViewportPoint(newWorldPos);

            // The new position is tested in viewport space against the generator's left and right
            // x values. A step that would cross either bound is dropped whole rather than clamped,
            // so the player can stop up to one step short of the edge.
            if (newScreenPos.x < MiniGameDropItemGenerator.GENERATOR_LEFT_POS.x ||
                    newScreenPos.x > MiniGameDropItemGenerator.GENERATOR_RIGHT_POS.x)
            {
                LogHelper.Log("ScreenPos not in Bound, World.Cur.Pos: " + curWorldPos.x + " World.New.Pos: "
                    + newWorldPos.x + " ==> Screen.New.Pos: " + newScreenPos.x);
                
                return;
            }

            player.transform.position = newWorldPos;//OK
        }

        //角色被晕,状态退出User Hold Left Right
        public void Dizzied()
        {
            LogHelper.Log("Player be Dizzied.");
			// The state must be set before DizzyTime. Once the timer is above zero, the setter
			// would refuse the change.
			PlayerState = PlayerState.Dizzy;
            DizzyTime = DIZZY_TIME;
        }

        //角色无敌
        public void Invincibled()
        {
			LogHelper.Log("Player be Invincibled.");
            InVincibleTime = INVINCIBLE_TIME;
        }

        //接住棍棒
        public void DropStoneContactStone()
        {
            if (IsInvincible())
            {
                LogHelper.Log("Invincible, Ignore DropStoneContactStone.");
                return;
            }

			// Damaged runs before Invincibled so the hit counts; in the reverse order the fresh
			// invincibility would cancel the damage.
			Damaged(1);
			Invincibled();

			//受击特效
			MiniGameManager.GetInstance.MiniGameView.PreLoader.PlayFxOnce("e_xiaoyouxi_tongyonshouji", new Vector3(0.0f,1.5f,0.0f), 1.5f, null, MiniGameManager.GetInstance.MiniGameView.PlayerGo);
            
			//Player受击红色
			FlashWhite fw = MiniGameManager.GetInstance.MiniGameView.PlayerGo.GetComponent<FlashWhite>();
			// Any running FlashWhite is removed so that each hit starts a flash with the full stay
			// time instead of extending the old one.
			if(fw != null)
			{
				GameObject.Destroy(fw);
			}
			fw = MiniGameManager.GetInstance.MiniGameView.PlayerGo.AddComponent<FlashWhite>();
			fw.mStayTime = MINI_GAME_HITTED_FLASH_TIME;
        }

        //接住金币
        public void DropGoldContactGold()
        {
            GoldObtained();
        }

        //接住木棒
        public void DropGoldContactStone()
        {
            // In the gold mode a stone has no invincibility check and costs no WinCounter. Each
            // contact stuns again and resets the timer to the full DIZZY_TIME.
            Dizzied();

            //受击特效
			MiniGameManager.GetInstance.MiniGameView.PreLoader.PlayFxOnce("e_xiaoyouxi_tongyonshouji", new Vector3(0.0f,1.5f,0.0f), 1.5f, null, MiniGameManager.GetInstance.MiniGameView.PlayerGo);

            //头顶晕眩特效
			MiniGameManager.GetInstance.MiniGameView.PreLoader.PlayFxOnce("e_xiaoyouxi_xuanyun", new Vector3(0.0f,1.5f,0.0f), 1.5f, null, MiniGameManager.GetInstance.MiniGameView.PlayerGo);
        }

        //接得金币
        public void GoldObtained()
        {
            LogHelper.Log("+Gold: " + MiniGameManager.GetInstance.WinCounter+ " ==> " + (MiniGameManager.GetInstance.WinCounter + 1));
			MiniGameManager.GetInstance.WinCounter += 1;

            //金币边靠近边消失特效
            MiniGameManager.GetInstance.MiniGameView.PreLoader.PlayFxOnce("e_xiaoyouxi_jiedaojinbi", new Vector3(0.0f, 0.0f, 0.0f), 1.5f, null, MiniGameManager.GetInstance.MiniGameView.PlayerGo);

            // Example: with WinCfg 10, the tenth caught coin raises WinCounter from 9 to 10 and
            // calls Win.
            if (MiniGameManager.GetInstance.WinCounter >= MiniGameManager.GetInstance.MiniGameMain.WinCfg)
            {
                MiniGameManager.GetInstance.Win();
            }
        }


        //伤害
        public void Damaged(int p_damage)
        {
            if (IsInvincible())
            {
                LogHelper.Log("Invincible, ignore damage.");
                return;
            }

            LogHelper.NotImplemented("-HP: " + MiniGameManager.GetInstance.WinCounter + " ==> " + (MiniGameManager.GetInstance.WinCounter-1));
            // Here WinCounter serves as health, counting down. Example: from 3, three hits spaced
            // past the one-second invincibility reach 0 and call Lose.
            MiniGameManager.GetInstance.WinCounter -= 1;
            if (MiniGameManager.GetInstance.WinCounter <= 0)
            {
                MiniGameManager.GetInstance.Lose();
            }
        }


        //判断运行时属性
        public bool IsDizzy()
        {
            if (DizzyTime > 0.0f)
            {
                return true;
            }
            return false;
        }

        //无敌
        public bool IsInvincible()
        {
            // The manager's GM flag overrides the timer.
            if(MiniGameManager.GetInstance.GMInvincible)
            {
                return true;
            }

            if (InVincibleTime > 0.0f)
            {
                return true;
            }
            return false;
        }

        //速度
        protected float GetSpeed()
        {
            return MiniGameManager.GetInstance.MiniGameMain.PlayerSpeed;
        }

        public bool IsHoldLeft()
		{
			// Either the keyboard arrow or the on-screen press flag counts as holding; the flag is
			// set from outside this class.
			if(Input.GetKey(KeyCode.LeftArrow))
			{
				return true;
			}
			return IsPressLeft;
		}
		public bool IsHoldRight()
		{	
			if(Input.GetKey(KeyCode.RightArrow))
			{
				return true;
			}
			return IsPressRight;
		}
    }
}
