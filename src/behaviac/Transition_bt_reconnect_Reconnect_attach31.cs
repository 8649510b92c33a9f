/*
 * Transition to state id 32 that succeeds only when netWorkState equals eFail. Every other
 * netWorkState value makes it return BT_FAILURE.
 */
namespace behaviac
{
	//A reference to BehaviorTree(BehaviorTree/Reconnect)
	//Property: netWorkState
	[behaviac.GeneratedTypeMetaInfo()]
	internal class Transition_bt_reconnect_Reconnect_attach31 : behaviac.Transition
	{
		public Transition_bt_reconnect_Reconnect_attach31()
			:base()
		{
			this.TargetStateId = 32;
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			EBTStatus result = EBTStatus.BT_SUCCESS;
			if (!(((BT.Reconnect)pAgent).netWorkState == (eNetWorkState.eFail)))
			{
				result = EBTStatus.BT_FAILURE;
			}
			
			return result;
		}
	};
}
