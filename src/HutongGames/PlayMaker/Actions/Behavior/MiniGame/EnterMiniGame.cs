/*
 * On entry, logs and has MiniGameManager.GetInstance run InitGame, then finishes so the FSM can
 * move on.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions.Behavior.MiniGame
{
	[ActionCategory("MiniGame")]
	[Tooltip("小游戏: 进入")]
	public class EnterMiniGame : FsmStateAction 
	{
		public EnterMiniGame()
		{
			Debug.Log("######## Construction EnterMiniGame.");
		}

		public override void OnEnter()
		{
			Debug.Log ("MiniGame Enter.");
            Game.MiniGame.MiniGameManager.GetInstance.InitGame();


			Finish();
		}
	}
}
