/*
 * Non-end state whose update always returns BT_RUNNING; it stays active until one of its
 * transitions moves elsewhere.
 */
namespace behaviac
{
	[behaviac.GeneratedTypeMetaInfo()]
	internal class State_bt_reconnect_Reconnect_node10 : behaviac.State
	{
		public State_bt_reconnect_Reconnect_node10()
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
