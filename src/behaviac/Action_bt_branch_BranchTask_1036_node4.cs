/*
 * Builds the tree named "branch/BranchTask_1036" and defines its last action. The tree is one
 * sequence: an action with id 3 runs first, then a WaitforSignal (id 5). That WaitforSignal's
 * custom condition has id 6, and its only child is the node4 action that calls Finish.
 */
using System;

namespace behaviac
{
	[behaviac.GeneratedTypeMetaInfo()]
	class Action_bt_branch_BranchTask_1036_node4 : Action {

		public Action_bt_branch_BranchTask_1036_node4()
		{
			
			
			// update_impl returns BT_SUCCESS itself, so this value matches what the node reports.
			this.m_resultOption = behaviac.EBTStatus.BT_SUCCESS;

		}

		/// <summary>
		/// The agent must be a FENVEFEN.BranchTask, or the cast throws InvalidCastException. The method
		/// always reports success, whatever Finish does.
		/// </summary>
		protected override behaviac.EBTStatus update_impl(behaviac.Agent pAgent, behaviac.EBTStatus childStatus )
{	
FENVEFEN.BranchTask iKartPlayer1 = ((FENVEFEN.BranchTask)(pAgent));

iKartPlayer1.Finish();

return behaviac.EBTStatus.BT_SUCCESS;
}}

	public static class bt_branch_BranchTask_1036
	{
public static bool build_behavior_tree(behaviac.BehaviorTree bt)
{
bt.SetClassNameString("BehaviorTree");
bt.SetId(-1);
bt.SetName("branch/BranchTask_1036");
bt.IsFSM = (false);

behaviac.Sequence node0 = new behaviac.Sequence();
node0.SetClassNameString("Sequence");
node0.SetId(2);
bt.AddChild(node0);

behaviac.Action_bt_branch_BranchTask_1036_node3 node1 = new behaviac.Action_bt_branch_BranchTask_1036_node3();
node1.SetClassNameString("Action");
node1.SetId(3);
node0.AddChild(node1);
node0.SetHasEvents( node0.HasEvents() | node1.HasEvents());

behaviac.WaitforSignal node2 = new behaviac.WaitforSignal();
node2.SetClassNameString("WaitforSignal");
node2.SetId(5);
node0.AddChild(node2);

behaviac.Condition_bt_branch_BranchTask_1036_node6 node3 = new behaviac.Condition_bt_branch_BranchTask_1036_node6();
node3.SetClassNameString("Condition");
node3.SetId(6);
// The condition is attached as node2's custom condition, not as a child, so node2's only child is
// node4.
node2.SetCustomCondition(node3);
node2.SetHasEvents( node2.HasEvents() | node3.HasEvents());

behaviac.Action_bt_branch_BranchTask_1036_node4 node4 = new behaviac.Action_bt_branch_BranchTask_1036_node4();
node4.SetClassNameString("Action");
node4.SetId(4);
node2.AddChild(node4);
node2.SetHasEvents( node2.HasEvents() | node4.HasEvents());
// Runs only after node2 has absorbed node3's and node4's flags, so node0 and then bt see both; the
// OR makes any child's true flag stick.
node0.SetHasEvents( node0.HasEvents() | node2.HasEvents());
bt.SetHasEvents( bt.HasEvents() | node0.HasEvents());

return true;
}
}
}
