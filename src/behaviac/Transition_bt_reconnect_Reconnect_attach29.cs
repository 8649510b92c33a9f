/*
 * Transition to state id 24 that succeeds for any netWorkState other than eNone. For example, eOk
 * or eFail pass, while eNone gives BT_FAILURE.
 */
namespace behaviac
{
	//A reference to BehaviorTree(BehaviorTree/Reconnect)
	//Property: netWorkState
	[behaviac.GeneratedTypeMetaInfo()]
	internal class Transition_bt_reconnect_Reconnect_attach29 : behaviac.Transition
	{
		public Transition_bt_reconnect_Reconnect_attach29()
			:base()
		{
			this.TargetStateId = 24;
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			EBTStatus result = EBTStatus.BT_SUCCESS;
			if (!(((BT.Reconnect)pAgent).netWorkState != (eNetWorkState.eNone)))
			{
				result = EBTStatus.BT_FAILURE;
			}
			
			return result;
		}
	};
}
