/*
 * Builds the branch/BranchTask_1055 tree: a sequence that calls StartSubTask(59, storyEnd,
 * [1040360]) on the agent, then waits until CheckSubTask returns true, then calls Finish. Each
 * node class casts pAgent to FENVEFEN.BranchTask, so the tree needs an agent of that type.
 * build_behavior_tree links the nodes by id. Condition 6 is set as the signal of wait node 5, and
 * action 4 is node 5's child. Each child's HasEvents flag is ORed into its parent and then into
 * the tree.
 */
using System;
using System.Collections.Generic;

namespace behaviac
{
[behaviac.GeneratedTypeMetaInfo]
internal class Action_bt_branch_BranchTask_1055_node3 : Action
{
	/// <summary>
	/// These three fields are the fixed arguments StartSubTask receives on every update. Only the
	/// constructor sets them.
	/// </summary>
	private int method_p0;
	private FENVEFEN.SubTaskType method_p1;
	private System.Collections.Generic.List<int> method_p2;
	public Action_bt_branch_BranchTask_1055_node3()
	{
		m_resultOption = EBTStatus.BT_SUCCESS;
		method_p0 = 59;
		method_p1 = FENVEFEN.SubTaskType.storyEnd;
		method_p2 = new System.Collections.Generic.List<int>();
		// Capacity 1 matches the single item added, so the list never has to grow.
		method_p2.Capacity = 1;
		int item5 = 1040360;
		method_p2.Add(item5);
	}

	protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
	{
		((FENVEFEN.BranchTask)pAgent).StartSubTask(method_p0, method_p1, method_p2);

		return EBTStatus.BT_SUCCESS;
	}
}

[behaviac.GeneratedTypeMetaInfo]
internal class Condition_bt_branch_BranchTask_1055_node6 : Condition
{
	public Condition_bt_branch_BranchTask_1055_node6()
	{
	}

	protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
	{
		// True maps to success, which lets node 5 run its child. False maps to failure, so the
		// wait goes on.
		return (((FENVEFEN.BranchTask)pAgent).CheckSubTask() == (bool)(true) ? EBTStatus.BT_SUCCESS : EBTStatus.BT_FAILURE);
	}
}

[behaviac.GeneratedTypeMetaInfo]
internal class Action_bt_branch_BranchTask_1055_node4 : Action
{
	public Action_bt_branch_BranchTask_1055_node4()
	{
		m_resultOption = EBTStatus.BT_SUCCESS;
	}

	protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
	{
		((FENVEFEN.BranchTask)pAgent).Finish();

		return EBTStatus.BT_SUCCESS;
	}
}

public static class bt_branch_BranchTask_1055
{
	public static bool build_behavior_tree(BehaviorTree bt)
	{
		bt.SetClassNameString("BehaviorTree");
		bt.SetId(-1);
		bt.SetName("branch/BranchTask_1055");
		bt.IsFSM = (false);
	
		Sequence node2 = new Sequence();
		node2.SetClassNameString("Sequence");
		node2.SetId(2);
		bt.AddChild(node2);
	
		Action_bt_branch_BranchTask_1055_node3 node3 = new Action_bt_branch_BranchTask_1055_node3();
		node3.SetClassNameString("Action");
		node3.SetId(3);
		node2.AddChild(node3);
		node2.SetHasEvents(node2.HasEvents() | node3.HasEvents());
	
		WaitforSignal node5 = new WaitforSignal();
		node5.SetClassNameString("WaitforSignal");
		node5.SetId(5);
		node2.AddChild(node5);
		Condition_bt_branch_BranchTask_1055_node6 node6 = new Condition_bt_branch_BranchTask_1055_node6();
		node6.SetClassNameString("Condition");
		node6.SetId(6);
		
		// Node 6 becomes the wait's condition, not a child, so it gates when node 4 runs.
		node5.SetCustomCondition(node6);
		
		node5.SetHasEvents(node5.HasEvents() | node6.HasEvents());
	
		Action_bt_branch_BranchTask_1055_node4 node4 = new Action_bt_branch_BranchTask_1055_node4();
		node4.SetClassNameString("Action");
		node4.SetId(4);
		node5.AddChild(node4);
		node5.SetHasEvents(node5.HasEvents() | node4.HasEvents());
		node2.SetHasEvents(node2.HasEvents() | node5.HasEvents());
		bt.SetHasEvents(bt.HasEvents() | node2.HasEvents());
		return true;

	}
}
}
