/*
 * Defines the node classes of tree "branch/BranchTask_1038" and the builder that wires them. The
 * root sequence first runs a parallel node holding three actions. Each action calls StartSubTask
 * on the agent with its own fixed arguments: 40, 41 and 42, all SubTaskType.obtainGoods. After the
 * parallel succeeds, a WaitforSignal gated by the node6 condition on CheckSubTask runs node4,
 * which calls Finish. Every class casts the agent to FENVEFEN.BranchTask.
 */
using System;
using System.Collections.Generic;

namespace behaviac
{
	/// <summary>
	/// Parallel with fixed policies: it fails as soon as one child fails and succeeds only when all
	/// children succeed. When it exits it aborts siblings that are still running, and it re-runs
	/// children that finish while it is still running.
	/// </summary>
	[behaviac.GeneratedTypeMetaInfo()]
	class Parallel_bt_branch_BranchTask_1038_node0 : Parallel {

		public Parallel_bt_branch_BranchTask_1038_node0()
		{
			
			
			
			
			
			// With all three children returning BT_SUCCESS, SUCCEED_ON_ALL is met once each has
			// run, and the sequence then moves on to the WaitforSignal.
			this.m_failPolicy = behaviac.FAILURE_POLICY.FAIL_ON_ONE;
			this.m_succeedPolicy = behaviac.SUCCESS_POLICY.SUCCEED_ON_ALL;
			this.m_exitPolicy = behaviac.EXIT_POLICY.EXIT_ABORT_RUNNINGSIBLINGS;
			this.m_childFinishPolicy = behaviac.CHILDFINISH_POLICY.CHILDFINISH_LOOP;
		}
}

	[behaviac.GeneratedTypeMetaInfo()]
	class Action_bt_branch_BranchTask_1038_node3 : Action {
		/// <summary>
		/// Arguments for StartSubTask: 40, SubTaskType.obtainGoods and the two-element list [90009,
		/// 1].
		/// </summary>
		int method_p0;
		FENVEFEN.SubTaskType method_p1;
		System.Collections.Generic.List<int> method_p2;

		public Action_bt_branch_BranchTask_1038_node3()
		{
			
			method_p0 = (40);
			method_p1 = (FENVEFEN.SubTaskType.obtainGoods);
			method_p2 = (new System.Collections.Generic.List<int>());
			method_p2.Capacity = (2);
			int item0 = (90009);
			method_p2.Add(item0);
			int item1 = (1);
			method_p2.Add(item1);
			this.m_resultOption = behaviac.EBTStatus.BT_SUCCESS;

		}

		/// <summary>
		/// The agent must be a FENVEFEN.BranchTask, or the cast throws. The method always returns
		/// success, so this child never triggers the parallel's fail-on-one policy.
		/// </summary>
		protected override behaviac.EBTStatus update_impl(behaviac.Agent pAgent, behaviac.EBTStatus childStatus )
{int p0 = this.method_p0;
FENVEFEN.SubTaskType p1 = this.method_p1;
System.Collections.Generic.List<int> p2 = this.method_p2;

FENVEFEN.BranchTask iKartPlayer1 = ((FENVEFEN.BranchTask)(pAgent));

iKartPlayer1.StartSubTask(p0, p1, p2);

return behaviac.EBTStatus.BT_SUCCESS;
}}

	[behaviac.GeneratedTypeMetaInfo()]
	class Action_bt_branch_BranchTask_1038_node1 : Action {
		/// <summary>
		/// Same shape as node3's fields but with 41 and the list [90010, 1].
		/// </summary>
		int method_p0;
		FENVEFEN.SubTaskType method_p1;
		System.Collections.Generic.List<int> method_p2;

		public Action_bt_branch_BranchTask_1038_node1()
		{
			
			method_p0 = (41);
			method_p1 = (FENVEFEN.SubTaskType.obtainGoods);
			method_p2 = (new System.Collections.Generic.List<int>());
			method_p2.Capacity = (2);
			int item0 = (90010);
			method_p2.Add(item0);
			int item1 = (1);
			method_p2.Add(item1);
			this.m_resultOption = behaviac.EBTStatus.BT_SUCCESS;

		}

		/// <summary>
		/// Same contract as node3: cast to FENVEFEN.BranchTask and always succeed.
		/// </summary>
		protected override behaviac.EBTStatus update_impl(behaviac.Agent pAgent, behaviac.EBTStatus childStatus )
{int p0 = this.method_p0;
FENVEFEN.SubTaskType p1 = this.method_p1;
System.Collections.Generic.List<int> p2 = this.method_p2;

FENVEFEN.BranchTask iKartPlayer1 = ((FENVEFEN.BranchTask)(pAgent));

iKartPlayer1.StartSubTask(p0, p1, p2);

return behaviac.EBTStatus.BT_SUCCESS;
}}

	[behaviac.GeneratedTypeMetaInfo()]
	class Action_bt_branch_BranchTask_1038_node7 : Action {
		/// <summary>
		/// Same shape again, with 42 and the list [90011, 1]; only the first argument and the first
		/// list element differ among the three parallel actions.
		/// </summary>
		int method_p0;
		FENVEFEN.SubTaskType method_p1;
		System.Collections.Generic.List<int> method_p2;

		public Action_bt_branch_BranchTask_1038_node7()
		{
			
			method_p0 = (42);
			method_p1 = (FENVEFEN.SubTaskType.obtainGoods);
			method_p2 = (new System.Collections.Generic.List<int>());
			method_p2.Capacity = (2);
			int item0 = (90011);
			method_p2.Add(item0);
			int item1 = (1);
			method_p2.Add(item1);
			this.m_resultOption = behaviac.EBTStatus.BT_SUCCESS;

		}

