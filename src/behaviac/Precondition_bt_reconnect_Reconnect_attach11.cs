/*
 * Enter-phase precondition that calls HideTips on the agent, cast to BT.Reconnect. It always
 * yields BT_SUCCESS, so with IsAnd set it runs the call but never vetoes entry into the node.
 */
namespace behaviac
{
	//A reference to BehaviorTree(BehaviorTree/Reconnect)
	//Action event='ENTER', Reconnect.HideTips() , behaviac::EBTStatus::BT_SUCCESS
	[behaviac.GeneratedTypeMetaInfo()]
	internal class Precondition_bt_reconnect_Reconnect_attach11 : Precondition
	{
		public Precondition_bt_reconnect_Reconnect_attach11()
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
				self.HideTips();
			}
			return result;
		}
	};
}
