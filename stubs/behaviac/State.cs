// Part of the behaviac runtime stand-in: an FSM state with its enter preconditions, transitions and success effectors.
using System.Collections.Generic;

namespace behaviac
{
    public class State : BehaviorNode
    {
        protected internal bool m_bIsEndState;
        private readonly List<Precondition> m_preconditions = new List<Precondition>();
        private readonly List<Effector> m_effectors = new List<Effector>();
        private readonly List<Transition> m_transitions = new List<Transition>();
        private int m_nextStateId = -1;

        public void Attach(BehaviorNode attachment, bool isPrecondition, bool isEffector, bool isTransition)
        {
            if (isPrecondition)
            {
                m_preconditions.Add((Precondition)attachment);
            }
            else if (isEffector)
            {
                m_effectors.Add((Effector)attachment);
            }
            else if (isTransition)
            {
                m_transitions.Add((Transition)attachment);
            }
        }

        // The state chosen by the transition taken in the last tick, or -1.
        internal int NextStateId
        {
            get { return m_nextStateId; }
        }

        // Every precondition runs, in order (they have side effects); the first result stands
        // as it is, each later one is combined by its IsAnd.
        internal override bool OnEnter(Agent agent)
        {
            m_nextStateId = -1;
            bool entered = true;
            for (int i = 0; i < m_preconditions.Count; i++)
            {
                Precondition precondition = m_preconditions[i];
                bool passed = precondition.CallUpdate(agent, EBTStatus.BT_RUNNING) == EBTStatus.BT_SUCCESS;
                if (i == 0)
                {
                    entered = passed;
                }
                else
                {
                    entered = precondition.IsAnd ? entered && passed : entered || passed;
                }
            }
            return entered;
        }

        internal override EBTStatus Tick(Agent agent)
        {
            EBTStatus status = CallUpdate(agent, EBTStatus.BT_RUNNING);
            if (m_bIsEndState)
            {
                return EBTStatus.BT_SUCCESS;
            }
            for (int i = 0; i < m_transitions.Count; i++)
            {
                if (m_transitions[i].Evaluate(agent, status))
                {
                    m_nextStateId = m_transitions[i].TargetStateId;
                    return EBTStatus.BT_SUCCESS;
                }
            }
            return status;
        }

        internal override void OnExit(Agent agent, EBTStatus status)
        {
            if (status != EBTStatus.BT_SUCCESS)
            {
                return;
            }
            for (int i = 0; i < m_effectors.Count; i++)
            {
                m_effectors[i].CallUpdate(agent, status);
            }
        }
    }
}
