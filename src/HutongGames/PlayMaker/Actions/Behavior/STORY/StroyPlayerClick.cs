/*
 * PlayMaker story action that turns a press-and-release of a touch or the left mouse button into a
 * ui_story_skip_one notification. Checks are spaced at least 0.5 s apart, and nothing is sent
 * while GameStoryProxy reports that skipping is not allowed. The state only finishes early, when
 * no trigger event is set; otherwise it keeps polling in OnUpdate.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions.Behavior.STORY
{
    [ActionCategory("BehaviorSTORY")]
    [Tooltip(" 剧情: 跳过对话.")]
    public class StroyPlayerClick : FsmStateAction
    {
        public class EventSend 
        {
            public FsmEvent triggerEvent;                
        }

        #region Params

        bool touchStart = false;
        bool touchEnd = false;

        /// <summary>
        /// Set only here and after a release, not in OnEnter, so a re-entered state keeps whatever
        /// delay is left.
        /// </summary>
        float waitTime = 0.5f;

        [Tooltip("监听到的事件(目标).")]
        [UIHint(UIHint.FsmEvent)]
        public EventSend eventsend;

        #endregion

       public override void OnEnter()
        {
            // With no event configured, the action finishes at once and never polls input.
            if (eventsend == null)
            {
                Finish();
                return;
            }

            if (eventsend.triggerEvent == null)
            {
                Finish();
                return;
            }

            touchEnd = false;
            touchStart = false;
        }
       public override void OnUpdate()
       {

           if (waitTime > 0)
           {
               waitTime -= Time.deltaTime;
               return;
           }


            // A press is caught from any touch that began this frame or a left-button press.
            if (!touchStart)
            {
                for (int i = 0; i < Input.touchCount; ++i)
                {
                    if (Input.GetTouch(i).phase == TouchPhase.Began)
                    {
                        touchStart = true;
                        break;
                    }
                }

                if (Input.GetMouseButtonDown(0))
                {
                    touchStart = true;
                }
            }

            // Runs in the same frame as the press check, so a press and release in one frame
            // counts as a click.
            if (touchStart)
            {
                for (int i = 0; i < Input.touchCount; ++i)
                {
                    if (Input.GetTouch(i).phase == TouchPhase.Ended)
                    {
                        touchEnd = true;
                        break;
                    }
                }

                if (Input.GetMouseButtonUp(0))
                {
                    touchEnd = true;
                }
            }

            if (touchEnd)
            {
                // The delay restarts before the skip check. While skipping is blocked, touchEnd
                // stays set, so the click is retried every 0.5 s until GetCanSkip returns true.
                waitTime = 0.5f;
                if (!Proxy<GameStoryProxy>.Instance.GetCanSkip())
                {
                    return;
                }
                GlobalFunction.SendNotification(ENotificationIDs.ui_story_skip_one, null);

                touchEnd = false;
                touchStart = false;
            }
        }
       public void Dispose()
        {

        }

    }
}
