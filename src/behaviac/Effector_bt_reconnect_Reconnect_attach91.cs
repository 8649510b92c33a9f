/*
 * Success-phase effector that calls ShowLoseConnectTip on the agent, cast to BT.Reconnect. It
 * reports BT_SUCCESS unconditionally. A null agent or one of another type makes the call or the
 * cast throw.
 */
namespace behaviac
{
	//show_lose_connect_msgbox, A reference to BehaviorTree(BehaviorTree/Reconnect)
	//Action event='SUCCESS', Reconnect.ShowLoseConnectTip() , behaviac::EBTStatus::BT_SUCCESS
	[behaviac.GeneratedTypeMetaInfo()]
	internal class Effector_bt_reconnect_Reconnect_attach91 : behaviac.Effector
	{
		public Effector_bt_reconnect_Reconnect_attach91()
			:base()
		{
			this.Phase = Effector.EPhase.E_SUCCESS;
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			EBTStatus result = EBTStatus.BT_SUCCESS;
			{
				BT.Reconnect self = (BT.Reconnect)pAgent;
				self.ShowLoseConnectTip();
			}
			return result;
		}
	};
}
