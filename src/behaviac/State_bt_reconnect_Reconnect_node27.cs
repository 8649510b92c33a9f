/*
 * Non-end state that always reports BT_RUNNING; it remains current until an attached transition
 * moves to another state.
 */
namespace behaviac
{
	[behaviac.GeneratedTypeMetaInfo()]
	internal class State_bt_reconnect_Reconnect_node27 : behaviac.State
	{
		public State_bt_reconnect_Reconnect_node27()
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
