/*
 * FSM action for a coin caught in the gold mode: it hands the catch to the player controller,
 * which adds to WinCounter, and then finishes.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions.Behavior.MiniGame
{
    [ActionCategory("MiniGame")]
    [Tooltip("小游戏: 金币关卡，接触金币")]
    public class DropGoldContactGold : FsmStateAction
    {
        public DropGoldContactGold()
        {
            Debug.Log("######## Construction DropGoldContactGold.");
        }

        public override void OnEnter()
        {

            LogHelper.Log("MiniGame DropGold ContactGold.");
            Game.MiniGame.MiniGameManager.GetInstance.MiniGamePlayerController.DropGoldContactGold();


            Finish();
        }
    }
}
