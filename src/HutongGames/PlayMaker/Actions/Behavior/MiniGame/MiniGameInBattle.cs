/*
 * Sets the manager's game state to InBattle. Movement, falling and acceleration only work while
 * that state holds. The action never finishes.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions.Behavior.MiniGame
{
	[ActionCategory("MiniGame")]
	[Tooltip("小游戏: 战斗中")]
	public class MiniGameInBattle : FsmStateAction 
	{
		public MiniGameInBattle()
		{
			Debug.Log("######## Construction MiniGameInBattle.");
		}

		public override void OnEnter()
		{
			Debug.Log ("MiniGame In Battle.");
            Game.MiniGame.MiniGameManager.GetInstance.GameState = Game.MiniGame.MiniGameState.InBattle;
		}
	}
}
