/*
 * Success-phase effector that casts the running agent to BT.Reconnect and calls ShowLoseConnectTip
 * on it. It then returns BT_SUCCESS on every call, so it adds a side effect without changing the
 * node's outcome.
 */
namespace behaviac
{
	//show_network_lost, A reference to BehaviorTree(BehaviorTree/Reconnect)
	//Action event='SUCCESS', Reconnect.ShowLoseConnectTip() , behaviac::EBTStatus::BT_SUCCESS
	[behaviac.GeneratedTypeMetaInfo()]
	internal class Effector_bt_reconnect_Reconnect_attach59 : behaviac.Effector
	{
		public Effector_bt_reconnect_Reconnect_attach59()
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
