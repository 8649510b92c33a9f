/*
 * Sets the state to Paused, which stops the player timers, and sends the notification that shows
 * the pause UI. The action never finishes.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions.Behavior.MiniGame
{
	[ActionCategory("MiniGame")]
	[Tooltip("小游戏: 暂停")]
	public class MiniGamePause : FsmStateAction 
	{
		public MiniGamePause()
		{
			Debug.Log("######## Construction MiniGamePause.");
		}

		public override void OnEnter()
		{
			Debug.Log ("MiniGame Pause.");
			Game.MiniGame.MiniGameManager.GetInstance.GameState = Game.MiniGame.MiniGameState.Paused;
            GlobalFunction.SendNotification(ENotificationIDs.ui_mini_game__show_pause, null);
		}
	}
}
