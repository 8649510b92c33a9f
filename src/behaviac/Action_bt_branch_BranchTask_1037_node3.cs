/*
 * Defines the three node classes of tree "branch/BranchTask_1037" and the builder that wires them
 * into one sequence. node3 first calls StartSubTask on the agent with fixed arguments. A
 * WaitforSignal then waits on the node6 condition, which succeeds only when CheckSubTask returns
 * true, before its child node4 calls Finish. All three classes cast the agent to
 * FENVEFEN.BranchTask, so the tree must run on that agent type.
 */
using System;
using System.Collections.Generic;

namespace behaviac
{
	[behaviac.GeneratedTypeMetaInfo()]
	class Action_bt_branch_BranchTask_1037_node3 : Action {
		/// <summary>
		/// Fixed arguments for StartSubTask, set once in the constructor: 39, SubTaskType.miniGame
		/// and a one-element list holding 5.
		/// </summary>
		int method_p0;
		FENVEFEN.SubTaskType method_p1;
		System.Collections.Generic.List<int> method_p2;

		public Action_bt_branch_BranchTask_1037_node3()
		{
			
			method_p0 = (39);
			method_p1 = (FENVEFEN.SubTaskType.miniGame);
			method_p2 = (new System.Collections.Generic.List<int>());
			method_p2.Capacity = (1);
			int item0 = (5);
			method_p2.Add(item0);
			this.m_resultOption = behaviac.EBTStatus.BT_SUCCESS;

		}

		/// <summary>
		/// The agent must be a FENVEFEN.BranchTask, or the cast throws. The method returns success even
		/// if StartSubTask does nothing, so the sequence always moves on to the wait.
		/// </summary>
		protected override behaviac.EBTStatus update_impl(behaviac.Agent pAgent, behaviac.EBTStatus childStatus )
{int p0 = this.method_p0;
FENVEFEN.SubTaskType p1 = this.method_p1;
// p2 is the field's own list, not a copy, so any change StartSubTask makes to it carries into
// later updates of this node.
System.Collections.Generic.List<int> p2 = this.method_p2;

FENVEFEN.BranchTask iKartPlayer1 = ((FENVEFEN.BranchTask)(pAgent));

iKartPlayer1.StartSubTask(p0, p1, p2);

return behaviac.EBTStatus.BT_SUCCESS;
}}

	[behaviac.GeneratedTypeMetaInfo()]
	class Condition_bt_branch_BranchTask_1037_node6 : Condition {

		public Condition_bt_branch_BranchTask_1037_node6()
		{
		}

		protected override behaviac.EBTStatus update_impl(behaviac.Agent pAgent, behaviac.EBTStatus childStatus )
{
bool result = false;

FENVEFEN.BranchTask iKartPlayer1 = ((FENVEFEN.BranchTask)(pAgent));
bool opr_call64 = iKartPlayer1.CheckSubTask();
bool opr_constant = (true);
// Comparing with true leaves the value unchanged: CheckSubTask true gives BT_SUCCESS, false gives
// BT_FAILURE.
bool expr_eq65 = opr_call64 == ((bool)(opr_constant));
result = expr_eq65;
behaviac.EBTStatus treeResult = (result ? behaviac.EBTStatus.BT_SUCCESS : behaviac.EBTStatus.BT_FAILURE);
return treeResult;
}}

	[behaviac.GeneratedTypeMetaInfo()]
	class Action_bt_branch_BranchTask_1037_node4 : Action {

		public Action_bt_branch_BranchTask_1037_node4()
		{
			
			
			// Matches the BT_SUCCESS that update_impl returns directly.
			this.m_resultOption = behaviac.EBTStatus.BT_SUCCESS;

		}

		protected override behaviac.EBTStatus update_impl(behaviac.Agent pAgent, behaviac.EBTStatus childStatus )
{	
FENVEFEN.BranchTask iKartPlayer1 = ((FENVEFEN.BranchTask)(pAgent));

iKartPlayer1.Finish();

return behaviac.EBTStatus.BT_SUCCESS;
}}

	public static class bt_branch_BranchTask_1037
	{
public static bool build_behavior_tree(behaviac.BehaviorTree bt)
{
bt.SetClassNameString("BehaviorTree");
bt.SetId(-1);
bt.SetName("branch/BranchTask_1037");
bt.IsFSM = (false);

behaviac.Sequence node0 = new behaviac.Sequence();
node0.SetClassNameString("Sequence");
node0.SetId(2);
bt.AddChild(node0);

behaviac.Action_bt_branch_BranchTask_1037_node3 node1 = new behaviac.Action_bt_branch_BranchTask_1037_node3();
node1.SetClassNameString("Action");
node1.SetId(3);
node0.AddChild(node1);
node0.SetHasEvents( node0.HasEvents() | node1.HasEvents());

behaviac.WaitforSignal node2 = new behaviac.WaitforSignal();
node2.SetClassNameString("WaitforSignal");
node2.SetId(5);
node0.AddChild(node2);

behaviac.Condition_bt_branch_BranchTask_1037_node6 node3 = new behaviac.Condition_bt_branch_BranchTask_1037_node6();
node3.SetClassNameString("Condition");
node3.SetId(6);
// node3 becomes node2's custom condition rather than a child; node4 is added below as node2's only
// child.
node2.SetCustomCondition(node3);
node2.SetHasEvents( node2.HasEvents() | node3.HasEvents());

behaviac.Action_bt_branch_BranchTask_1037_node4 node4 = new behaviac.Action_bt_branch_BranchTask_1037_node4();
node4.SetClassNameString("Action");
node4.SetId(4);
node2.AddChild(node4);
node2.SetHasEvents( node2.HasEvents() | node4.HasEvents());
// Order matters: node2 has already folded in node3 and node4, so node0 and then bt inherit those
// flags through the OR.
node0.SetHasEvents( node0.HasEvents() | node2.HasEvents());
bt.SetHasEvents( bt.HasEvents() | node0.HasEvents());

return true;
}
}
}
