/*
 * Transition to state id 10 that reads clickBtnId by name and unboxes it to int. It succeeds only
 * for 2; for example, 1 or the reset value 0 fail, and a non-int value throws on unboxing.
 */
namespace behaviac
{
	//click_cancel_btn (behaviac::ConditionBinary (==)), A reference to BehaviorTree(BehaviorTree/Reconnect)
	//LeftValue: clickBtnId (IntProperty)
	//RightValue: 2 (IntConst)
	[behaviac.GeneratedTypeMetaInfo()]
	internal class Transition_bt_reconnect_Reconnect_attach9 : behaviac.Transition
	{
		public Transition_bt_reconnect_Reconnect_attach9()
			:base()
		{
			this.TargetStateId = 10;
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			EBTStatus result = EBTStatus.BT_SUCCESS;
			if (!(((int)AgentMetaVisitor.GetProperty(pAgent, "clickBtnId")) == (2)))
			{
				result = EBTStatus.BT_FAILURE;
			}
			
			return result;
		}
	};
}
