/*
 * Transition to state id 22 that succeeds when IsConnected returns false, the opposite test to the
 * IsConnected transition toward state 53.
 */
namespace behaviac
{
	//Network_Is_Connected (behaviac::Condition), A reference to BehaviorTree(BehaviorTree/Reconnect)
	[behaviac.GeneratedTypeMetaInfo()]
	internal class Transition_bt_reconnect_Reconnect_attach2 : behaviac.Transition
	{
		public Transition_bt_reconnect_Reconnect_attach2()
			:base()
		{
			this.TargetStateId = 22;
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			EBTStatus result = EBTStatus.BT_SUCCESS;
			if (!(((BT.Reconnect)pAgent).IsConnected() == (false)))
			{
				result = EBTStatus.BT_FAILURE;
			}
			
			return result;
		}
	};
}
