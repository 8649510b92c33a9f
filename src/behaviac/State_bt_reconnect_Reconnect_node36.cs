/*
 * Non-end state that keeps returning BT_RUNNING; it never completes itself, and only an attached
 * transition can leave it.
 */
namespace behaviac
{
	[behaviac.GeneratedTypeMetaInfo()]
	internal class State_bt_reconnect_Reconnect_node36 : behaviac.State
	{
		public State_bt_reconnect_Reconnect_node36()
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
