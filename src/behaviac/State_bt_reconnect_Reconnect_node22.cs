/*
 * Non-end state that keeps reporting BT_RUNNING; leaving it depends entirely on the transitions
 * attached to it.
 */
namespace behaviac
{
	[behaviac.GeneratedTypeMetaInfo()]
	internal class State_bt_reconnect_Reconnect_node22 : behaviac.State
	{
		public State_bt_reconnect_Reconnect_node22()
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
