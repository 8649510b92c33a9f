/*
 * An empty step that only finishes and adds nothing of its own.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions.Behavior.MiniGame
{
	[ActionCategory("MiniGame")]
	[Tooltip("小游戏: 触底")]
	public class DropItemReachFloor : FsmStateAction 
	{
		public DropItemReachFloor()
		{
			Debug.Log("######## Construction DropItemReachFloor.");
		}

		public override void OnEnter()
		{

			Finish();
		}
	}
}
