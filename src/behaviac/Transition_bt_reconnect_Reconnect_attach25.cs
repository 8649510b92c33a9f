/*
 * Transition to state id 36 that succeeds only while the agent's hasAccount field is true. The
 * hasAccount transition toward state 27 tests the opposite value.
 */
namespace behaviac
{
	//check_local_login_data (behaviac::Condition), A reference to BehaviorTree(BehaviorTree/Reconnect)
	//Property: hasAccount
	[behaviac.GeneratedTypeMetaInfo()]
	internal class Transition_bt_reconnect_Reconnect_attach25 : behaviac.Transition
	{
		public Transition_bt_reconnect_Reconnect_attach25()
			:base()
		{
			this.TargetStateId = 36;
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			EBTStatus result = EBTStatus.BT_SUCCESS;
			if (!(((BT.Reconnect)pAgent).hasAccount == (true)))
			{
				result = EBTStatus.BT_FAILURE;
			}
			
			return result;
		}
	};
}
