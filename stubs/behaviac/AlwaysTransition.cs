// Part of the behaviac runtime stand-in: a transition taken on every tick of its state.
namespace behaviac
{
    public class AlwaysTransition : Transition
    {
        public enum ETransitionPhase
        {
            ETP_Always
        }

        public ETransitionPhase TransitionPhase { get; set; }

        internal override bool Evaluate(Agent agent, EBTStatus stateStatus)
        {
            return true;
        }
    }
}