		protected override behaviac.EBTStatus update_impl(behaviac.Agent pAgent, behaviac.EBTStatus childStatus )
{int p0 = this.method_p0;
FENVEFEN.SubTaskType p1 = this.method_p1;
System.Collections.Generic.List<int> p2 = this.method_p2;

FENVEFEN.BranchTask iKartPlayer1 = ((FENVEFEN.BranchTask)(pAgent));

// Passes the field's list itself, so any change StartSubTask makes to it is seen on the next
// update of this node.
iKartPlayer1.StartSubTask(p0, p1, p2);

return behaviac.EBTStatus.BT_SUCCESS;
}}

	[behaviac.GeneratedTypeMetaInfo()]
	class Condition_bt_branch_BranchTask_1038_node6 : Condition {

		public Condition_bt_branch_BranchTask_1038_node6()
		{
		}

		protected override behaviac.EBTStatus update_impl(behaviac.Agent pAgent, behaviac.EBTStatus childStatus )
{
bool result = false;

FENVEFEN.BranchTask iKartPlayer1 = ((FENVEFEN.BranchTask)(pAgent));
bool opr_call66 = iKartPlayer1.CheckSubTask();
bool opr_constant = (true);
// CheckSubTask true maps to BT_SUCCESS and false to BT_FAILURE; the comparison with true changes
// nothing.
bool expr_eq67 = opr_call66 == ((bool)(opr_constant));
result = expr_eq67;
behaviac.EBTStatus treeResult = (result ? behaviac.EBTStatus.BT_SUCCESS : behaviac.EBTStatus.BT_FAILURE);
return treeResult;
}}

	[behaviac.GeneratedTypeMetaInfo()]
	class Action_bt_branch_BranchTask_1038_node4 : Action {

		public Action_bt_branch_BranchTask_1038_node4()
		{
			
			
			this.m_resultOption = behaviac.EBTStatus.BT_SUCCESS;

		}

		/// <summary>
		/// Calls Finish and always reports success; in this tree it runs as the WaitforSignal's
		/// child.
		/// </summary>
		protected override behaviac.EBTStatus update_impl(behaviac.Agent pAgent, behaviac.EBTStatus childStatus )
{	
FENVEFEN.BranchTask iKartPlayer1 = ((FENVEFEN.BranchTask)(pAgent));

iKartPlayer1.Finish();

return behaviac.EBTStatus.BT_SUCCESS;
}}

	public static class bt_branch_BranchTask_1038
	{
public static bool build_behavior_tree(behaviac.BehaviorTree bt)
{
bt.SetClassNameString("BehaviorTree");
bt.SetId(-1);
bt.SetName("branch/BranchTask_1038");
bt.IsFSM = (false);

behaviac.Sequence node0 = new behaviac.Sequence();
node0.SetClassNameString("Sequence");
node0.SetId(2);
bt.AddChild(node0);

// Local names do not follow node ids: node1 here is the parallel with id 0, and later node7 is the
// Finish action with id 4.
behaviac.Parallel_bt_branch_BranchTask_1038_node0 node1 = new behaviac.Parallel_bt_branch_BranchTask_1038_node0();
node1.SetClassNameString("Parallel");
node1.SetId(0);
node0.AddChild(node1);

behaviac.Action_bt_branch_BranchTask_1038_node3 node2 = new behaviac.Action_bt_branch_BranchTask_1038_node3();
node2.SetClassNameString("Action");
node2.SetId(3);
node1.AddChild(node2);
node1.SetHasEvents( node1.HasEvents() | node2.HasEvents());

behaviac.Action_bt_branch_BranchTask_1038_node1 node3 = new behaviac.Action_bt_branch_BranchTask_1038_node1();
node3.SetClassNameString("Action");
node3.SetId(1);
node1.AddChild(node3);
node1.SetHasEvents( node1.HasEvents() | node3.HasEvents());

behaviac.Action_bt_branch_BranchTask_1038_node7 node4 = new behaviac.Action_bt_branch_BranchTask_1038_node7();
node4.SetClassNameString("Action");
node4.SetId(7);
node1.AddChild(node4);
node1.SetHasEvents( node1.HasEvents() | node4.HasEvents());
// node0 takes the parallel's flag only after all three actions have been folded into it.
node0.SetHasEvents( node0.HasEvents() | node1.HasEvents());

behaviac.WaitforSignal node5 = new behaviac.WaitforSignal();
node5.SetClassNameString("WaitforSignal");
node5.SetId(5);
node0.AddChild(node5);

behaviac.Condition_bt_branch_BranchTask_1038_node6 node6 = new behaviac.Condition_bt_branch_BranchTask_1038_node6();
node6.SetClassNameString("Condition");
node6.SetId(6);
// node6 is the custom condition of the WaitforSignal, not a child; node7 (id 4) is its only child.
node5.SetCustomCondition(node6);
node5.SetHasEvents( node5.HasEvents() | node6.HasEvents());

behaviac.Action_bt_branch_BranchTask_1038_node4 node7 = new behaviac.Action_bt_branch_BranchTask_1038_node4();
node7.SetClassNameString("Action");
node7.SetId(4);
node5.AddChild(node7);
node5.SetHasEvents( node5.HasEvents() | node7.HasEvents());
node0.SetHasEvents( node0.HasEvents() | node5.HasEvents());
// bt takes node0's flag last, after every descendant has been folded upward, so the tree-level
// flag covers all eight nodes.
bt.SetHasEvents( bt.HasEvents() | node0.HasEvents());

return true;
}
}
}
