namespace behaviac
{
	//close_network_no_need, A reference to BehaviorTree(BehaviorTree/Reconnect)
	//Action event='SUCCESS', needNetwork = false , behaviac::EBTStatus::BT_SUCCESS
	//LeftValue: needNetwork (BoolProperty)
	//RightValue: false (BoolConst)
	[behaviac.GeneratedTypeMetaInfo()]
	internal class Effector_bt_reconnect_Reconnect_attach76 : behaviac.Effector
	{
		public Effector_bt_reconnect_Reconnect_attach76()
			:base()
		{
			this.Phase = Effector.EPhase.E_SUCCESS;
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			EBTStatus result = EBTStatus.BT_SUCCESS;
			((BT.Reconnect)pAgent).needNetwork = false;
			return result;
		}
	};
}
