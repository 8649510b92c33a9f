/*
 * Moves a falling item down by its FSM CurSpeed times the frame delta, but only while InBattle.
 * Its x is then snapped onto the lane given by the SlotIndex FSM variable.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions.Behavior.MiniGame
{
    [ActionCategory("MiniGame")]
    [Tooltip("小游戏: 下落物位置更新")]
    public class DropItemUpdatePos : FsmStateAction
    {
        public DropItemUpdatePos()
        {
            Debug.Log("######## Construction DropItemUpdatePos.");
        }

        public override void OnEnter()
        {
            //业务逻辑
            if (Game.MiniGame.MiniGameManager.GetInstance.GameState == Game.MiniGame.MiniGameState.InBattle)
            {
                //局部变量
                GameObject itemGo = this.Owner.transform.gameObject;
                Vector3 curWorldPos = itemGo.transform.position;
                FsmFloat CurSpeed = this.Fsm.Variables.GetFsmFloat("CurSpeed");
                FsmInt SlotIndex = this.Fsm.Variables.GetFsmInt("SlotIndex");

                // Example: CurSpeed 4 and a delta of 0.02 drop the item by 0.08 world units.
                Vector3 newWorldPos = new Vector3(curWorldPos.x, curWorldPos.y - CurSpeed.Value * Game.MiniGame.MiniGameManager.GetDelta(), curWorldPos.z);
                Camera camera = Game.MiniGame.MiniGameManager.GetInstance.MiniGameView.Camera;
                Vector3 newScreenPos = camera.WorldToViewportPoint(newWorldPos);
                // The lane sits a fraction SlotIndex/(DROP_SLOT_COUNT-1) of the way between the
                // generator's left and right viewport x. Example: with 5 slots, slot 0 is the left
                // bound, slot 2 is the midpoint at t 0.5, and slot 4 is the right bound. Viewport
                // y and z carry over, so height and depth stay as computed.
                newScreenPos.x = Mathf.Lerp(Game.MiniGame.MiniGameDropItemGenerator.GENERATOR_LEFT_POS.x, 
                    Game.MiniGame.MiniGameDropItemGenerator.GENERATOR_RIGHT_POS.x,
                    (SlotIndex.Value * 1.0f / (Game.MiniGame.MiniGameDropItemGenerator.DROP_SLOT_COUNT - 1)));

                newWorldPos = camera.ViewportToWorldPoint(newScreenPos);
                itemGo.transform.position = newWorldPos;
            }
            Finish();
        }
    }
}
