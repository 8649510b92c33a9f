/*
 * Enter-phase precondition that calls LoginToServer on the agent, cast to BT.Reconnect, and always
 * succeeds. No result of the call is read here; the state's transitions decide what happens next.
 */
namespace behaviac
{
	//A reference to BehaviorTree(BehaviorTree/Reconnect)
	//Action event='ENTER', Reconnect.LoginToServer() , behaviac::EBTStatus::BT_SUCCESS
	[behaviac.GeneratedTypeMetaInfo()]
	internal class Precondition_bt_reconnect_Reconnect_attach50 : Precondition
	{
		public Precondition_bt_reconnect_Reconnect_attach50()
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
				self.LoginToServer();
			}
			return result;
		}
	};
}
