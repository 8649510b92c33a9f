/*
 * Transition to state id 53 that succeeds only when IsConnected returns true, the inverse of the
 * IsConnected transition toward state 22.
 */
namespace behaviac
{
	//A reference to BehaviorTree(BehaviorTree/Reconnect)
	//Property: IsConnected()
	[behaviac.GeneratedTypeMetaInfo()]
	internal class Transition_bt_reconnect_Reconnect_attach88 : behaviac.Transition
	{
		public Transition_bt_reconnect_Reconnect_attach88()
			:base()
		{
			this.TargetStateId = 53;
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			EBTStatus result = EBTStatus.BT_SUCCESS;
			if (!(((BT.Reconnect)pAgent).IsConnected() == (true)))
			{
				result = EBTStatus.BT_FAILURE;
			}
			
			return result;
		}
	};
}
