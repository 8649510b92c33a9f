/*
 * Non-end state whose update yields BT_RUNNING every time, so it holds until one of its
 * transitions succeeds.
 */
namespace behaviac
{
	[behaviac.GeneratedTypeMetaInfo()]
	internal class State_bt_reconnect_Reconnect_node28 : behaviac.State
	{
		public State_bt_reconnect_Reconnect_node28()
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
