/*
 * Non-end state whose update unconditionally returns BT_RUNNING, remaining active until one of its
 * transitions is taken.
 */
namespace behaviac
{
	[behaviac.GeneratedTypeMetaInfo()]
	internal class State_bt_reconnect_Reconnect_node46 : behaviac.State
	{
		public State_bt_reconnect_Reconnect_node46()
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
