/*
 * Builds the behavior tree for branch task 1016: a Sequence runs an action that calls StartSubTask
 * with 16, SubTaskType.storyEnd and a one-item list, then a WaitforSignal that polls CheckSubTask
 * and, once it is true, runs an action that calls Finish. Every custom node casts the agent to
 * FENVEFEN.BranchTask, so an agent of any other type makes the cast throw InvalidCastException.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 支线任务1016
/// </summary>
namespace behaviac
{
    public static class bt_branch_BranchTask_1016
    {
        /// <summary>
        /// Fills the passed-in tree in place and always returns true; each node's id equals the
        /// suffix of its class name (the class ending node3 gets id 3), not the number in its local
        /// variable.
        /// </summary>
        public static bool build_behavior_tree(BehaviorTree bt)
        {
            bt.SetClassNameString("BehaviorTree");
            bt.SetId(-1);
            bt.SetName("branch/BranchTask_1016");
            bt.IsFSM = false;
            behaviac.Sequence node0 = new behaviac.Sequence();
            node0.SetClassNameString("Sequence");
            node0.SetId(2);
            
            bt.AddChild(node0);
            behaviac.Action_bt_branch_BranchTask_1016_node3 node1 = new behaviac.Action_bt_branch_BranchTask_1016_node3();
            node1.SetClassNameString("Action");
            node1.SetId(3);
            
            node0.AddChild(node1);
            node0.SetHasEvents(node0.HasEvents() | node1.HasEvents());
            behaviac.WaitforSignal node2 = new behaviac.WaitforSignal();
            node2.SetClassNameString("WaitforSignal");
            node2.SetId(5);
            
            node0.AddChild(node2);
            behaviac.Condition_bt_branch_BranchTask_1016_node6 node3 = new behaviac.Condition_bt_branch_BranchTask_1016_node6();
            node3.SetClassNameString("Condition");
            node3.SetId(6);
            
            // The condition is set as the wait node's custom condition, not added as a child; the
            // wait node keeps returning running until this condition succeeds.
            node2.SetCustomCondition(node3);
            node2.SetHasEvents(node2.HasEvents() | node3.HasEvents());
            behaviac.Action_bt_branch_BranchTask_1016_node4 node4 = new behaviac.Action_bt_branch_BranchTask_1016_node4();
            node4.SetClassNameString("Action");
            node4.SetId(4);
            
            node2.AddChild(node4);
            node2.SetHasEvents(node2.HasEvents() | node4.HasEvents());
            node0.SetHasEvents(node0.HasEvents() | node2.HasEvents());
            bt.SetHasEvents(bt.HasEvents() | node0.HasEvents());

            return true;
        }
    }

    [GeneratedTypeMetaInfoAttribute]
    internal class Action_bt_branch_BranchTask_1016_node3 : Action
    {
        /// <summary>
        /// These fixed values are passed to StartSubTask on every update; the list below holds the
        /// single value 1040031.
        /// </summary>
        int method_p0 = 16;
        FENVEFEN.SubTaskType method_p1 = FENVEFEN.SubTaskType.storyEnd;
        System.Collections.Generic.List<int> method_p2;
        
        public Action_bt_branch_BranchTask_1016_node3()
        {
            m_resultOption = EBTStatus.BT_SUCCESS;
            
            
            
            // One list per node instance, built once here, and that same instance is passed on
            // each call; Capacity equals the one item added.
            method_p2 = new System.Collections.Generic.List<int>();
            method_p2.Capacity = 1;
            int method_p2_item0 = 1040031;
            method_p2.Add(method_p2_item0);
        }

        /// <summary>
        /// Ignores childStatus and returns success straight after the call, so the Sequence moves
        /// on to the wait node.
        /// </summary>
        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            ((FENVEFEN.BranchTask)pAgent).StartSubTask(method_p0, method_p1, method_p2);
            
            return EBTStatus.BT_SUCCESS;
        }        
    }

    [GeneratedTypeMetaInfoAttribute]
    internal class Condition_bt_branch_BranchTask_1016_node6 : Condition
    {
        
        public Condition_bt_branch_BranchTask_1016_node6()
        {
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            bool opr_result = ((FENVEFEN.BranchTask)pAgent).CheckSubTask();
            
            bool opr_value = true;
            // opr_result_final is just CheckSubTask's value; a false check returns failure, which
            // only keeps the wait node pending.
            bool opr_result_final = (opr_result == opr_value);

            return (opr_result_final ? EBTStatus.BT_SUCCESS : EBTStatus.BT_FAILURE);
        }
    }

    [GeneratedTypeMetaInfoAttribute]
    internal class Action_bt_branch_BranchTask_1016_node4 : Action
    {
        
        public Action_bt_branch_BranchTask_1016_node4()
        {
            m_resultOption = EBTStatus.BT_SUCCESS;
        }

        /// <summary>
        /// Reached only after CheckSubTask has returned true; returning success completes the wait
        /// node, the Sequence and the tree.
        /// </summary>
        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            ((FENVEFEN.BranchTask)pAgent).Finish();
            
            return EBTStatus.BT_SUCCESS;
        }
    }


}
