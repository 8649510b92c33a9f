/*
 * A MonoBehaviour that plays a named animation once, on the frame after its flag is set. It also
 * has a static helper that cross-fades an object's Animation component to a clip and sets the wrap
 * mode. The helper logs and returns when the object or the component is missing.
 */
using UnityEngine;

internal class AnimationHelper : MonoBehaviour
{
    public bool m_play_anim = false;
    public string m_to_play_anim_name = string.Empty;

    public AnimationHelper()
    {
    }

    public void Update()
    {
        if (m_play_anim == true)
        {
            // The flag is cleared before playing, so the clip starts once per request; setting the
            // flag again replays it.
            m_play_anim = false;
            PlayGateAnimation(this.gameObject, m_to_play_anim_name, WrapMode.Once);
        }
    }

    public static void PlayGateAnimation(UnityEngine.GameObject p_go, string p_anim, WrapMode t_wrap_mode)
    {
        LogHelper.Log(GameObjectHelper.GetHierarchyPath(p_go)
            + " .PlayGateAnimation: " + p_go + ", " + t_wrap_mode);
        if (p_go == null)
        {
            LogHelper.LogWarnning("go is null.");
            return;
        }
        var animation = p_go.GetComponent<UnityEngine.Animation>();
        if (animation == null)
        {
            LogHelper.Log("animation is null: " + TransformHelper.GetHierarchyPath(p_go.transform));
            return;
        }

        // The blend takes 0.1 seconds, and the wrap mode is set on the whole component after the
        // fade starts.
        animation.CrossFade(p_anim, 0.1f);
        animation.wrapMode = t_wrap_mode;
    }
}
