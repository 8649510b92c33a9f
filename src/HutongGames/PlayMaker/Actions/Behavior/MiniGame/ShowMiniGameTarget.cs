/*
 * Asks the MiniGameProxy singleton to show the level target, then finishes.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions.Behavior.MiniGame
{
	[ActionCategory("MiniGame")]
	[Tooltip("小游戏: 显示关卡目标")]
	public class ShowMiniGameTarget : FsmStateAction 
	{
		public ShowMiniGameTarget()
		{
			Debug.Log("######## Construction ShowMiniGameTarget.");
		}

		public override void OnEnter()
		{
			Debug.Log ("MiniGame Show Target.");
			Proxy<MiniGameProxy>.Instance.ShowTarget ();


			Finish();
		}
	}
}
