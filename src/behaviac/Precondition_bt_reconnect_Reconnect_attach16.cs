/*
 * Enter-phase precondition that writes 0 into the agent variable clickBtnId and always succeeds.
 * The click transitions test for 1 or 2, so after this reset neither matches until a new value is
 * stored.
 */
namespace behaviac
{
	//preset_local_precondition_parameters, A reference to BehaviorTree(BehaviorTree/Reconnect)
	//LeftValue: clickBtnId (IntProperty)
	//RightValue: 0 (IntConst)
	[behaviac.GeneratedTypeMetaInfo()]
	internal class Precondition_bt_reconnect_Reconnect_attach16 : Precondition
	{
		public Precondition_bt_reconnect_Reconnect_attach16()
			:base()
		{
			this.Phase = Precondition.EPhase.E_ENTER;
			this.IsAnd = true;
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			EBTStatus result = EBTStatus.BT_SUCCESS;
			pAgent.SetVariable<int>("clickBtnId", 3132378822, 0);
			return result;
		}
	};
}
