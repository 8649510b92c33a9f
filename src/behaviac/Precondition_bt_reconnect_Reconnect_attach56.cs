/*
 * Enter-phase precondition that calls AutoConnect on the agent, cast to BT.Reconnect. It always
 * returns BT_SUCCESS, so under IsAnd it runs the call on entry without being able to veto it.
 */
namespace behaviac
{
	//A reference to BehaviorTree(BehaviorTree/Reconnect)
	//Action event='ENTER', Reconnect.AutoConnect() , behaviac::EBTStatus::BT_SUCCESS
	[behaviac.GeneratedTypeMetaInfo()]
	internal class Precondition_bt_reconnect_Reconnect_attach56 : Precondition
	{
		public Precondition_bt_reconnect_Reconnect_attach56()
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
				self.AutoConnect();
			}
			return result;
		}
	};
}
