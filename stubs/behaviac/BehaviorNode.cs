// Part of the behaviac runtime stand-in: the base of every node and attachment, with the enter/tick/exit cycle.
using System.Collections.Generic;

namespace behaviac
{
    public class BehaviorNode
    {
        internal readonly List<BehaviorNode> m_children = new List<BehaviorNode>();
        private string m_className;
        private int m_nodeId = -1;
        private bool m_hasEvents;
        private EBTStatus m_status = EBTStatus.BT_INVALID;

        public void SetClassNameString(string className)
        {
            m_className = className;
        }

        public void SetId(int id)
        {
            m_nodeId = id;
        }

        internal int NodeId
        {
            get { return m_nodeId; }
        }

        public bool HasEvents()
        {
            return m_hasEvents;
        }

        public void SetHasEvents(bool hasEvents)
        {
            m_hasEvents = hasEvents;
        }

        public void AddChild(BehaviorNode child)
        {
            m_children.Add(child);
        }

        protected virtual EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            return EBTStatus.BT_SUCCESS;
        }

        internal EBTStatus CallUpdate(Agent agent, EBTStatus childStatus)
        {
            return update_impl(agent, childStatus);
        }

        // One tick: a node that is not running is entered first; a node that ends is exited.
        internal EBTStatus Exec(Agent agent)
        {
            if (m_status != EBTStatus.BT_RUNNING && !OnEnter(agent))
            {
                m_status = EBTStatus.BT_FAILURE;
                return m_status;
            }
            m_status = Tick(agent);
            if (m_status != EBTStatus.BT_RUNNING)
            {
                OnExit(agent, m_status);
            }
            return m_status;
        }

        // Drops any running state of this node and its children, so the next Exec enters afresh.
        internal virtual void Abort()
        {
            m_status = EBTStatus.BT_INVALID;
            for (int i = 0; i < m_children.Count; i++)
            {
                m_children[i].Abort();
            }
        }

        internal virtual bool OnEnter(Agent agent)
        {
            return true;
        }

        internal virtual EBTStatus Tick(Agent agent)
        {
            return CallUpdate(agent, EBTStatus.BT_RUNNING);
        }

        internal virtual void OnExit(Agent agent, EBTStatus status)
        {
        }
    }
}
