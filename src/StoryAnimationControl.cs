/*
 * Plays a story animation and, once its clip length has passed, restores the UI root, clears the
 * story-fight flag, enters PVE, destroys this object and sends "End" to the current story FSM.
 */
using Game.PVE;
using UnityEngine;

class StoryAnimationControl : MonoBehaviour
{
    public void Start()
    {
        Animation anim = GetComponent<Animation>();
        // Without an Animation component the timer is never scheduled, so none of the follow-up
        // steps run.
        if (anim != null)
        {
            float time = anim.clip.length;
            PVEManager.SetRenderFog(this.gameObject);
            Singleton<TimerManager>.instance.AddTimerAction(time, delegate (object obj)
            {
                Main.GetUIRoot().gameObject.SetActive(true);
                Proxy<GameStoryProxy>.Instance.m_is_story_fight = false;
                PVEManager.EnterPVE();
                Destroy(this.gameObject);
                Proxy<GameStoryProxy>.Instance.SendCurFsmEvent("End");
            });
        }
    }
}
