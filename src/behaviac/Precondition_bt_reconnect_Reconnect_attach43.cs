/*
 * Enter-phase precondition that calls ShowNeedLogin on the agent, cast to BT.Reconnect. It always
 * reports BT_SUCCESS, so it acts purely as an entry hook: under IsAnd it cannot make entry fail.
 */
namespace behaviac
{
	//check_need_network, A reference to BehaviorTree(BehaviorTree/Reconnect)
	//Action event='ENTER', Reconnect.ShowNeedLogin() , behaviac::EBTStatus::BT_SUCCESS
	[behaviac.GeneratedTypeMetaInfo()]
	internal class Precondition_bt_reconnect_Reconnect_attach43 : Precondition
	{
		public Precondition_bt_reconnect_Reconnect_attach43()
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
				self.ShowNeedLogin();
			}
			return result;
		}
	};
}
