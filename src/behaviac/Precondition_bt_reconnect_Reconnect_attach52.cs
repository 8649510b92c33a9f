/*
 * Enter-phase precondition that calls GoToMainMenu on the agent, cast to BT.Reconnect. It reports
 * BT_SUCCESS on every call, so under IsAnd it only adds that call on entry and never rejects the
 * node.
 */
namespace behaviac
{
	//go_to_Main, A reference to BehaviorTree(BehaviorTree/Reconnect)
	//Action event='ENTER', Reconnect.GoToMainMenu() , behaviac::EBTStatus::BT_SUCCESS
	[behaviac.GeneratedTypeMetaInfo()]
	internal class Precondition_bt_reconnect_Reconnect_attach52 : Precondition
	{
		public Precondition_bt_reconnect_Reconnect_attach52()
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
				self.GoToMainMenu();
			}
			return result;
		}
	};
}
