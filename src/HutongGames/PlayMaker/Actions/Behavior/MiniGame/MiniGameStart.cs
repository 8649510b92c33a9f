/*
 * Sets the drop generator FSM's DropWait from the generator's rate, sends that FSM its GameStart
 * event, and finishes.
 */
using HutongGames.PlayMaker;
using DG.Tweening;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions.Behavior.MiniGame
{
	[ActionCategory("MiniGame")]
	[Tooltip("小游戏: 游戏开始")]
	public class MiniGameStart : FsmStateAction 
	{
		public MiniGameStart()
		{
			Debug.Log("######## Construction MiniGameStart.");
		}

		public override void OnEnter()
		{
			Debug.Log ("MiniGame Start.");
			PlayMakerFSM PBSDropGenerator = PlayMakerHelper.GetPlayMakerFsm(Game.MiniGame.MiniGameManager.GetInstance.MiniGameView.PlayMakerDropItemGeneratorGo);
            FsmFloat DropWait = PBSDropGenerator.FsmVariables.GetFsmFloat("DropWait");
			// The wait is the reciprocal of the rate; example: a rate of 2 gives 0.5 seconds
			// between drops.
			DropWait.Value = 1.0f / Game.MiniGame.MiniGameManager.GetInstance.MiniGameDropItemGenerator.GetGenerateRate();
			LogHelper.Log("DropWait ==> " + DropWait.Value);
            // DropWait is written before the event so the generator's first wait already uses the
            // new value.
            PBSDropGenerator.SendEvent("GameStart");

			Finish();
		}
	}
}
