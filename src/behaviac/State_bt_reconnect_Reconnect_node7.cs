/*
 * Non-end state returning BT_RUNNING on every update; it cannot end itself, so only its
 * transitions can leave it.
 */
namespace behaviac
{
	[behaviac.GeneratedTypeMetaInfo()]
	internal class State_bt_reconnect_Reconnect_node7 : behaviac.State
	{
		public State_bt_reconnect_Reconnect_node7()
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
