/*
 * Enter-phase precondition that calls ShowMessageBox on the agent, cast to BT.Reconnect. It
 * returns BT_SUCCESS on every call, so under the IsAnd combination it performs the call without
 * blocking entry.
 */
namespace behaviac
{
	//A reference to BehaviorTree(BehaviorTree/Reconnect)
	//Action event='ENTER', Reconnect.ShowMessageBox() , behaviac::EBTStatus::BT_SUCCESS
	[behaviac.GeneratedTypeMetaInfo()]
	internal class Precondition_bt_reconnect_Reconnect_attach21 : Precondition
	{
		public Precondition_bt_reconnect_Reconnect_attach21()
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
				self.ShowMessageBox();
			}
			return result;
		}
	};
}
