/*
 * FSM action for a stone hit in the gold mode: the player controller stuns the player, and the
 * action then finishes.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions.Behavior.MiniGame
{
    [ActionCategory("MiniGame")]
    [Tooltip("小游戏: 金币关卡，接触石头")]
    public class DropGoldContactStone : FsmStateAction
    {
        public DropGoldContactStone()
        {
            Debug.Log("######## Construction DropGoldContactStone.");
        }

        public override void OnEnter()
        {

            LogHelper.Log("MiniGame DropGold ContactStone.");
            Game.MiniGame.MiniGameManager.GetInstance.MiniGamePlayerController.DropGoldContactStone();


            Finish();
        }
    }
}
