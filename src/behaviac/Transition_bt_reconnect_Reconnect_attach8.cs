/*
 * Transition to state id 18 that reads clickBtnId by name and unboxes it to int. It succeeds only
 * for 1; for example, a stored 2 or the reset value 0 gives BT_FAILURE, and a non-int value throws
 * on unboxing.
 */
namespace behaviac
{
	//click_try_again_btn (behaviac::ConditionBinary (==)), A reference to BehaviorTree(BehaviorTree/Reconnect)
	//LeftValue: clickBtnId (IntProperty)
	//RightValue: 1 (IntConst)
	[behaviac.GeneratedTypeMetaInfo()]
	internal class Transition_bt_reconnect_Reconnect_attach8 : behaviac.Transition
	{
		public Transition_bt_reconnect_Reconnect_attach8()
			:base()
		{
			this.TargetStateId = 18;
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
