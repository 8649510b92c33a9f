// Part of the behaviac runtime stand-in: waits, re-testing its condition each tick, then runs its child.
namespace behaviac
{
    public class WaitforSignal : BehaviorNode
    {
        private BehaviorNode m_customCondition;
        private bool m_triggered;

        public void SetCustomCondition(BehaviorNode condition)
        {
            m_customCondition = condition;
        }

        internal override bool OnEnter(Agent agent)
        {
            m_triggered = false;
            return true;
        }

        internal override EBTStatus Tick(Agent agent)
        {
            if (!m_triggered)
            {
                m_triggered = m_customCondition == null || m_customCondition.Exec(agent) == EBTStatus.BT_SUCCESS;
                if (!m_triggered)
                {
                    return EBTStatus.BT_RUNNING;
                }
            }
            return m_children.Count == 0 ? EBTStatus.BT_SUCCESS : m_children[0].Exec(agent);
        }
    }
}
