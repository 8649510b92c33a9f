/*
 * Transition to state id 74 that returns BT_SUCCESS only while isLoginSuccess is true. The
 * enter-phase reset of that field to false makes it fail until the field is set true again.
 */
namespace behaviac
{
	//A reference to BehaviorTree(BehaviorTree/Reconnect)
	//Property: isLoginSuccess
	[behaviac.GeneratedTypeMetaInfo()]
	internal class Transition_bt_reconnect_Reconnect_attach96 : behaviac.Transition
	{
		public Transition_bt_reconnect_Reconnect_attach96()
			:base()
		{
			this.TargetStateId = 74;
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			EBTStatus result = EBTStatus.BT_SUCCESS;
			if (!(((BT.Reconnect)pAgent).isLoginSuccess == (true)))
			{
				result = EBTStatus.BT_FAILURE;
			}
			
			return result;
		}
	};
}
