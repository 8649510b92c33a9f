/*
 * Defines one behaviour-tree action node. On each update it casts the agent to FENVEFEN.BranchTask
 * and calls StartSubTask with 6, SubTaskType.storyEnd and a one-element list holding 1020011, then
 * reports success.
 */
namespace behaviac
{
	[GeneratedTypeMetaInfoAttribute]
	internal class Action_bt_branch_BranchTask_1006_node3 : Action
	{
		private int	method_p0;
		private FENVEFEN.SubTaskType	method_p1;
		System.Collections.Generic.List<int>	method_p2;
		public Action_bt_branch_BranchTask_1006_node3()
		{
			m_resultOption = EBTStatus.BT_SUCCESS;
			method_p0 = (int)6;
			method_p1 = (FENVEFEN.SubTaskType)FENVEFEN.SubTaskType.storyEnd;
			method_p2 = new System.Collections.Generic.List<int>();
			method_p2.Capacity = 1;
		{
			int	_act_tmp0 = (int)1020011;
			method_p2.Add(_act_tmp0);
		}
		}
		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			((FENVEFEN.BranchTask)(pAgent)).StartSubTask(method_p0, method_p1, method_p2);
			return EBTStatus.BT_SUCCESS;
		}
	}
}
