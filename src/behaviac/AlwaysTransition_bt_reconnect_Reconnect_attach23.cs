/*
 * Transition to state id 22 with no condition of its own: it overrides no update logic and sets
 * its phase to ETP_Always.
 */
namespace behaviac
{
	//always_true (behaviac::AlwaysTransition), A reference to BehaviorTree(BehaviorTree/Reconnect)
	//Always Transition
	[behaviac.GeneratedTypeMetaInfo()]
	internal class AlwaysTransition_bt_reconnect_Reconnect_attach23 : behaviac.AlwaysTransition
	{
		public AlwaysTransition_bt_reconnect_Reconnect_attach23()
			:base()
		{
			this.TargetStateId = 22;
			this.TransitionPhase = AlwaysTransition.ETransitionPhase.ETP_Always;
		}
	};
}
