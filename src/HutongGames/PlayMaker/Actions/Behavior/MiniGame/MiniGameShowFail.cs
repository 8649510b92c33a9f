/*
 * Tells the MiniGameProxy singleton the round was lost. The action never calls Finish.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions.Behavior.MiniGame
{
	[ActionCategory("MiniGame")]
	[Tooltip("小游戏: 战斗失败")]
	public class MiniGameShowFail : FsmStateAction 
	{
		public MiniGameShowFail()
		{
			Debug.Log("######## Construction MiniGameShowFail.");
		}

		public override void OnEnter()
		{
			Debug.Log ("MiniGame Fail.");
			Proxy<MiniGameProxy>.Instance.Lose ();
		}
	}
}
