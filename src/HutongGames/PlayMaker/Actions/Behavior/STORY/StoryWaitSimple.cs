/*
 * PlayMaker story action that waits for the notification named by _msg_enum. When it arrives, the
 * action sends "End" to the FSM, unregisters and finishes.
 */
using System;

namespace HutongGames.PlayMaker.Actions.Behavior.STORY
{
    [ActionCategory("BehaviorSTORY")]
    [Tooltip(" 剧情:注册消息等待.")]
    public class StoryWaitSimple : FsmStateAction
    {
        [Tooltip("消息id.")]
        public string _msg_enum;

        public override void OnEnter()
        {
            // Enum.Parse throws ArgumentException when the string is not an ENotificationIDs
            // member name.
            ENotificationIDs msg = (ENotificationIDs)Enum.Parse(typeof(ENotificationIDs), _msg_enum);
            Singleton<NotificationCenter>.instance.AddObserver(this, msg, CallBack, null);
        }

        private void CallBack(INotification noti)
        {
            Fsm.Event("End");
            ENotificationIDs msg = (ENotificationIDs)Enum.Parse(typeof(ENotificationIDs), _msg_enum);
            Singleton<NotificationCenter>.instance.RemoveObserver(this, msg, CallBack);
            Finish();
        }
    }
}
