/*
 * Declares the play modes that AnimationConfig switches on, plus a component holding a scene
 * object's idle and trigger clips, the trigger wrap mode and a hidden IsPlayed flag.
 */
using UnityEngine;

public enum AnimationType
{
    PlayOnce,
    /// <summary>
    /// AnimationConfig has no branch for this mode and logs an error every frame while it is set.
    /// </summary>
    PlayWhenSelect,
    PlayWhenActive,
    Default,
}

public class BindSceneObj : MonoBehaviour {

    [Header("默认动画")]
    public AnimationClip IdleAnimation;

    [Header("互动动画")]
    public AnimationClip TrigAnimation;

    public WrapMode TrigAnimationMode;

    [HideInInspector]
    public bool IsPlayed = false;
}
