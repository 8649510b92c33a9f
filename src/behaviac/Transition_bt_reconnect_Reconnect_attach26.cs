/*
 * Transition to state id 27 that succeeds only when hasAccount is false. Because it tests the
 * opposite value, it and the hasAccount transition toward 36 cannot both succeed.
 */
namespace behaviac
{
	//no_local_login_data (behaviac::Condition), A reference to BehaviorTree(BehaviorTree/Reconnect)
	[behaviac.GeneratedTypeMetaInfo()]
	internal class Transition_bt_reconnect_Reconnect_attach26 : behaviac.Transition
	{
		public Transition_bt_reconnect_Reconnect_attach26()
			:base()
		{
			this.TargetStateId = 27;
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			EBTStatus result = EBTStatus.BT_SUCCESS;
			if (!(((BT.Reconnect)pAgent).hasAccount == (false)))
			{
				result = EBTStatus.BT_FAILURE;
			}
			
			return result;
		}
	};
}
