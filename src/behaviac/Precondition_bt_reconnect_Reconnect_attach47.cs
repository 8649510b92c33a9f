/*
 * Enter-phase precondition that calls ShowLoginPanel on the agent, cast to BT.Reconnect. It
 * returns BT_SUCCESS unconditionally, so under IsAnd it performs the call when the node is entered
 * but never blocks entry.
 */
namespace behaviac
{
	//show_login, A reference to BehaviorTree(BehaviorTree/Reconnect)
	//Action event='ENTER', Reconnect.ShowLoginPanel() , behaviac::EBTStatus::BT_SUCCESS
	[behaviac.GeneratedTypeMetaInfo()]
	internal class Precondition_bt_reconnect_Reconnect_attach47 : Precondition
	{
		public Precondition_bt_reconnect_Reconnect_attach47()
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
				self.ShowLoginPanel();
			}
			return result;
		}
	};
}
