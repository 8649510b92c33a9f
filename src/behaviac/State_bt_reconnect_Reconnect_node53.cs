/*
 * Non-end state that yields BT_RUNNING every update, so it persists until an attached transition
 * moves to another state.
 */
namespace behaviac
{
	[behaviac.GeneratedTypeMetaInfo()]
	internal class State_bt_reconnect_Reconnect_node53 : behaviac.State
	{
		public State_bt_reconnect_Reconnect_node53()
			:base()
		{
			m_bIsEndState = false;
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			EBTStatus result = EBTStatus.BT_RUNNING;
			return result;
		}
	}
}
