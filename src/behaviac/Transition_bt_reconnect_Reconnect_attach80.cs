/*
 * Transition to state id 104 that succeeds only when needCreateRoleState equals 1. For example, 1
 * gives BT_SUCCESS, while 0 fails here and instead matches the needCreateRoleState == 0
 * transition.
 */
namespace behaviac
{
	//need_create_role (behaviac::Condition), A reference to BehaviorTree(BehaviorTree/Reconnect)
	//Property: needCreateRoleState
	[behaviac.GeneratedTypeMetaInfo()]
	internal class Transition_bt_reconnect_Reconnect_attach80 : behaviac.Transition
	{
		public Transition_bt_reconnect_Reconnect_attach80()
			:base()
		{
			this.TargetStateId = 104;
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
