/*
 * Non-end state that returns BT_RUNNING on every update, so only its outgoing transitions can make
 * it leave.
 */
namespace behaviac
{
	[behaviac.GeneratedTypeMetaInfo()]
	internal class State_bt_reconnect_Reconnect_node18 : behaviac.State
	{
		public State_bt_reconnect_Reconnect_node18()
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
