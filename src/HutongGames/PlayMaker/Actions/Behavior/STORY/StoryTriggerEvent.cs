/*
 * PlayMaker story action that sets time scale back to normal, fires a story trigger and/or starts
 * a battle, and then finishes at once. A zero ID skips its step. A started battle sets the
 * story-fight flag, which the battle-end and animation handlers clear later.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions.Behavior.STORY
{
    [ActionCategory("BehaviorSTORY")]
    [Tooltip(" 剧情: 调用触发器.")]
    public class StoryTriggerEvent : FsmStateAction
    {
        [Tooltip("触发器ID.")]
        public int _trigger_id;

        [Tooltip("战斗ID.")]
        public int _battle_id;

        [Tooltip("是否是支线任务.")]
        public bool _is_branch_task;

        public override void OnEnter()
        {
            Time.timeScale = 1.0f;
            if (_trigger_id != 0)
            {
                Proxy<TriggerProxy>.Instance.CheckTrigger(_trigger_id, TDStruct.TriggerType.Story);
            }
            if (_battle_id != 0)
            {
                Proxy<GameStoryProxy>.Instance.m_is_story_fight = true;
                if (_is_branch_task)
                {
                    // Branch-task battles get 0 as the second argument; main battles get the
                    // trigger ID.
                    Proxy<TriggerMsgProxy>.Instance.TriggerBranchTaskBattle(_battle_id, 0);
                }
                else
                {
                    Proxy<TriggerMsgProxy>.Instance.TriggerBattle(_battle_id, _trigger_id);
                }
            }
            Finish();
        }
    }
}
