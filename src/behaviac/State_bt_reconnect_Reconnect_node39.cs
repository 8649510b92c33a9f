/*
 * Non-end state whose update returns BT_RUNNING on each call, so it stays current until its
 * transitions move away.
 */
namespace behaviac
{
	[behaviac.GeneratedTypeMetaInfo()]
	internal class State_bt_reconnect_Reconnect_node39 : behaviac.State
	{
		public State_bt_reconnect_Reconnect_node39()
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
