/*
 * Transition to state id 54 that reads clickBtnId by name and unboxes it to int. It succeeds only
 * for the value 1; for example, after the reset to 0 it fails until a 1 is stored.
 */
namespace behaviac
{
	//click_Back_btn (behaviac::ConditionBinary (==)), A reference to BehaviorTree(BehaviorTree/Reconnect)
	//LeftValue: clickBtnId (IntProperty)
	//RightValue: 1 (IntConst)
	[behaviac.GeneratedTypeMetaInfo()]
	internal class Transition_bt_reconnect_Reconnect_attach45 : behaviac.Transition
	{
		public Transition_bt_reconnect_Reconnect_attach45()
			:base()
		{
			this.TargetStateId = 54;
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			EBTStatus result = EBTStatus.BT_SUCCESS;
			if (!(((int)AgentMetaVisitor.GetProperty(pAgent, "clickBtnId")) == (1)))
			{
				result = EBTStatus.BT_FAILURE;
			}
			
			return result;
		}
	};
}
