/*
 * Static GameObject utilities, most of which return quietly on a null object. Some forward to
 * TransformHelper or ComponentHelper. The others toggle activity, attach a timed auto-hide
 * component, turn off animation auto-play or run an action on each direct child.
 */
using System;
using UnityEngine;

internal class GameObjectHelper
{
    public GameObjectHelper()
    {
    }

    public static string GetHierarchyPath(GameObject p_go)
    {
        return TransformHelper.GetHierarchyPath(p_go);
    }

    public static void SetActive(GameObject p_go, bool p_is_active)
    {
        if (p_go == null)
            return;
        p_go.SetActive(p_is_active);
    }

    public static void AutoHideGoByTime(GameObject p_go, float p_default_wait_time = 5f)
    {
        if (p_go == null)
            return;
        // An existing AutoHideByTime is reused, so repeated calls only set its wait time again.
        var auto_hide = AddComponentIfNotExist<AutoHideByTime>(p_go);
        auto_hide.SetWaitSec(p_default_wait_time);
    }

    public static void ResetFxGameObject(GameObject p_go)
    {
        if (p_go == null)
            return;
        // Turning it off and then on runs OnDisable and OnEnable on its components.
        p_go.SetActive(false);
        p_go.SetActive(true);
    }

    public static void DestroyGameObject(GameObject p_go)
    {
        if (p_go == null)
            return;
        // Deactivated first because Destroy takes effect at the end of the frame, so the object
        // vanishes at once.
        p_go.SetActive(false);
        GameObject.Destroy(p_go);
    }

    public static T GetComponentInParents<T>(GameObject p_go) where T : Component
    {
        return ComponentHelper.GetComponentInParents<T>(p_go);
    }

    public static T AddComponentIfNotExist<T>(GameObject p_go) where T : Component
    {
        return ComponentHelper.AddComponentIfNotExist<T>(p_go);
    }

    public static void CloseAnimationAutoPlay(GameObject p_go)
    {
        if (p_go == null)
        {
            LogHelper.LogWarnning("CloseAnimationAutoPlay is null.");
            return;
        }
        var animation = p_go.GetComponent<UnityEngine.Animation>();
        if (animation == null)
        {
            LogHelper.Log("animation is null: " + TransformHelper.GetHierarchyPath(p_go.transform));
            return;
        }

        animation.playAutomatically = false;
    }

    public static void UpdateChild(GameObject p_root, Action<GameObject> p_action)
    {
        if (p_root == null)
            return;
        if (p_action == null)
            return;
        // Only direct children are visited, not deeper descendants.
        var child_count = p_root.transform.childCount;
        for (int i = (child_count - 1); i >= 0; --i)
        // avoid unexpected removing
        // since uduring each round
        // new items will not effect old items
        // so start from the last item
        {
            var child_transform = p_root.transform.GetChild(i);
            p_action(child_transform.gameObject);
        }
    }
}
