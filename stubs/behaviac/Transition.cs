// Part of the behaviac runtime stand-in: a state's transition, taken when its test succeeds.
namespace behaviac
{
    public class Transition : BehaviorNode
    {
        public int TargetStateId { get; set; }

        internal virtual bool Evaluate(Agent agent, EBTStatus stateStatus)
        {
            return CallUpdate(agent, stateStatus) == EBTStatus.BT_SUCCESS;
        }
    }
}
