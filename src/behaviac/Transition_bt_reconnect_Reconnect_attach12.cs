/*
 * Transition to state id 1 that succeeds only while the agent's needNetwork field is true. Once
 * another node sets needNetwork to false, this check fails on each evaluation.
 */
namespace behaviac
{
	//need_check_network (behaviac::Condition), A reference to BehaviorTree(BehaviorTree/Reconnect)
	//Property: needNetwork
	[behaviac.GeneratedTypeMetaInfo()]
	internal class Transition_bt_reconnect_Reconnect_attach12 : behaviac.Transition
	{
		public Transition_bt_reconnect_Reconnect_attach12()
			:base()
		{
			this.TargetStateId = 1;
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			EBTStatus result = EBTStatus.BT_SUCCESS;
			if (!(((BT.Reconnect)pAgent).needNetwork == (true)))
			{
				result = EBTStatus.BT_FAILURE;
			}
			
			return result;
		}
	};
}
