// Part of the behaviac runtime stand-in: a state's precondition, run when the state is entered.
namespace behaviac
{
    public class Precondition : BehaviorNode
    {
        public enum EPhase
        {
            E_ENTER
        }

        public EPhase Phase { get; set; }

        public bool IsAnd { get; set; }
    }
}
