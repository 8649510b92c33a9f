/*
 * PlayMaker story action that copies its openOtherUI flag into GameStoryProxy and finishes in the
 * same frame.
 */
namespace HutongGames.PlayMaker.Actions.Behavior.STORY
{
    [ActionCategory("BehaviorSTORY")]
    [Tooltip(" 剧情: 剧情中启用了其他UI.")]
    public class StoryUILogic : FsmStateAction
    {
        [Tooltip(" 剧情: 打开UI的时候设置为true. 结束的时候设置为false")]
        public bool openOtherUI = true;

        public override void OnEnter()
        {
            Proxy<GameStoryProxy>.Instance.m_story_open_ui = openOtherUI;
            Finish();
        }
    }
}
