// Part of the behaviac runtime stand-in: a state's effector, run when the state ends with success.
namespace behaviac
{
    public class Effector : BehaviorNode
    {
        public enum EPhase
        {
            E_SUCCESS
        }

        public EPhase Phase { get; set; }
    }
}
