/*
 * Non-end state that returns BT_RUNNING unconditionally; only its attached transitions can move
 * the machine on from here.
 */
namespace behaviac
{
	[behaviac.GeneratedTypeMetaInfo()]
	internal class State_bt_reconnect_Reconnect_node32 : behaviac.State
	{
		public State_bt_reconnect_Reconnect_node32()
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
