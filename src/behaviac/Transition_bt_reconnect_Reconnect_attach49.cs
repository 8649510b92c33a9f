/*
 * Transition to state id 18 that reads isLoginTimeout by name through AgentMetaVisitor.GetProperty
 * and unboxes it to bool. It succeeds only when that value is true.
 */
namespace behaviac
{
	//A reference to BehaviorTree(BehaviorTree/Reconnect)
	//Property: isLoginTimeout
	[behaviac.GeneratedTypeMetaInfo()]
	internal class Transition_bt_reconnect_Reconnect_attach49 : behaviac.Transition
	{
		public Transition_bt_reconnect_Reconnect_attach49()
			:base()
		{
			this.TargetStateId = 18;
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			EBTStatus result = EBTStatus.BT_SUCCESS;
			if (!(((bool)AgentMetaVisitor.GetProperty(pAgent, "isLoginTimeout")) == (true)))
			{
				result = EBTStatus.BT_FAILURE;
			}
			
			return result;
		}
	};
}
