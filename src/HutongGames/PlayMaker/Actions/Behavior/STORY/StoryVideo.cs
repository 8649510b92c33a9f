/*
 * PlayMaker story action that packs the video name and time into a StoryPlayData, sends it as the
 * ui_story_video notification and finishes right away.
 */
using GameStory;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions.Behavior.STORY
{
    [ActionCategory("BehaviorSTORY")]
    [Tooltip(" 剧情: 视频.")]
    public class StoryVideo : FsmStateAction
    {
        [Tooltip("视频资源名")]
        public string mVedioName;

        [Tooltip("视频播放开始后，不可跳过的时间，0表示默认长度")]
        public float mPlayTime = 0;

        public override void OnEnter()
        {
            StoryPlayData data = new StoryPlayData();
            data._res = mVedioName;
            data._time = mPlayTime;
            GlobalFunction.SendNotification(ENotificationIDs.ui_story_video,data);
            Finish();
        }
    }
}
