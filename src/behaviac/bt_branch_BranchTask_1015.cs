/*
 * Builds the behaviac tree branch/BranchTask_1015. A Sequence (id 2) runs an action (id 3) that
 * starts a sub task, then a WaitforSignal (id 5) whose CheckSubTask condition (id 6) gates an
 * action (id 4) that calls Finish. The locals are numbered node0 to node4 in creation order rather
 * than by node id.
 */
using System;
using UnityEngine;


/// <summary>
/// 支线任务1015
/// </summary>
namespace behaviac
{
    /// <summary>
    /// Unlike the other builders, this one carries no comment about its return value, which is
    /// always true.
    /// </summary>
    public static class bt_branch_BranchTask_1015
    {
        public static bool build_behavior_tree(BehaviorTree bt)
        {
            bt.SetClassNameString("BehaviorTree");
            bt.SetId(-1);
            bt.SetName("branch/BranchTask_1015");
            bt.IsFSM = false;
            behaviac.Sequence node0 = new behaviac.Sequence();
            node0.SetClassNameString("Sequence");
            node0.SetId(2);
            
            bt.AddChild(node0);
            behaviac.Action_bt_branch_BranchTask_1015_node3 node1 = new behaviac.Action_bt_branch_BranchTask_1015_node3();
            node1.SetClassNameString("Action");
            node1.SetId(3);
            
            node0.AddChild(node1);
            node0.SetHasEvents(node0.HasEvents() | node1.HasEvents());
            behaviac.WaitforSignal node2 = new behaviac.WaitforSignal();
            node2.SetClassNameString("WaitforSignal");
            node2.SetId(5);
            
            node0.AddChild(node2);
            behaviac.Condition_bt_branch_BranchTask_1015_node6 node3 = new behaviac.Condition_bt_branch_BranchTask_1015_node6();
            node3.SetClassNameString("Condition");
            node3.SetId(6);
            
            // The condition becomes the WaitforSignal's signal rather than a child; node4 below is
            // the only child.
            node2.SetCustomCondition(node3);
            node2.SetHasEvents(node2.HasEvents() | node3.HasEvents());
            behaviac.Action_bt_branch_BranchTask_1015_node4 node4 = new behaviac.Action_bt_branch_BranchTask_1015_node4();
            node4.SetClassNameString("Action");
            node4.SetId(4);
            
            node2.AddChild(node4);
            node2.SetHasEvents(node2.HasEvents() | node4.HasEvents());
            // The flags propagate to the Sequence and then to the tree last, after every node is
            // attached.
            node0.SetHasEvents(node0.HasEvents() | node2.HasEvents());
            bt.SetHasEvents(bt.HasEvents() | node0.HasEvents());

            return true;
        }
    }


}
