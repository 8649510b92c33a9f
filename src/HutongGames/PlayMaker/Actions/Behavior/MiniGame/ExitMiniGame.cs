/*
 * Closes the ui_mini_game panel and starts PVE. It never calls Finish, so this state raises no
 * FINISHED event.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions.Behavior.MiniGame
{
	[ActionCategory("MiniGame")]
	[Tooltip("小游戏: 退出")]
	public class ExitMiniGame : FsmStateAction 
	{
		public ExitMiniGame()
		{
			Debug.Log("######## Construction ExitMiniGame.");
		}

		public override void OnEnter()
		{
			Debug.Log ("MiniGame Exit.");


            GlobalFunction.ClosePanel("ui_mini_game");
            Game.PVE.PVEManager.EnterPVE ();
		}
	}
}
