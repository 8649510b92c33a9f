/*
 * Defines the node classes of tree "branch/BranchTask_1039" and its builder. The root sequence
 * runs node3, which passes fixed arguments to the agent's StartSubTask, and then a WaitforSignal
 * that holds the node6 condition and has node4 as its child. node6 succeeds exactly when
 * CheckSubTask returns true, and node4 calls Finish. All classes cast the agent to
 * FENVEFEN.BranchTask.
 */
using System;
using System.Collections.Generic;

namespace behaviac
{
	[behaviac.GeneratedTypeMetaInfo()]
	class Action_bt_branch_BranchTask_1039_node3 : Action {
		/// <summary>
		/// Fixed StartSubTask arguments from the constructor: 43, SubTaskType.storyEnd and a
		/// one-element list holding 1040162.
		/// </summary>
		int method_p0;
		FENVEFEN.SubTaskType method_p1;
		System.Collections.Generic.List<int> method_p2;

		public Action_bt_branch_BranchTask_1039_node3()
		{
			
			method_p0 = (43);
			method_p1 = (FENVEFEN.SubTaskType.storyEnd);
			method_p2 = (new System.Collections.Generic.List<int>());
			method_p2.Capacity = (1);
			int item0 = (1040162);
			method_p2.Add(item0);
			this.m_resultOption = behaviac.EBTStatus.BT_SUCCESS;

		}

		/// <summary>
		/// The agent must be a FENVEFEN.BranchTask, or the cast throws. The method always succeeds, so
		/// the sequence always reaches the wait.
		/// </summary>
		protected override behaviac.EBTStatus update_impl(behaviac.Agent pAgent, behaviac.EBTStatus childStatus )
{int p0 = this.method_p0;
FENVEFEN.SubTaskType p1 = this.method_p1;
// The field's list is passed by reference, not copied, so anything StartSubTask does to it
// persists across updates.
System.Collections.Generic.List<int> p2 = this.method_p2;

FENVEFEN.BranchTask iKartPlayer1 = ((FENVEFEN.BranchTask)(pAgent));

iKartPlayer1.StartSubTask(p0, p1, p2);

return behaviac.EBTStatus.BT_SUCCESS;
}}

	[behaviac.GeneratedTypeMetaInfo()]
	class Condition_bt_branch_BranchTask_1039_node6 : Condition {

		public Condition_bt_branch_BranchTask_1039_node6()
		{
		}

		protected override behaviac.EBTStatus update_impl(behaviac.Agent pAgent, behaviac.EBTStatus childStatus )
{
bool result = false;

FENVEFEN.BranchTask iKartPlayer1 = ((FENVEFEN.BranchTask)(pAgent));
bool opr_call68 = iKartPlayer1.CheckSubTask();
bool opr_constant = (true);
// Equality with true is the identity on a bool: true yields BT_SUCCESS, false yields BT_FAILURE.
bool expr_eq69 = opr_call68 == ((bool)(opr_constant));
result = expr_eq69;
behaviac.EBTStatus treeResult = (result ? behaviac.EBTStatus.BT_SUCCESS : behaviac.EBTStatus.BT_FAILURE);
return treeResult;
}}

	[behaviac.GeneratedTypeMetaInfo()]
	class Action_bt_branch_BranchTask_1039_node4 : Action {

		public Action_bt_branch_BranchTask_1039_node4()
		{
			
			
			this.m_resultOption = behaviac.EBTStatus.BT_SUCCESS;

		}

		protected override behaviac.EBTStatus update_impl(behaviac.Agent pAgent, behaviac.EBTStatus childStatus )
{	
FENVEFEN.BranchTask iKartPlayer1 = ((FENVEFEN.BranchTask)(pAgent));

// Finish is the last node's call; the node reports success regardless of what Finish does.
iKartPlayer1.Finish();

return behaviac.EBTStatus.BT_SUCCESS;
}}

	public static class bt_branch_BranchTask_1039
	{
public static bool build_behavior_tree(behaviac.BehaviorTree bt)
{
bt.SetClassNameString("BehaviorTree");
// The tree gets id -1 and name "branch/BranchTask_1039"; its nodes get the ids 2 to 6 through
// SetId.
bt.SetId(-1);
bt.SetName("branch/BranchTask_1039");
bt.IsFSM = (false);

behaviac.Sequence node0 = new behaviac.Sequence();
node0.SetClassNameString("Sequence");
node0.SetId(2);
bt.AddChild(node0);

behaviac.Action_bt_branch_BranchTask_1039_node3 node1 = new behaviac.Action_bt_branch_BranchTask_1039_node3();
node1.SetClassNameString("Action");
node1.SetId(3);
node0.AddChild(node1);
node0.SetHasEvents( node0.HasEvents() | node1.HasEvents());

behaviac.WaitforSignal node2 = new behaviac.WaitforSignal();
node2.SetClassNameString("WaitforSignal");
node2.SetId(5);
node0.AddChild(node2);

behaviac.Condition_bt_branch_BranchTask_1039_node6 node3 = new behaviac.Condition_bt_branch_BranchTask_1039_node6();
node3.SetClassNameString("Condition");
node3.SetId(6);
// Attaching node3 as custom condition keeps it out of node2's children, which hold only node4.
node2.SetCustomCondition(node3);
node2.SetHasEvents( node2.HasEvents() | node3.HasEvents());

behaviac.Action_bt_branch_BranchTask_1039_node4 node4 = new behaviac.Action_bt_branch_BranchTask_1039_node4();
node4.SetClassNameString("Action");
node4.SetId(4);
node2.AddChild(node4);
node2.SetHasEvents( node2.HasEvents() | node4.HasEvents());
// Placed after node2 has merged node3's and node4's flags, so node0, and then bt on the next line,
// carry them through the OR.
node0.SetHasEvents( node0.HasEvents() | node2.HasEvents());
bt.SetHasEvents( bt.HasEvents() | node0.HasEvents());

return true;
}
}
}
