/*
 * Defines the three nodes of tree "branch/BranchTask_1044": node3 calls StartSubTask on the agent
 * with constant arguments, node6 succeeds only when CheckSubTask returns true, and node4 calls
 * Finish. Each casts the agent to FENVEFEN.BranchTask.
 */
using System;
using System.Collections.Generic;

namespace behaviac
{
	[behaviac.GeneratedTypeMetaInfo()]
	class Action_bt_branch_BranchTask_1044_node3 : Action {
		/// <summary>
		/// Constructor-set arguments: 48, SubTaskType.killMonster and the two-element list [20011,
		/// 3].
		/// </summary>
		int method_p0;
		FENVEFEN.SubTaskType method_p1;
		System.Collections.Generic.List<int> method_p2;

		public Action_bt_branch_BranchTask_1044_node3()
		{
			
			method_p0 = (48);
			method_p1 = (FENVEFEN.SubTaskType.killMonster);
			method_p2 = (new System.Collections.Generic.List<int>());
			method_p2.Capacity = (2);
			int item0 = (20011);
			method_p2.Add(item0);
			int item1 = (3);
			method_p2.Add(item1);
			this.m_resultOption = behaviac.EBTStatus.BT_SUCCESS;

		}

		/// <summary>
		/// The agent must be a FENVEFEN.BranchTask, or the cast throws InvalidCastException. The method
		/// always returns success.
		/// </summary>
		protected override behaviac.EBTStatus update_impl(behaviac.Agent pAgent, behaviac.EBTStatus childStatus )
{int p0 = this.method_p0;
FENVEFEN.SubTaskType p1 = this.method_p1;
// The field's list is passed itself, not copied, so StartSubTask's changes to it last into later
// updates.
System.Collections.Generic.List<int> p2 = this.method_p2;

FENVEFEN.BranchTask iKartPlayer1 = ((FENVEFEN.BranchTask)(pAgent));

iKartPlayer1.StartSubTask(p0, p1, p2);

return behaviac.EBTStatus.BT_SUCCESS;
}}

	[behaviac.GeneratedTypeMetaInfo()]
	class Condition_bt_branch_BranchTask_1044_node6 : Condition {

		public Condition_bt_branch_BranchTask_1044_node6()
		{
		}

		protected override behaviac.EBTStatus update_impl(behaviac.Agent pAgent, behaviac.EBTStatus childStatus )
{
bool result = false;

FENVEFEN.BranchTask iKartPlayer1 = ((FENVEFEN.BranchTask)(pAgent));
bool opr_call78 = iKartPlayer1.CheckSubTask();
bool opr_constant = (true);
// Comparing with true keeps CheckSubTask's value, which alone chooses BT_SUCCESS or BT_FAILURE.
bool expr_eq79 = opr_call78 == ((bool)(opr_constant));
result = expr_eq79;
behaviac.EBTStatus treeResult = (result ? behaviac.EBTStatus.BT_SUCCESS : behaviac.EBTStatus.BT_FAILURE);
return treeResult;
}}

	[behaviac.GeneratedTypeMetaInfo()]
	class Action_bt_branch_BranchTask_1044_node4 : Action {

		public Action_bt_branch_BranchTask_1044_node4()
		{
			
			
			// Matches update_impl, which returns BT_SUCCESS directly.
			this.m_resultOption = behaviac.EBTStatus.BT_SUCCESS;

		}

		protected override behaviac.EBTStatus update_impl(behaviac.Agent pAgent, behaviac.EBTStatus childStatus )
{	
FENVEFEN.BranchTask iKartPlayer1 = ((FENVEFEN.BranchTask)(pAgent));

// The node returns BT_SUCCESS whatever Finish does.
iKartPlayer1.Finish();

return behaviac.EBTStatus.BT_SUCCESS;
}}
}
