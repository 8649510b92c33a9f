/*
 * Enter-phase precondition that calls ClearOpenNetworkPanel on the agent, cast to BT.Reconnect. It
 * returns BT_SUCCESS on every call, so it runs that call on entry without ever vetoing the node
 * under IsAnd.
 */
namespace behaviac
{
	//HIDE_RECONNECTING_HINT, A reference to BehaviorTree(BehaviorTree/Reconnect)
	//Action event='ENTER', Reconnect.ClearOpenNetworkPanel() , behaviac::EBTStatus::BT_SUCCESS
	[behaviac.GeneratedTypeMetaInfo()]
	internal class Precondition_bt_reconnect_Reconnect_attach44 : Precondition
	{
		public Precondition_bt_reconnect_Reconnect_attach44()
			:base()
		{
			this.Phase = Precondition.EPhase.E_ENTER;
			this.IsAnd = true;
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			EBTStatus result = EBTStatus.BT_SUCCESS;
			{
				BT.Reconnect self = (BT.Reconnect)pAgent;
				self.ClearOpenNetworkPanel();
			}
			return result;
		}
	};
}
