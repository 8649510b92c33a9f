/*
 * Defines tree "branch/BranchTask_1041": the action node3, the condition node6, the action node4
 * and a builder that places them. The builder's sequence starts with node3, whose update hands
 * three constant arguments to the agent's StartSubTask. It continues into a WaitforSignal that
 * carries node6 as its custom condition and node4 as its child. node6 succeeds when CheckSubTask
 * is true, and node4 calls Finish.
 */
using System;
using System.Collections.Generic;

namespace behaviac
{
	[behaviac.GeneratedTypeMetaInfo()]
	class Action_bt_branch_BranchTask_1041_node3 : Action {
		/// <summary>
		/// Set once in the constructor to 45, SubTaskType.storyEnd and a one-element list holding
		/// 1040181.
		/// </summary>
		int method_p0;
		FENVEFEN.SubTaskType method_p1;
		System.Collections.Generic.List<int> method_p2;

		public Action_bt_branch_BranchTask_1041_node3()
		{
			
			method_p0 = (45);
			method_p1 = (FENVEFEN.SubTaskType.storyEnd);
			method_p2 = (new System.Collections.Generic.List<int>());
			method_p2.Capacity = (1);
			int item0 = (1040181);
			method_p2.Add(item0);
			this.m_resultOption = behaviac.EBTStatus.BT_SUCCESS;

		}

		/// <summary>
		/// The agent must be a FENVEFEN.BranchTask, or the cast throws. The method always succeeds.
		/// </summary>
		protected override behaviac.EBTStatus update_impl(behaviac.Agent pAgent, behaviac.EBTStatus childStatus )
{int p0 = this.method_p0;
FENVEFEN.SubTaskType p1 = this.method_p1;
System.Collections.Generic.List<int> p2 = this.method_p2;

FENVEFEN.BranchTask iKartPlayer1 = ((FENVEFEN.BranchTask)(pAgent));

// The same list instance is handed over each time node3 updates, so changes made by StartSubTask
// stay in the field.
iKartPlayer1.StartSubTask(p0, p1, p2);

return behaviac.EBTStatus.BT_SUCCESS;
}}

	[behaviac.GeneratedTypeMetaInfo()]
	class Condition_bt_branch_BranchTask_1041_node6 : Condition {

		public Condition_bt_branch_BranchTask_1041_node6()
		{
		}

		protected override behaviac.EBTStatus update_impl(behaviac.Agent pAgent, behaviac.EBTStatus childStatus )
{
bool result = false;

FENVEFEN.BranchTask iKartPlayer1 = ((FENVEFEN.BranchTask)(pAgent));
bool opr_call72 = iKartPlayer1.CheckSubTask();
bool opr_constant = (true);
// Comparing with true passes CheckSubTask's result through: true becomes BT_SUCCESS, false
// BT_FAILURE.
bool expr_eq73 = opr_call72 == ((bool)(opr_constant));
result = expr_eq73;
behaviac.EBTStatus treeResult = (result ? behaviac.EBTStatus.BT_SUCCESS : behaviac.EBTStatus.BT_FAILURE);
return treeResult;
}}

	[behaviac.GeneratedTypeMetaInfo()]
	class Action_bt_branch_BranchTask_1041_node4 : Action {

		public Action_bt_branch_BranchTask_1041_node4()
		{
			
			
			this.m_resultOption = behaviac.EBTStatus.BT_SUCCESS;

		}

		protected override behaviac.EBTStatus update_impl(behaviac.Agent pAgent, behaviac.EBTStatus childStatus )
{	
FENVEFEN.BranchTask iKartPlayer1 = ((FENVEFEN.BranchTask)(pAgent));

// Reports success whatever Finish does, so the WaitforSignal always sees its child succeed.
iKartPlayer1.Finish();

return behaviac.EBTStatus.BT_SUCCESS;
}}

	public static class bt_branch_BranchTask_1041
	{
public static bool build_behavior_tree(behaviac.BehaviorTree bt)
{
// Name, id -1 and IsFSM false describe the tree itself; node ids 2 to 6 are set below.
bt.SetClassNameString("BehaviorTree");
bt.SetId(-1);
bt.SetName("branch/BranchTask_1041");
bt.IsFSM = (false);

behaviac.Sequence node0 = new behaviac.Sequence();
node0.SetClassNameString("Sequence");
node0.SetId(2);
bt.AddChild(node0);

behaviac.Action_bt_branch_BranchTask_1041_node3 node1 = new behaviac.Action_bt_branch_BranchTask_1041_node3();
node1.SetClassNameString("Action");
node1.SetId(3);
node0.AddChild(node1);
node0.SetHasEvents( node0.HasEvents() | node1.HasEvents());

behaviac.WaitforSignal node2 = new behaviac.WaitforSignal();
node2.SetClassNameString("WaitforSignal");
node2.SetId(5);
node0.AddChild(node2);

behaviac.Condition_bt_branch_BranchTask_1041_node6 node3 = new behaviac.Condition_bt_branch_BranchTask_1041_node6();
node3.SetClassNameString("Condition");
node3.SetId(6);
// A custom condition is not a child: node2 has node4 as its sole child.
node2.SetCustomCondition(node3);
node2.SetHasEvents( node2.HasEvents() | node3.HasEvents());

behaviac.Action_bt_branch_BranchTask_1041_node4 node4 = new behaviac.Action_bt_branch_BranchTask_1041_node4();
node4.SetClassNameString("Action");
node4.SetId(4);
node2.AddChild(node4);
node2.SetHasEvents( node2.HasEvents() | node4.HasEvents());
// Must follow node2's own merges of node3 and node4, otherwise node0 and bt would miss their
// flags.
node0.SetHasEvents( node0.HasEvents() | node2.HasEvents());
bt.SetHasEvents( bt.HasEvents() | node0.HasEvents());

return true;
}
}
}
