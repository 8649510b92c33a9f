/*
 * Provides one lazily found scene instance of T: Instance uses an existing T in the scene or
 * creates a GameObject named after the type, and OnDestroy clears the cached reference so the next
 * access searches again.
 */
using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    protected static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
				_instance = FindObjectOfType<T>();

                if (_instance == null)
                {
                    GameObject obj = new GameObject(typeof(T).Name);
                    _instance = obj.AddComponent<T>();
                }
            }
            return _instance;
        }
    }
    public static bool IsNull(){
        return _instance == null;
    }

    public static bool Enabled
    {
        get
        {
            // Unlike Instance, Enabled and IsNull never create an instance.
            if (_instance)
            {
                return _instance.gameObject.activeSelf;
            }

            return false;
        }

        set
        {
            if (_instance)
            {
                _instance.gameObject.SetActive(value);
            }
        }
    }

   
    protected virtual void OnDestroy()
    {
        _instance = null;
    }
}
