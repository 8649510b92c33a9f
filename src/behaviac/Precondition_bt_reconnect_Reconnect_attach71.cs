/*
 * Enter-phase precondition that sets the agent's isLoginSuccess field to false and always
 * succeeds. The isLoginSuccess transitions then cannot fire until something sets the field back to
 * true.
 */
namespace behaviac
{
	//A reference to BehaviorTree(BehaviorTree/Reconnect)
	//LeftValue: isLoginSuccess (BoolProperty)
	//RightValue: false (BoolConst)
	[behaviac.GeneratedTypeMetaInfo()]
	internal class Precondition_bt_reconnect_Reconnect_attach71 : Precondition
	{
		public Precondition_bt_reconnect_Reconnect_attach71()
			:base()
		{
			this.Phase = Precondition.EPhase.E_ENTER;
			this.IsAnd = true;
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			EBTStatus result = EBTStatus.BT_SUCCESS;
			((BT.Reconnect)pAgent).isLoginSuccess = false;
			return result;
		}
	};
}
