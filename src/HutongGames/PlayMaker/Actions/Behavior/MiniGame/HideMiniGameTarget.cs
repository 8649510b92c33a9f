/*
 * Asks the MiniGameProxy singleton to hide the level target, then finishes.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions.Behavior.MiniGame
{
	[ActionCategory("MiniGame")]
	[Tooltip("小游戏: 隐藏关卡目标")]
	public class HideMiniGameTarget : FsmStateAction 
	{
		public HideMiniGameTarget()
		{
			Debug.Log("######## Construction HideMiniGameTarget.");
		}

		public override void OnEnter()
		{
			Debug.Log ("MiniGame Hide Target.");
			Proxy<MiniGameProxy>.Instance.HideTarget ();


			Finish();
		}
	}
}
