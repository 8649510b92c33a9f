// Part of the behaviac runtime stand-in: the state machine; transitions taken in a tick are followed in the same tick.
namespace behaviac
{
    public class FSM : BehaviorNode
    {
        private const int MaxHopsPerTick = 100;
        private int m_initialId = -1;
        private int m_currentId = -1;

        public int InitialId
        {
            get { return m_initialId; }
            set { m_initialId = value; }
        }

        internal int CurrentId
        {
            get { return m_currentId; }
        }

        internal override bool OnEnter(Agent agent)
        {
            m_currentId = m_initialId;
            return true;
        }

        internal override EBTStatus Tick(Agent agent)
        {
            for (int hop = 0; hop < MaxHopsPerTick; hop++)
            {
                State state = FindState(m_currentId);
                if (state == null)
                {
                    Agent.LogMessage("behaviac: no state " + m_currentId);
                    return EBTStatus.BT_FAILURE;
                }
                EBTStatus status = state.Exec(agent);
                if (status == EBTStatus.BT_RUNNING || state.NextStateId < 0)
                {
                    return status;
                }
                m_currentId = state.NextStateId;
            }
            Agent.LogMessage("behaviac: more than " + MaxHopsPerTick + " transitions in one tick, stopped at state " + m_currentId);
            return EBTStatus.BT_RUNNING;
        }

        private State FindState(int id)
        {
            for (int i = 0; i < m_children.Count; i++)
            {
                if (m_children[i].NodeId == id)
                {
                    return m_children[i] as State;
                }
            }
            return null;
        }
    }
}
