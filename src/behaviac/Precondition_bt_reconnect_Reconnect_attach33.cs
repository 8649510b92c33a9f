/*
 * Enter-phase precondition that calls ShowAccountNeedNetWork on the agent, cast to BT.Reconnect.
 * It returns BT_SUCCESS unconditionally, so under IsAnd it never stops the node from being
 * entered; it only triggers that call.
 */
namespace behaviac
{
	//show_msgbox, A reference to BehaviorTree(BehaviorTree/Reconnect)
	//Action event='ENTER', Reconnect.ShowAccountNeedNetWork() , behaviac::EBTStatus::BT_SUCCESS
	[behaviac.GeneratedTypeMetaInfo()]
	internal class Precondition_bt_reconnect_Reconnect_attach33 : Precondition
	{
		public Precondition_bt_reconnect_Reconnect_attach33()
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
				self.ShowAccountNeedNetWork();
			}
			return result;
		}
	};
}
