/*
 * Transition to state id 5. It returns BT_SUCCESS only while the agent's isLoginSuccess field is
 * true and BT_FAILURE otherwise. The cast requires the agent to be a BT.Reconnect.
 */
namespace behaviac
{
	//get_message_connect_ok (behaviac::Condition), A reference to BehaviorTree(BehaviorTree/Reconnect)
	//Property: isLoginSuccess
	[behaviac.GeneratedTypeMetaInfo()]
	internal class Transition_bt_reconnect_Reconnect_attach112 : behaviac.Transition
	{
		public Transition_bt_reconnect_Reconnect_attach112()
			:base()
		{
			this.TargetStateId = 5;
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
