/*
 * Transition to state id 18 that calls IsTimeout on the agent, cast to BT.Reconnect. It succeeds
 * only when that call returns true and fails otherwise.
 */
namespace behaviac
{
	//is_Login_Waiting_Timeout (behaviac::Condition), A reference to BehaviorTree(BehaviorTree/Reconnect)
	[behaviac.GeneratedTypeMetaInfo()]
	internal class Transition_bt_reconnect_Reconnect_attach6 : behaviac.Transition
	{
		public Transition_bt_reconnect_Reconnect_attach6()
			:base()
		{
			this.TargetStateId = 18;
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			EBTStatus result = EBTStatus.BT_SUCCESS;
			if (!(((BT.Reconnect)pAgent).IsTimeout() == (true)))
			{
				result = EBTStatus.BT_FAILURE;
			}
			
			return result;
		}
	};
}
