// Part of the Unity engine stand-in: MonoBehaviour, scripts with Unity's messages and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool m_Awoken;
        [NonSerialized] internal bool m_Started;
        [NonSerialized] internal bool m_OnEnableCalled;
        [NonSerialized] internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();

        public bool useGUILayout { get; set; }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                return null;
            }
            if (m_GameObject == null || !m_GameObject.activeInHierarchy || m_Destroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(this, routine);
            m_Coroutines.Add(c);
            StandIn.Player.AddCoroutine(c);
            c.Step();
            return c;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Messages.Find(GetType(), methodName, value == null ? 0 : 1);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return StartCoroutine((IEnumerator)m.Invoke(this, value == null ? null : new object[] { value }));
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.m_Owner == this)
            {
                routine.Stop();
            }
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in m_Coroutines.ToArray())
            {
                if (c.m_Routine == routine)
                {
                    c.Stop();
                }
            }
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in m_Coroutines.ToArray())
            {
                if (c.m_MethodName == methodName)
                {
                    c.Stop();
                }
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in m_Coroutines.ToArray())
            {
                c.Stop();
            }
            m_Coroutines.Clear();
        }

        internal override void SyncState()
        {
            if (m_Destroyed || m_GameObject == null)
            {
                return;
            }
            if (!m_GameObject.activeInHierarchy)
            {
                if (m_OnEnableCalled)
                {
                    m_OnEnableCalled = false;
                    Messages.Call(this, "OnDisable");
                }
                StopAllCoroutines();
                return;
            }
            if (!m_Awoken)
            {
                m_Awoken = true;
                StandIn.Player.Register(this);
                Messages.Call(this, "Awake");
                if (m_Destroyed || !m_GameObject.activeInHierarchy)
                {
                    return;
                }
            }
            if (enabled && !m_OnEnableCalled)
            {
                m_OnEnableCalled = true;
                Messages.Call(this, "OnEnable");
            }
            else if (!enabled && m_OnEnableCalled)
            {
                m_OnEnableCalled = false;
                Messages.Call(this, "OnDisable");
            }
        }

        internal override void OnRemoved()
        {
            if (m_OnEnableCalled)
            {
                m_OnEnableCalled = false;
                Messages.Call(this, "OnDisable");
            }
            StopAllCoroutines();
            if (m_Awoken)
            {
                Messages.Call(this, "OnDestroy");
            }
        }

        // Runs Start once, before the first Update, while the script is active and enabled.
        internal void RunStart()
        {
            if (m_Started || m_Destroyed || !isActiveAndEnabled)
            {
                return;
            }
            m_Started = true;
            object r = Messages.Call(this, "Start");
            IEnumerator e = r as IEnumerator;
            if (e != null && !m_Destroyed && isActiveAndEnabled)
            {
                StartCoroutine(e);
            }
        }
    }

    // Finds and calls Unity's message methods (public or not) by name, as the engine does.
    internal static class Messages
    {
        private static readonly Dictionary<(Type, string, int), MethodInfo> s_Cache = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo Find(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            MethodInfo found;
            if (s_Cache.TryGetValue(key, out found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == argCount && !m.IsGenericMethodDefinition)
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null)
                {
                    break;
                }
            }
            s_Cache[key] = found;
            return found;
        }

        internal static bool Has(Type type, string name)
        {
            return Find(type, name, 0) != null;
        }

        internal static object Call(MonoBehaviour target, string name)
        {
            MethodInfo m = Find(target.GetType(), name, 0);
            if (m == null)
            {
                return null;
            }
            return Invoke(target, m, null);
        }

        internal static object Invoke(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }
    }
}
