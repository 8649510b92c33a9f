/*
 * Transition to state id 116 that succeeds only when the agent's needCreateRoleState equals 1. For
 * example, 1 gives BT_SUCCESS, while 0 or any other value gives BT_FAILURE.
 */
namespace behaviac
{
	//A reference to BehaviorTree(BehaviorTree/Reconnect)
	//Property: needCreateRoleState
	[behaviac.GeneratedTypeMetaInfo()]
	internal class Transition_bt_reconnect_Reconnect_attach117 : behaviac.Transition
	{
		public Transition_bt_reconnect_Reconnect_attach117()
			:base()
		{
			this.TargetStateId = 116;
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			EBTStatus result = EBTStatus.BT_SUCCESS;
			if (!(((BT.Reconnect)pAgent).needCreateRoleState == (1)))
			{
				result = EBTStatus.BT_FAILURE;
			}
			
			return result;
		}
	};
}
