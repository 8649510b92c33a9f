/*
 * Non-end state that always reports BT_RUNNING; with m_bIsEndState false, exit depends only on its
 * attached transitions.
 */
namespace behaviac
{
	[behaviac.GeneratedTypeMetaInfo()]
	internal class State_bt_reconnect_Reconnect_node42 : behaviac.State
	{
		public State_bt_reconnect_Reconnect_node42()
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
