/*
 * PlayMaker story action that broadcasts the Show flag as the ui_story_visable notification and
 * finishes at once.
 */
using GameStory;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions.Behavior.STORY
{
    [ActionCategory("BehaviorSTORY")]
    [Tooltip(" 剧情: 显隐UI.")]
    public class StoryUIVisable : FsmStateAction
    {
        public bool Show = true;

        public override void OnEnter()
        {
            GlobalFunction.SendNotification(ENotificationIDs.ui_story_visable, Show);
            Finish();
        }
    }
}
