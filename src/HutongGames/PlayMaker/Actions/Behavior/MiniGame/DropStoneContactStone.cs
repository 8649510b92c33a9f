/*
 * FSM action for a stone hit in the stone mode: the player controller takes one point of
 * WinCounter unless invincible, and the action finishes.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions.Behavior.MiniGame
{
	[ActionCategory("MiniGame")]
	[Tooltip("小游戏: 石头关卡，接触石头")]
	public class DropStoneContactStone : FsmStateAction 
	{
		public DropStoneContactStone()
		{
			Debug.Log("######## Construction DropStoneContactStone.");
		}

		public override void OnEnter()
		{

            LogHelper.Log("MiniGame DropStone ContactStone.");
            Game.MiniGame.MiniGameManager.GetInstance.MiniGamePlayerController.DropStoneContactStone();
			

			Finish();
		}
	}
}
