/*
 * Reads player input once per frame and turns it into the player's walk or stand state. It then
 * writes the two movement booleans into the player-control PlayMaker FSM. It leaves early when the
 * manager, its view or that FSM is missing, or when the game is not InBattle.
 */
using System;
using HutongGames.PlayMaker;
using UnityEngine;

//3D游戏在Canvas上使用screenPos时候反而复杂！
namespace Game.MiniGame
{
	public class PlayerMono:MonoBehaviour,IDisposable 
    {
        public float m_floor_y;
        public float m_generator_z = 9.0f;

        public void Dispose()
	    {
		
	    }

		void Start()
		{
        }

        /// <summary>
        /// This runs on every Unity frame, whatever the FSM is doing.
        /// </summary>
        void Update()
		{
			UpdateKeyBoard ();
		}

        /// <summary>
        /// Looked up again on every access; it is the same FSM that UpdateKeyBoard uses.
        /// </summary>
        public PlayMakerFSM DropItemFSM
        {
            get
            {
                return PlayMakerHelper.GetPlayMakerFsm(MiniGameManager.GetInstance.MiniGameView.PlayMakerPlayerControlGo);
            }
        }

		void UpdateKeyBoard()
		{
			//判断=================================
			//没有初始化马上跳出来
			if (MiniGameManager.GetInstance == null)
			{
				LogHelper.Log("MiniGameManager instance is null.");
				return;
			}

			if(MiniGameManager.GetInstance.MiniGameView == null)
			{
				LogHelper.Log("MiniGameView is null.");
				return;
			}

            PlayMakerFSM PBS = PlayMakerHelper.GetPlayMakerFsm(MiniGameManager.GetInstance.MiniGameView.PlayMakerPlayerControlGo);

            if (PBS == null)
            {
                LogHelper.Log("PlayerMaker PlayerControl Go is null.");
                return;
            }

            if (MiniGameManager.GetInstance.GameState != MiniGameState.InBattle)
            {
                return;
            }
            //判断=================================

            bool isMoveLeft = false;
            bool isMoveRight = false;

            FsmBool m_IsMoveLeftVariable = PBS.FsmVariables.FindFsmBool("IsMoveLeft");
            FsmBool m_IsMoveRightVariable = PBS.FsmVariables.FindFsmBool("IsMoveRight");

            if (MiniGameManager.GetInstance.MiniGamePlayerController.IsHoldLeft())
            {
                isMoveLeft = true;
            }
            else
            {
                isMoveLeft = false;
            }

            if (MiniGameManager.GetInstance.MiniGamePlayerController.IsHoldRight())
            {
                isMoveRight = true;
            }
            else
            {
                isMoveRight = false;
            }

            //晕眩状态
            if(MiniGameManager.GetInstance.MiniGamePlayerController.IsDizzy())
            {
                isMoveLeft = false;
                isMoveRight = false;
            }

            // Holding both directions cancels out to Stand. Both flags are cleared so the FSM does
            // not move the player either way.
            if (isMoveLeft && isMoveRight)
            {
                isMoveRight = false;
                isMoveLeft = false;
                MiniGameManager.GetInstance.MiniGamePlayerController.PlayerState = PlayerState.Stand;
            }
            else if (isMoveLeft)
            {
                MiniGameManager.GetInstance.MiniGamePlayerController.PlayerState = PlayerState.WalkLeft;
            }
            else if (isMoveRight)
            {
                MiniGameManager.GetInstance.MiniGamePlayerController.PlayerState = PlayerState.WalkRight;
            }
            else
            {
                MiniGameManager.GetInstance.MiniGamePlayerController.PlayerState = PlayerState.Stand;
            }

            // The FSM variables receive the final flags after the dizzy and both-held rules have
            // been applied.
            m_IsMoveLeftVariable.Value = isMoveLeft;
            m_IsMoveRightVariable.Value = isMoveRight;
        }
	}
}
