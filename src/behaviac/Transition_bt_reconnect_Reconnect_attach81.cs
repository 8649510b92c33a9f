/*
 * Transition to state id 42 that calls IsOpenNetworkPanel on the agent, cast to BT.Reconnect. It
 * returns BT_SUCCESS only when that call yields true, the same test as the transition toward 61.
 */
namespace behaviac
{
	//is_open_network_panel (behaviac::Condition), A reference to BehaviorTree(BehaviorTree/Reconnect)
	//Property: IsOpenNetworkPanel()
	[behaviac.GeneratedTypeMetaInfo()]
	internal class Transition_bt_reconnect_Reconnect_attach81 : behaviac.Transition
	{
		public Transition_bt_reconnect_Reconnect_attach81()
			:base()
		{
			this.TargetStateId = 42;
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			EBTStatus result = EBTStatus.BT_SUCCESS;
			if (!(((BT.Reconnect)pAgent).IsOpenNetworkPanel() == (true)))
			{
				result = EBTStatus.BT_FAILURE;
			}
			
			return result;
		}
	};
}
