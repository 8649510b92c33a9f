/*
 * Tells the MiniGameProxy singleton the round was won. The action never calls Finish.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions.Behavior.MiniGame
{
	[ActionCategory("MiniGame")]
	[Tooltip("小游戏: 战斗胜利")]
	public class MiniGameShowWin : FsmStateAction 
	{
		public MiniGameShowWin()
		{
			Debug.Log("######## Construction MiniGameShowWin.");
		}

		public override void OnEnter()
		{
			Debug.Log ("MiniGame Win.");
			Proxy<MiniGameProxy>.Instance.Win ();
		}
	}
}
