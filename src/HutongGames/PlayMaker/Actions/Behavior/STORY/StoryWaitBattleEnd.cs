/*
 * PlayMaker story action that holds its state until a battle_end notification arrives. It then
 * sends "Win" or "Lose" to the FSM, clears the story-fight flag, tells GameStoryProxy the story
 * battle ended and finishes.
 */
using System;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions.Behavior.STORY
{
    [ActionCategory("BehaviorSTORY")]
    [Tooltip(" 剧情: 等待战斗结束.")]
    public class StoryWaitBattleEnd : FsmStateAction
    {
        [Tooltip("触发器ID.")]
        public int _trigger_id;

        public override void OnEnter()
        {
            // No Finish here, so the FSM stays in this state until OnBattleEnd runs.
            Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.battle_end, new Action<INotification>(this.OnBattleEnd), null);
        }

        private void OnBattleEnd(INotification notification)
        {
            // The handling is deferred by one frame; the notification body is passed through as
            // the timer argument.
            Singleton<TimerManager>.instance.AddFrameTimerAction(1, delegate (object obj)
            {
                BattleInfo battleInfo = obj as BattleInfo;
                // A result of 1 counts as a win; every other value sends "Lose".
                if (battleInfo.result.result == 1)
                {
                    base.Fsm.Event("Win");
                }
                else
                {
                    base.Fsm.Event("Lose");
                }
                Singleton<NotificationCenter>.instance.RemoveObserver(this, ENotificationIDs.battle_end, new Action<INotification>(this.OnBattleEnd));
                Proxy<GameStoryProxy>.Instance.m_is_story_fight = false;
                Proxy<GameStoryProxy>.Instance.OnStoryBattleEnd();
                Finish();
            }, notification.Body);
        }
    }
}
