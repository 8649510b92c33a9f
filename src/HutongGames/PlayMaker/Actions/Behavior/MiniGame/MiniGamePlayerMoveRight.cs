/*
 * Moves the player one frame's step right through Move(1), which still checks bounds and InBattle,
 * and then finishes.
 */
using HutongGames.PlayMaker;
using UnityEngine;

//小游戏，左移，右移
namespace HutongGames.PlayMaker.Actions.Behavior.MiniGame
{
	[ActionCategory("MiniGame")]
	[Tooltip("小游戏: 右移")]
	public class MiniGamePlayerMoveRight : FsmStateAction 
	{
		public MiniGamePlayerMoveRight()
		{
			Debug.Log("######## Construction MiniGamePlayerMoveRight.");
		}

		public override void OnEnter()
		{
			//业务逻辑
			if(Game.MiniGame.MiniGameManager.GetInstance!= null &&
                Game.MiniGame.MiniGameManager.GetInstance.MiniGamePlayerController != null)
			{
                Game.MiniGame.MiniGameManager.GetInstance.MiniGamePlayerController.Move(1);
			}

			Finish();
		}
	}
}
