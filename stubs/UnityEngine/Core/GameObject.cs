// Part of the Unity engine stand-in: GameObject, a node of the object tree holding components.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        private static readonly List<GameObject> s_All = new List<GameObject>();

        [NonSerialized] internal readonly List<Component> m_Components = new List<Component>();
        [NonSerialized] internal bool m_DontDestroy;
        // A loaded prefab: kept out of the scene (never active in the hierarchy, not found), copied by Instantiate.
        [NonSerialized] internal bool m_IsAsset;
        private Transform m_Transform;
        private bool m_ActiveSelf = true;

        public GameObject()
            : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            tag = "Untagged";
            // Every object gets a RectTransform in this stub, whereas Unity gives ordinary
            // GameObjects a plain Transform and uses RectTransform only for UI objects.
            m_Transform = new RectTransform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            s_All.Add(this);
        }

        public GameObject(string name, params Type[] components)
            : this(name)
        {
            foreach (Type t in components)
            {
                AddComponent(t);
            }
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any int is stored here, whereas Unity accepts only layers 0 to 31 and logs an error for
        /// other values.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// Any string is accepted as a tag here, and CompareTag and FindGameObjectWithTag just
        /// compare strings, whereas Unity throws for a tag that is not defined in the Tag Manager.
        /// </summary>
        public string tag { get; set; }
        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_Transform; t != null; t = t.parent)
                {
                    if (!t.gameObject.m_ActiveSelf || t.m_Parent == null && t.gameObject.m_IsAsset)
                    {
                        return false;
                    }
                }
                return !m_Destroyed;
            }
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        internal static List<GameObject> AllObjects()
        {
            s_All.RemoveAll(g => g.m_Destroyed);
            return s_All.FindAll(g => !g.m_Transform.root.gameObject.m_IsAsset);
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value || m_Destroyed)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            m_ActiveSelf = value;
            if (wasActive != activeInHierarchy)
            {
                SyncTree();
            }
        }

        // Sends Awake/OnEnable/OnDisable to the scripts of this object and its children after a change.
        internal void SyncTree()
        {
            foreach (Component c in m_Components.ToArray())
            {
                if (!c.m_Destroyed)
                {
                    c.SyncState();
                }
            }
            Transform t = m_Transform;
            for (int i = 0; i < t.childCount; i++)
            {
                Transform child = t.GetChild(i);
                if (child.gameObject.m_ActiveSelf)
                {
                    child.gameObject.SyncTree();
                }
            }
        }

        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            if (name.StartsWith("/"))
            {
                string rest = name.Substring(1);
                int slash = rest.IndexOf('/');
                string first = slash < 0 ? rest : rest.Substring(0, slash);
                foreach (GameObject root in AllObjects())
                {
                    if (root.m_Transform.parent == null && root.name == first)
                    {
                        Transform found = slash < 0 ? root.m_Transform : root.m_Transform.Find(rest.Substring(slash + 1));
                        if (found != null && found.gameObject.activeInHierarchy)
                        {
                            return found.gameObject;
                        }
                    }
                }
                return null;
            }
            int s = name.IndexOf('/');
            string head = s < 0 ? name : name.Substring(0, s);
            foreach (GameObject go in AllObjects())
            {
                if (go.name != head || !go.activeInHierarchy)
                {
                    continue;
                }
                Transform found = s < 0 ? go.m_Transform : go.m_Transform.Find(name.Substring(s + 1));
                if (found != null && found.gameObject.activeInHierarchy)
                {
                    return found.gameObject;
                }
            }
            return null;
        }

        public static GameObject FindWithTag(string tag)
        {
            return FindGameObjectWithTag(tag);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in AllObjects())
            {
                if (go.tag == tag && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// This stub does not check DisallowMultipleComponent, so a second component of such a type
        /// is added, whereas Unity refuses to add it.
        /// </summary>
        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                return m_Transform;
            }
            if (componentType.IsAbstract || !typeof(Component).IsAssignableFrom(componentType))
            {
                Debug.LogError("AddComponent asking for invalid type " + componentType);
                return null;
            }
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type t in new Type[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                {
                    if (t != null && GetComponent(t) == null)
                    {
                        AddComponent(t);
                    }
                }
            }
            Component c = CreateComponent(componentType);
            m_Components.Add(c);
            if (activeInHierarchy)
            {
                c.SyncState();
            }
            return c;
        }

        internal Component CreateComponent(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.m_GameObject = this;
            return c;
        }

        public T GetComponent<T>()
        {
            Component c = GetComponent(typeof(T));
            return c == null ? default(T) : (T)(object)c;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
            {
                if (!c.m_Destroyed && type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in m_Components)
            {
                if (!c.m_Destroyed && c.GetType().Name == type)
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            Collect(typeof(T), false, true, list);
            return list.ToArray();
        }

        public Component[] GetComponents(Type type)
        {
            List<Component> list = new List<Component>();
            Collect(type, false, true, list);
            return list.ToArray();
        }

        private void Collect<T>(Type type, bool children, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return;
            }
            foreach (Component c in m_Components)
            {
                if (!c.m_Destroyed && type.IsInstanceOfType(c))
                {
                    list.Add((T)(object)c);
                }
            }
            if (children)
            {
                for (int i = 0; i < m_Transform.childCount; i++)
                {
                    m_Transform.GetChild(i).gameObject.Collect(type, true, includeInactive, list);
                }
            }
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            Component c = GetComponentInChildren(typeof(T), includeInactive);
            return c == null ? default(T) : (T)(object)c;
        }

        public Component GetComponentInChildren(Type type)
        {
            return GetComponentInChildren(type, false);
        }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            List<Component> list = new List<Component>();
            Collect(type, true, includeInactive, list);
            return list.Count > 0 ? list[0] : null;
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            Collect(typeof(T), true, includeInactive, list);
            return list.ToArray();
        }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result)
        {
            result.Clear();
            Collect(typeof(T), true, includeInactive, result);
        }

        public Component[] GetComponentsInChildren(Type type)
        {
            return GetComponentsInChildren(type, false);
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            List<Component> list = new List<Component>();
            Collect(type, true, includeInactive, list);
            return list.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            Component c = GetComponentInParent(typeof(T));
            return c == null ? default(T) : (T)(object)c;
        }

        public Component GetComponentInParent(Type type)
        {
            for (Transform t = m_Transform; t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy)
                {
                    continue;
                }
                Component c = t.gameObject.GetComponent(type);
                if (c != null)
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponentsInParent<T>()
        {
            return GetComponentsInParent<T>(false);
        }

        public T[] GetComponentsInParent<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            for (Transform t = m_Transform; t != null; t = t.parent)
            {
                t.gameObject.Collect(typeof(T), false, includeInactive, list);
            }
            return list.ToArray();
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        // Calls the named method on every script of this object that has it (with the value when it takes one).
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.m_Destroyed)
                {
                    continue;
                }
                MethodInfo m = Messages.Find(mb.GetType(), methodName, 1);
                if (m != null)
                {
                    received = true;
                    Messages.Invoke(mb, m, new object[] { value });
                    continue;
                }
                m = Messages.Find(mb.GetType(), methodName, 0);
                if (m != null)
                {
                    received = true;
                    Messages.Invoke(mb, m, null);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public void BroadcastMessage(string methodName)
        {
            BroadcastMessage(methodName, null);
        }

        public void BroadcastMessage(string methodName, object parameter)
        {
            SendMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
            for (int i = 0; i < m_Transform.childCount; i++)
            {
                GameObject child = m_Transform.GetChild(i).gameObject;
                if (child.activeInHierarchy)
                {
                    child.BroadcastMessage(methodName, parameter);
                }
            }
        }

        internal override void DestroyNow()
        {
            if (m_Destroyed)
            {
                return;
            }
            // As in Unity, the object's own scripts see their children still there in OnDestroy.
            foreach (Component c in m_Components.ToArray())
            {
                if (c is Transform)
                {
                    continue;
                }
                c.DestroyNow();
            }
            for (int i = m_Transform.childCount - 1; i >= 0; i--)
            {
                m_Transform.GetChild(i).gameObject.DestroyNow();
            }
            m_Transform.DetachFromParent();
            m_Transform.m_Destroyed = true;
            m_Destroyed = true;
            s_All.Remove(this);
        }

        // Destroys every object (tests and Player.Reset).
        internal static void DestroyAll(bool keepDontDestroy)
        {
            foreach (GameObject go in s_All.ToArray())
            {
                if (!go.m_Destroyed && go.m_Transform.parent == null && !(keepDontDestroy && go.m_DontDestroy))
                {
                    go.DestroyNow();
                }
            }
        }
    }
}
