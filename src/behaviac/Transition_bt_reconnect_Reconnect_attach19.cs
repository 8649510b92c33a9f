/*
 * Transition to state id 7 that calls IsRetryOutOfTimes on the agent, cast to BT.Reconnect. It
 * returns BT_SUCCESS only when that call returns true, and BT_FAILURE otherwise.
 */
namespace behaviac
{
	//is_retry_out_of_times (behaviac::Condition), A reference to BehaviorTree(BehaviorTree/Reconnect)
	//Property: IsRetryOutOfTimes()
	[behaviac.GeneratedTypeMetaInfo()]
	internal class Transition_bt_reconnect_Reconnect_attach19 : behaviac.Transition
	{
		public Transition_bt_reconnect_Reconnect_attach19()
			:base()
		{
			this.TargetStateId = 7;
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			EBTStatus result = EBTStatus.BT_SUCCESS;
			if (!(((BT.Reconnect)pAgent).IsRetryOutOfTimes() == (true)))
			{
				result = EBTStatus.BT_FAILURE;
			}
			
			return result;
		}
	};
}
