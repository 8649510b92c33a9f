/*
 * Transition to state id 90 that succeeds only when needCreateRoleState equals 0. The
 * needCreateRoleState == 1 transitions test the other value.
 */
namespace behaviac
{
	//check_nickname (behaviac::Condition), A reference to BehaviorTree(BehaviorTree/Reconnect)
	//Property: needCreateRoleState
	[behaviac.GeneratedTypeMetaInfo()]
	internal class Transition_bt_reconnect_Reconnect_attach48 : behaviac.Transition
	{
		public Transition_bt_reconnect_Reconnect_attach48()
			:base()
		{
			this.TargetStateId = 90;
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			EBTStatus result = EBTStatus.BT_SUCCESS;
			if (!(((BT.Reconnect)pAgent).needCreateRoleState == (0)))
			{
				result = EBTStatus.BT_FAILURE;
			}
			
			return result;
		}
	};
}
