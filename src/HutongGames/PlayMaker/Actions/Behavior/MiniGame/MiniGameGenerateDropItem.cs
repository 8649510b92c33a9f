/*
 * Asks the manager's drop-item generator to produce a drop, if the manager and the generator both
 * exist, then finishes.
 */
using HutongGames.PlayMaker;
using DG.Tweening;
using UnityEngine;

//小游戏，生成下落物
namespace HutongGames.PlayMaker.Actions.Behavior.MiniGame
{
	[ActionCategory("MiniGame")]
	[Tooltip("小游戏: 生成下落物关卡目标")]
	public class MiniGameGenerateDropItem : FsmStateAction 
	{
		public MiniGameGenerateDropItem()
		{
			Debug.Log("######## Construction MiniGameGenerateDropItem.");
		}

		public override void OnEnter()
		{
			//业务逻辑
			if(Game.MiniGame.MiniGameManager.GetInstance!= null &&
                Game.MiniGame.MiniGameManager.GetInstance.MiniGameDropItemGenerator != null)
			{
				Game.MiniGame.MiniGameManager.GetInstance.MiniGameDropItemGenerator.OnGenerate ();
			}

			Finish();
		}
	}
}
