/// <summary>
/// Static component lookups. GetComponentInParents checks the object and then each parent in turn,
/// returning the first match or null past the root. AddComponentIfNotExist returns the existing
/// component or adds one. Both warn and return null for a null object.
/// </summary>
public class ComponentHelper
{
    public ComponentHelper()
    {
    }

    public static T GetComponentInParents<T>(UnityEngine.GameObject p_go) where T : UnityEngine.Component
    {
        if (p_go == null)
        {
            LogHelper.LogWarnning("AddComponentIfNotExist, p_go is null.");
            return null;
        }
        T component = p_go.GetComponent<T>();
        if (component != null)
            return component;

        var parent_trans = p_go.transform.parent;
        if (parent_trans == null)
            return null;
        return GetComponentInParents<T>(parent_trans.gameObject);
    }

    public static T AddComponentIfNotExist<T>(UnityEngine.GameObject p_go) where T : UnityEngine.Component
    {
        if (p_go == null)
        {
            LogHelper.LogWarnning("AddComponentIfNotExist, p_go is null.");
            return null;
        }
        T component = p_go.GetComponent<T>();
        if (component != null)
            return component;

        component = p_go.AddComponent<T>();
        return component;
    }
}
