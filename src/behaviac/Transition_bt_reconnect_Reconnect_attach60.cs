/*
 * Transition to state id 61 that calls IsOpenNetworkPanel on the agent, cast to BT.Reconnect. It
 * returns BT_SUCCESS only when that call returns true, otherwise BT_FAILURE.
 */
namespace behaviac
{
	//check_NETWORK_OPEN_PANEL_STATUS (behaviac::Condition), A reference to BehaviorTree(BehaviorTree/Reconnect)
	[behaviac.GeneratedTypeMetaInfo()]
	internal class Transition_bt_reconnect_Reconnect_attach60 : behaviac.Transition
	{
		public Transition_bt_reconnect_Reconnect_attach60()
			:base()
		{
			this.TargetStateId = 61;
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
