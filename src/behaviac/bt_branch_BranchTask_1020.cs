/*
 * Builds the behavior tree for branch task 1020, which starts three sub-tasks before waiting. A
 * Sequence first runs a Parallel whose three actions call StartSubTask with 20, 21 and 22, each of
 * type SubTaskType.obtainGoods and each with its own two-int list; it then runs a WaitforSignal
 * that polls the agent's CheckSubTask and, once that returns true, runs an action calling Finish.
 * Every action always returns success, so the Parallel succeeds on its first update and control
 * reaches the wait node. All custom nodes cast the agent to FENVEFEN.BranchTask, so another agent
 * type throws InvalidCastException.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 支线任务1020
/// </summary>
/// <remarks>
/// 描述: 
/// 并行任务的配置
/// </remarks>
namespace behaviac
{
    public static class bt_branch_BranchTask_1020
    {
        /// <summary>
        /// Always returns true; node ids follow the class name suffixes, so the Parallel class
        /// ending node0 gets id 0 while the local node0 is the Sequence with id 2.
        /// </summary>
        public static bool build_behavior_tree(BehaviorTree bt)
        {
            bt.SetClassNameString("BehaviorTree");
            bt.SetId(-1);
            bt.SetName("branch/BranchTask_1020");
            bt.IsFSM = false;
            behaviac.Sequence node0 = new behaviac.Sequence();
            node0.SetClassNameString("Sequence");
            node0.SetId(2);
            
            bt.AddChild(node0);
            // The three actions added below are started by this Parallel in the order they are
            // added: sub-tasks 20, 21 and 22 (ids 3, 1 and 7).
            behaviac.Parallel_bt_branch_BranchTask_1020_node0 node1 = new behaviac.Parallel_bt_branch_BranchTask_1020_node0();
            node1.SetClassNameString("Parallel");
            node1.SetId(0);
            
            node0.AddChild(node1);
            behaviac.Action_bt_branch_BranchTask_1020_node3 node2 = new behaviac.Action_bt_branch_BranchTask_1020_node3();
            node2.SetClassNameString("Action");
            node2.SetId(3);
            
            node1.AddChild(node2);
            node1.SetHasEvents(node1.HasEvents() | node2.HasEvents());
            behaviac.Action_bt_branch_BranchTask_1020_node1 node3 = new behaviac.Action_bt_branch_BranchTask_1020_node1();
            node3.SetClassNameString("Action");
            node3.SetId(1);
            
            node1.AddChild(node3);
            node1.SetHasEvents(node1.HasEvents() | node3.HasEvents());
            behaviac.Action_bt_branch_BranchTask_1020_node7 node4 = new behaviac.Action_bt_branch_BranchTask_1020_node7();
            node4.SetClassNameString("Action");
            node4.SetId(7);
            
            node1.AddChild(node4);
            node1.SetHasEvents(node1.HasEvents() | node4.HasEvents());
            // This update must follow all three Parallel children, or their flags would not reach
            // the Sequence and the tree.
            node0.SetHasEvents(node0.HasEvents() | node1.HasEvents());
            behaviac.WaitforSignal node5 = new behaviac.WaitforSignal();
            node5.SetClassNameString("WaitforSignal");
            node5.SetId(5);
            
            node0.AddChild(node5);
            behaviac.Condition_bt_branch_BranchTask_1020_node6 node6 = new behaviac.Condition_bt_branch_BranchTask_1020_node6();
            node6.SetClassNameString("Condition");
            node6.SetId(6);
            
            // The condition becomes the wait node's custom condition, not a child; the wait node
            // keeps returning running until it succeeds.
            node5.SetCustomCondition(node6);
            node5.SetHasEvents(node5.HasEvents() | node6.HasEvents());
            behaviac.Action_bt_branch_BranchTask_1020_node4 node7 = new behaviac.Action_bt_branch_BranchTask_1020_node4();
            node7.SetClassNameString("Action");
            node7.SetId(4);
            
            node5.AddChild(node7);
            node5.SetHasEvents(node5.HasEvents() | node7.HasEvents());
            node0.SetHasEvents(node0.HasEvents() | node5.HasEvents());
            // The tree's flag is set last, after every subtree has passed its HasEvents up.
            bt.SetHasEvents(bt.HasEvents() | node0.HasEvents());

            return true;
        }
    }

    [GeneratedTypeMetaInfoAttribute]
    internal class Parallel_bt_branch_BranchTask_1020_node0 : Parallel
    {
        /// <summary>
        /// Sets the Parallel's policies in its constructor, so every instance behaves the same.
        /// </summary>
        public Parallel_bt_branch_BranchTask_1020_node0()
        {
            // One failing child fails the Parallel and all children must succeed for it to
            // succeed; the actions under it always return success, so only the success rule takes
            // effect here.
            this.m_failPolicy = FAILURE_POLICY.FAIL_ON_ONE;
            this.m_succeedPolicy = SUCCESS_POLICY.SUCCEED_ON_ALL;
            // On exit the Parallel aborts siblings that are still running, and the loop policy
            // re-runs finished children on later updates; with all three actions finishing in one
            // update, the Parallel ends at once.
            this.m_exitPolicy = EXIT_POLICY.EXIT_ABORT_RUNNINGSIBLINGS;
            this.m_childFinishPolicy = CHILDFINISH_POLICY.CHILDFINISH_LOOP;
            
        }
    }


    [GeneratedTypeMetaInfoAttribute]
    internal class Action_bt_branch_BranchTask_1020_node3 : Action
    {
        /// <summary>
        /// Fixed arguments for StartSubTask; the list holds two ints, 90003 then 1.
        /// </summary>
        int method_p0 = 20;
        FENVEFEN.SubTaskType method_p1 = FENVEFEN.SubTaskType.obtainGoods;
        System.Collections.Generic.List<int> method_p2;
        
        public Action_bt_branch_BranchTask_1020_node3()
        {
            m_resultOption = EBTStatus.BT_SUCCESS;
            
            
            
            // Built once per instance and reused on every update; Capacity 2 matches the two
            // items.
            method_p2 = new System.Collections.Generic.List<int>();
            method_p2.Capacity = 2;
            int method_p2_item0 = 90003;
            method_p2.Add(method_p2_item0);
            int method_p2_item1 = 1;
            method_p2.Add(method_p2_item1);
        }

        /// <summary>
        /// Returns success after the call whatever childStatus is, counting toward the Parallel's
        /// succeed-on-all rule.
        /// </summary>
        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            ((FENVEFEN.BranchTask)pAgent).StartSubTask(method_p0, method_p1, method_p2);
            
            return EBTStatus.BT_SUCCESS;
        }        
    }

    [GeneratedTypeMetaInfoAttribute]
    internal class Action_bt_branch_BranchTask_1020_node1 : Action
    {
        /// <summary>
        /// Second Parallel child: sub-task 21 with the list 90004, 1.
        /// </summary>
        int method_p0 = 21;
        FENVEFEN.SubTaskType method_p1 = FENVEFEN.SubTaskType.obtainGoods;
        System.Collections.Generic.List<int> method_p2;
        
        public Action_bt_branch_BranchTask_1020_node1()
        {
            m_resultOption = EBTStatus.BT_SUCCESS;
            
            
            
            method_p2 = new System.Collections.Generic.List<int>();
            method_p2.Capacity = 2;
            int method_p2_item0 = 90004;
            method_p2.Add(method_p2_item0);
            int method_p2_item1 = 1;
            method_p2.Add(method_p2_item1);
        }

        /// <summary>
        /// Returns success straight after the call, like its siblings.
        /// </summary>
        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            ((FENVEFEN.BranchTask)pAgent).StartSubTask(method_p0, method_p1, method_p2);
            
            return EBTStatus.BT_SUCCESS;
        }        
    }

    [GeneratedTypeMetaInfoAttribute]
    internal class Action_bt_branch_BranchTask_1020_node7 : Action
    {
        /// <summary>
        /// Third Parallel child: sub-task 22 with the list 90005, 1.
        /// </summary>
        int method_p0 = 22;
        FENVEFEN.SubTaskType method_p1 = FENVEFEN.SubTaskType.obtainGoods;
        System.Collections.Generic.List<int> method_p2;
        
        public Action_bt_branch_BranchTask_1020_node7()
        {
            m_resultOption = EBTStatus.BT_SUCCESS;
            
            
            
            method_p2 = new System.Collections.Generic.List<int>();
            method_p2.Capacity = 2;
            int method_p2_item0 = 90005;
            method_p2.Add(method_p2_item0);
            int method_p2_item1 = 1;
            method_p2.Add(method_p2_item1);
        }

        /// <summary>
        /// Its success is the last one the Parallel needs before the Sequence moves to the wait
        /// node.
        /// </summary>
        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            ((FENVEFEN.BranchTask)pAgent).StartSubTask(method_p0, method_p1, method_p2);
            
            return EBTStatus.BT_SUCCESS;
        }        
    }

    [GeneratedTypeMetaInfoAttribute]
    internal class Condition_bt_branch_BranchTask_1020_node6 : Condition
    {
        
        public Condition_bt_branch_BranchTask_1020_node6()
        {
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            bool opr_result = ((FENVEFEN.BranchTask)pAgent).CheckSubTask();
            
            bool opr_value = true;
            // Equals CheckSubTask's result; a false result returns failure, which only keeps the
            // wait node pending.
            bool opr_result_final = (opr_result == opr_value);

            return (opr_result_final ? EBTStatus.BT_SUCCESS : EBTStatus.BT_FAILURE);
        }
    }

    [GeneratedTypeMetaInfoAttribute]
    internal class Action_bt_branch_BranchTask_1020_node4 : Action
    {
        
        public Action_bt_branch_BranchTask_1020_node4()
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
