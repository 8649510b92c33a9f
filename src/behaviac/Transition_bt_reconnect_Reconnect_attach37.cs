/*
 * Transition to state id 67 that succeeds only when the agent's netWorkState equals eOk. It uses
 * the same test as the eOk transition toward state 46, but targets a different state.
 */
namespace behaviac
{
	//has_network (behaviac::Condition), A reference to BehaviorTree(BehaviorTree/Reconnect)
	//Property: netWorkState
	[behaviac.GeneratedTypeMetaInfo()]
	internal class Transition_bt_reconnect_Reconnect_attach37 : behaviac.Transition
	{
		public Transition_bt_reconnect_Reconnect_attach37()
			:base()
		{
			this.TargetStateId = 67;
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			EBTStatus result = EBTStatus.BT_SUCCESS;
			if (!(((BT.Reconnect)pAgent).netWorkState == (eNetWorkState.eOk)))
			{
				result = EBTStatus.BT_FAILURE;
			}
			
			return result;
		}
	};
}
