/*
 * Transition to state id 51 that succeeds only when netWorkState equals eFail. It shares its
 * target with the isLoginTimeout transition, so either condition leads to state 51.
 */
namespace behaviac
{
	//lost_network (behaviac::Condition), A reference to BehaviorTree(BehaviorTree/Reconnect)
	//Property: netWorkState
	[behaviac.GeneratedTypeMetaInfo()]
	internal class Transition_bt_reconnect_Reconnect_attach38 : behaviac.Transition
	{
		public Transition_bt_reconnect_Reconnect_attach38()
			:base()
		{
			this.TargetStateId = 51;
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			EBTStatus result = EBTStatus.BT_SUCCESS;
			if (!(((BT.Reconnect)pAgent).netWorkState == (eNetWorkState.eFail)))
			{
				result = EBTStatus.BT_FAILURE;
			}
			
			return result;
		}
	};
}
