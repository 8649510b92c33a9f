// Part of the Unity engine stand-in: the listener list shared by the UnityEvent types.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized]
        private List<Delegate> m_Listeners;

        // Listeners added at run time are not copied with their owner, as in Unity.
        private List<Delegate> Listeners
        {
            get { return m_Listeners ?? (m_Listeners = new List<Delegate>()); }
        }

        // Listeners set in the editor; there is no editor here, so there are none.
        public int GetPersistentEventCount()
        {
            return 0;
        }

        public void RemoveAllListeners()
        {
            Listeners.Clear();
        }

        protected void AddDelegate(Delegate call)
        {
            if (call != null)
            {
                Listeners.Add(call);
            }
        }

        protected void RemoveDelegate(Delegate call)
        {
            int i = Listeners.LastIndexOf(call);
            if (i >= 0)
            {
                Listeners.RemoveAt(i);
            }
        }

        // A copy, so listeners added or removed while the event runs take effect on the next Invoke.
        protected Delegate[] Snapshot()
        {
            return Listeners.ToArray();
        }
    }
}
