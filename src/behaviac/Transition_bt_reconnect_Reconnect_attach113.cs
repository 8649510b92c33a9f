/*
 * Transition to state id 51 that reads isLoginTimeout by name through AgentMetaVisitor.GetProperty
 * and unboxes it to bool. It succeeds only when the value is true; a non-bool value makes the
 * unboxing throw.
 */
namespace behaviac
{
	//is_login_timeout (behaviac::Condition), A reference to BehaviorTree(BehaviorTree/Reconnect)
	//Property: isLoginTimeout
	[behaviac.GeneratedTypeMetaInfo()]
	internal class Transition_bt_reconnect_Reconnect_attach113 : behaviac.Transition
	{
		public Transition_bt_reconnect_Reconnect_attach113()
			:base()
		{
			this.TargetStateId = 51;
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
