/*
 * Transform utilities: a slash-separated hierarchy path for logging, and resets of a GameObject's
 * local transform. Null input is logged and answered with an empty string, or ignored.
 */
using UnityEngine;

public class TransformHelper
{
    public static string GetHierarchyPath(GameObject p_go)
    {
        if (p_go == null)
        {
            LogHelper.Log("p_go is null.");
            return string.Empty;
        }

        return GetHierarchyPath(p_go.transform);
    }

    public static string GetHierarchyPath(Transform p_transform)
    {
        if (p_transform == null)
        {
            LogHelper.Log("p_transform is null.");
            return string.Empty;
        }

        // Walks up to the root, prepending each parent's name; e.g. Canvas, Panel, Button gives
        // "Canvas/Panel/Button".
        string _path = p_transform.gameObject.name;
        while (p_transform.parent != null)
        {
            _path = p_transform.parent.name + "/" + _path;
            p_transform = p_transform.parent;
        }

        return _path;
    }

    /// <summary>
    /// Only local values change, so the object still follows its parent in world space.
    /// </summary>
    public static void ResetLocalTransform(GameObject p_go)
    {
        if (p_go == null) { return; }

        p_go.transform.localPosition = Vector3.zero;
        p_go.transform.localScale = Vector3.one;
        p_go.transform.localEulerAngles = Vector3.zero;
    }

    public static void ResetLocalPosition(GameObject p_go)
    {
        if (p_go == null) { return; }

        p_go.transform.localPosition = Vector3.zero;
    }
}
