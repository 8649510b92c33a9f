// Part of the behaviac runtime stand-in: ticks all children each tick (fail on one, succeed on all, finished children loop, running ones aborted at the end).
namespace behaviac
{
    public class Parallel : BehaviorNode
    {
        protected FAILURE_POLICY m_failPolicy;
        protected SUCCESS_POLICY m_succeedPolicy;
        protected EXIT_POLICY m_exitPolicy;
        protected CHILDFINISH_POLICY m_childFinishPolicy;

        internal override EBTStatus Tick(Agent agent)
        {
            bool anyFailed = false;
            bool allSucceeded = true;
            for (int i = 0; i < m_children.Count; i++)
            {
                EBTStatus status = m_children[i].Exec(agent);
                anyFailed |= status == EBTStatus.BT_FAILURE;
                allSucceeded &= status == EBTStatus.BT_SUCCESS;
            }
            if (!anyFailed && !allSucceeded)
            {
                return EBTStatus.BT_RUNNING;
            }
            for (int i = 0; i < m_children.Count; i++)
            {
                m_children[i].Abort();
            }
            return anyFailed ? EBTStatus.BT_FAILURE : EBTStatus.BT_SUCCESS;
        }
    }
}
