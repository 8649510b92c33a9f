/*
 * Runs MiniGameManager.GetInstance.Update once each time the FSM enters this state, then finishes.
 * Repeated updates depend on the FSM looping back here.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions.Behavior.MiniGame
{
    [ActionCategory("MiniGame")]
    [Tooltip("小游戏: 角色更新")]
    public class PlayerUpdate : FsmStateAction
    {
        public PlayerUpdate()
        {
            Debug.Log("######## Construction PlayerUpdate.");
        }

        public override void OnEnter()
        {
            Game.MiniGame.MiniGameManager.GetInstance.Update();

            Finish();
        }
    }
}
