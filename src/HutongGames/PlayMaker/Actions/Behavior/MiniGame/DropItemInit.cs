/*
 * Entering this state does nothing but finish, so the FSM moves on at once.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions.Behavior.MiniGame
{
    [ActionCategory("MiniGame")]
    [Tooltip("小游戏: 下落物初始化")]
    public class DropItemInit : FsmStateAction
    {
        public DropItemInit()
        {
            Debug.Log("######## Construction DropItemInit.");
        }

        public override void OnEnter()
        {

            Finish();
        }
    }
}
