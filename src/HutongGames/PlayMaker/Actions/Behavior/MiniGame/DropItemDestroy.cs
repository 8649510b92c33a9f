/*
 * Removes the FSM's owner object from the view's drop-item list, then destroys that object and
 * finishes.
 */
using System.Collections.Generic;
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions.Behavior.MiniGame
{
    [ActionCategory("MiniGame")]
    [Tooltip("小游戏: 销毁下落物")]
    public class DropItemDestroy : FsmStateAction
    {
        public DropItemDestroy()
        {
            Debug.Log("######## Construction DropItemDestroy.");
        }

        public override void OnEnter()
        {
            // Removal comes first so the list never holds an object that is being destroyed.
            Game.MiniGame.MiniGameManager.GetInstance.MiniGameView.PlayMakerDropItemGoList.Remove(this.Owner);
            //业务逻辑
            GameObjectHelper.DestroyGameObject(this.Owner);


            Finish();
        }
    }
}
