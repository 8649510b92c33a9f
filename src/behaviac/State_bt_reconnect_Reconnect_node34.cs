/*
 * Non-end state whose update always yields BT_RUNNING, so it waits indefinitely unless one of its
 * transitions fires.
 */
namespace behaviac
{
	[behaviac.GeneratedTypeMetaInfo()]
	internal class State_bt_reconnect_Reconnect_node34 : behaviac.State
	{
		public State_bt_reconnect_Reconnect_node34()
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
