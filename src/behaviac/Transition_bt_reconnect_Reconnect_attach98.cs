/*
 * Transition to state id 53 that succeeds for any gameStartState other than -1. For example, -1
 * gives BT_FAILURE, while 0 or 2 give BT_SUCCESS.
 */
namespace behaviac
{
	//A reference to BehaviorTree(BehaviorTree/Reconnect)
	//Property: gameStartState
	[behaviac.GeneratedTypeMetaInfo()]
	internal class Transition_bt_reconnect_Reconnect_attach98 : behaviac.Transition
	{
		public Transition_bt_reconnect_Reconnect_attach98()
			:base()
		{
			this.TargetStateId = 53;
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			EBTStatus result = EBTStatus.BT_SUCCESS;
			if (!(((BT.Reconnect)pAgent).gameStartState != (-1)))
			{
				result = EBTStatus.BT_FAILURE;
			}
			
			return result;
		}
	};
}
