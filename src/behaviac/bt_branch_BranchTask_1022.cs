/*
 * Builds the behavior tree for branch task 1022: a Sequence first calls StartSubTask with 24,
 * SubTaskType.storyEnd and a list holding 1040071, then waits until the agent's CheckSubTask
 * returns true, and only then calls Finish. All custom nodes cast the agent to
 * FENVEFEN.BranchTask, so the tree needs an agent of that type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 支线任务1022
/// </summary>
namespace behaviac
{
    public static class bt_branch_BranchTask_1022
    {
        /// <summary>
        /// Always returns true after filling the tree; each id equals the suffix of the node's
        /// class name, while the locals are numbered by creation order.
        /// </summary>
        public static bool build_behavior_tree(BehaviorTree bt)
        {
            bt.SetClassNameString("BehaviorTree");
            bt.SetId(-1);
            bt.SetName("branch/BranchTask_1022");
            bt.IsFSM = false;
            behaviac.Sequence node0 = new behaviac.Sequence();
            node0.SetClassNameString("Sequence");
            node0.SetId(2);
            
            bt.AddChild(node0);
            behaviac.Action_bt_branch_BranchTask_1022_node3 node1 = new behaviac.Action_bt_branch_BranchTask_1022_node3();
            node1.SetClassNameString("Action");
            node1.SetId(3);
            
            node0.AddChild(node1);
            node0.SetHasEvents(node0.HasEvents() | node1.HasEvents());
            behaviac.WaitforSignal node2 = new behaviac.WaitforSignal();
            node2.SetClassNameString("WaitforSignal");
            node2.SetId(5);
            
            node0.AddChild(node2);
            behaviac.Condition_bt_branch_BranchTask_1022_node6 node3 = new behaviac.Condition_bt_branch_BranchTask_1022_node6();
            node3.SetClassNameString("Condition");
            node3.SetId(6);
            
            // The condition is attached as the wait node's trigger, not as a child; the wait node
            // returns running until it succeeds.
            node2.SetCustomCondition(node3);
            node2.SetHasEvents(node2.HasEvents() | node3.HasEvents());
            behaviac.Action_bt_branch_BranchTask_1022_node4 node4 = new behaviac.Action_bt_branch_BranchTask_1022_node4();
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
    internal class Action_bt_branch_BranchTask_1022_node3 : Action
    {
        /// <summary>
        /// Fixed values handed to StartSubTask; the list holds the single value 1040071.
        /// </summary>
        int method_p0 = 24;
        FENVEFEN.SubTaskType method_p1 = FENVEFEN.SubTaskType.storyEnd;
        System.Collections.Generic.List<int> method_p2;
        
        public Action_bt_branch_BranchTask_1022_node3()
        {
            m_resultOption = EBTStatus.BT_SUCCESS;
            
            
            
            // Built once per node instance and passed as the same list on every update; Capacity 1
            // matches its one item.
            method_p2 = new System.Collections.Generic.List<int>();
            method_p2.Capacity = 1;
            int method_p2_item0 = 1040071;
            method_p2.Add(method_p2_item0);
        }

        /// <summary>
        /// Ignores childStatus and returns success after the call, so the Sequence continues to the
        /// wait node.
        /// </summary>
        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            ((FENVEFEN.BranchTask)pAgent).StartSubTask(method_p0, method_p1, method_p2);
            
            return EBTStatus.BT_SUCCESS;
        }        
    }

    [GeneratedTypeMetaInfoAttribute]
    internal class Condition_bt_branch_BranchTask_1022_node6 : Condition
    {
        
        public Condition_bt_branch_BranchTask_1022_node6()
        {
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            bool opr_result = ((FENVEFEN.BranchTask)pAgent).CheckSubTask();
            
            bool opr_value = true;
            // Equals CheckSubTask's result; a false result returns failure, which only leaves the
            // wait node pending.
            bool opr_result_final = (opr_result == opr_value);

            return (opr_result_final ? EBTStatus.BT_SUCCESS : EBTStatus.BT_FAILURE);
        }
    }

    [GeneratedTypeMetaInfoAttribute]
    internal class Action_bt_branch_BranchTask_1022_node4 : Action
    {
        
        public Action_bt_branch_BranchTask_1022_node4()
        {
            m_resultOption = EBTStatus.BT_SUCCESS;
        }

        /// <summary>
        /// Runs only after CheckSubTask has returned true; its success completes the wait node, the
        /// Sequence and the tree.
        /// </summary>
        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            ((FENVEFEN.BranchTask)pAgent).Finish();
            
            return EBTStatus.BT_SUCCESS;
        }
    }


}
