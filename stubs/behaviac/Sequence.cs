// Part of the behaviac runtime stand-in: runs its children in order, resuming at a running one.
namespace behaviac
{
    public class Sequence : BehaviorNode
    {
        private int m_activeChild;

        internal override bool OnEnter(Agent agent)
        {
            m_activeChild = 0;
            return true;
        }

        internal override EBTStatus Tick(Agent agent)
        {
            while (m_activeChild < m_children.Count)
            {
                EBTStatus status = m_children[m_activeChild].Exec(agent);
                if (status != EBTStatus.BT_SUCCESS)
                {
                    return status;
                }
                m_activeChild++;
            }
            return EBTStatus.BT_SUCCESS;
        }
    }
}
