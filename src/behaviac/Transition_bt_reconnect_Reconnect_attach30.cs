/*
 * Transition to state id 46 that succeeds only when the agent's netWorkState equals eOk. Any other
 * value, including eNone and eFail, produces BT_FAILURE, so no move happens from this check.
 */
namespace behaviac
{
	//has_network (behaviac::Condition), A reference to BehaviorTree(BehaviorTree/Reconnect)
	//Property: netWorkState
	[behaviac.GeneratedTypeMetaInfo()]
	internal class Transition_bt_reconnect_Reconnect_attach30 : behaviac.Transition
	{
		public Transition_bt_reconnect_Reconnect_attach30()
			:base()
		{
			this.TargetStateId = 46;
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
