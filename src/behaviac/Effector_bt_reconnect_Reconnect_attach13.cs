namespace behaviac
{
	//clear_RetryTime, A reference to BehaviorTree(BehaviorTree/Reconnect)
	//Action event='SUCCESS', curRetryTimes = 0 , behaviac::EBTStatus::BT_SUCCESS
	//LeftValue: curRetryTimes (IntProperty)
	//RightValue: 0 (IntConst)
	[behaviac.GeneratedTypeMetaInfo()]
	internal class Effector_bt_reconnect_Reconnect_attach13 : behaviac.Effector
	{
		public Effector_bt_reconnect_Reconnect_attach13()
			:base()
		{
			this.Phase = Effector.EPhase.E_SUCCESS;
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			EBTStatus result = EBTStatus.BT_SUCCESS;
			// Runs only when the node succeeds, resetting the retry counter to 0 so a later
			// attempt starts fresh.
			pAgent.SetVariable<int>("curRetryTimes", 1649076587, 0);
			return result;
		}
	};
}
