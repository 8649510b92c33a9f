/*
 * Enter-phase precondition that sets the agent variable clickBtnId to 0 and always succeeds. For
 * example, a stale 2 left from an earlier click would otherwise satisfy the clickBtnId == 2
 * transitions immediately.
 */
namespace behaviac
{
	//preset_local_precondition_parameters, A reference to BehaviorTree(BehaviorTree/Reconnect)
	//LeftValue: clickBtnId (IntProperty)
	//RightValue: 0 (IntConst)
	[behaviac.GeneratedTypeMetaInfo()]
	internal class Precondition_bt_reconnect_Reconnect_attach3 : Precondition
	{
		public Precondition_bt_reconnect_Reconnect_attach3()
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
