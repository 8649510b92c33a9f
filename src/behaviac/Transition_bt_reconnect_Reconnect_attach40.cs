/*
 * Transition to state id 34 that reads clickBtnId by name through AgentMetaVisitor.GetProperty and
 * unboxes it to int. A value of 2 succeeds; 0 or 1 fail. A non-int value makes the unboxing throw.
 */
namespace behaviac
{
	//click_Login_btn (behaviac::ConditionBinary (==)), A reference to BehaviorTree(BehaviorTree/Reconnect)
	//LeftValue: clickBtnId (IntProperty)
	//RightValue: 2 (IntConst)
	[behaviac.GeneratedTypeMetaInfo()]
	internal class Transition_bt_reconnect_Reconnect_attach40 : behaviac.Transition
	{
		public Transition_bt_reconnect_Reconnect_attach40()
			:base()
		{
			this.TargetStateId = 34;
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
