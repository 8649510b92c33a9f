/*
 * While InBattle, raises the FSM CurSpeed by AccSpeed times the frame delta and caps it at
 * MaxSpeed.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions.Behavior.MiniGame
{
	[ActionCategory("MiniGame")]
	[Tooltip("小游戏: 下落物速度更新")]
	public class DropItemUpdateSpeed : FsmStateAction 
	{
		public DropItemUpdateSpeed()
		{
			Debug.Log("######## Construction DropItemUpdateSpeed.");
		}

		public override void OnEnter()
		{
            //业务逻辑
			if(Game.MiniGame.MiniGameManager.GetInstance.GameState == Game.MiniGame.MiniGameState.InBattle)
			{
                FsmFloat CurSpeed = this.Fsm.Variables.GetFsmFloat("CurSpeed");
                FsmFloat AccSpeed = this.Fsm.Variables.GetFsmFloat("AccSpeed");
                FsmFloat MaxSpeed = this.Fsm.Variables.GetFsmFloat("MaxSpeed");

				// Example: CurSpeed 2, AccSpeed 4 and delta 0.5 give 4; with MaxSpeed 3 the value
				// is cut to 3.
				float newSpeed = CurSpeed.Value + AccSpeed.Value * Game.MiniGame.MiniGameManager.GetDelta();
				if (newSpeed > MaxSpeed.Value)
				{
					newSpeed = MaxSpeed.Value;
				}

				CurSpeed.Value = newSpeed;
			}
			Finish();
		}
	}
}
