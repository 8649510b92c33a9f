/*
 * Non-end state whose update unconditionally returns BT_RUNNING, so it never finishes itself; its
 * transitions decide when it is left.
 */
namespace behaviac
{
	[behaviac.GeneratedTypeMetaInfo()]
	internal class State_bt_reconnect_Reconnect_node24 : behaviac.State
	{
		public State_bt_reconnect_Reconnect_node24()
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
