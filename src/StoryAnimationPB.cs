/*
 * Playable behaviour that does the same post-story handoff as StoryAnimationControl: once duration
 * seconds pass, it re-enables the UI, clears the story-fight flag, enters PVE, destroys obj and
 * sends "End". Init carries all of it; the graph callbacks do nothing.
 */
using Game.PVE;
using UnityEngine;
using UnityEngine.Playables;

public class StoryAnimationPB : PlayableBehaviour
{
    public void Init(GameObject obj, double duration)
    {
        PVEManager.SetRenderFog(obj);
        // The timer runs on its own delay, not on the playable's time, so pausing the graph does
        // not delay the handoff.
        Singleton<TimerManager>.instance.AddTimerAction((float)duration, delegate (object obj1)
        {
            Main.GetUIRoot().gameObject.SetActive(true);
            Proxy<GameStoryProxy>.Instance.m_is_story_fight = false;
            PVEManager.EnterPVE();
            MonoBehaviour.Destroy(obj);
            Proxy<GameStoryProxy>.Instance.SendCurFsmEvent("End");
        });
    }

    public override void OnGraphStart(Playable playable)
    {
    }

    public override void OnGraphStop(Playable playable)
    {

    }

    public override void OnBehaviourPlay(Playable playable, FrameData info)
    {
    }

    public override void OnBehaviourPause(Playable playable, FrameData info)
    {
    }

    public override void PrepareFrame(Playable playable, FrameData info)
    {
    }
}
