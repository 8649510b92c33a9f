/*
 * Builds the behavior tree for branch task 1017 with the same Sequence, WaitforSignal and Finish
 * layout as the other branch trees, but its first action starts sub-task 17 of type
 * SubTaskType.obtainGoods with the two-item list 90002, 1. The tree advances past the wait node
 * only when the agent's CheckSubTask returns true, and only then calls Finish. Each node casts the
 * agent to FENVEFEN.BranchTask, so another agent type throws InvalidCastException.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 支线任务1017
/// </summary>
namespace behaviac
{
    public static class bt_branch_BranchTask_1017
    {
        /// <summary>
        /// Always returns true; node ids follow the class name suffixes (3, 5, 6, 4) while the
        /// locals are numbered node0 to node4 in creation order.
        /// </summary>
        public static bool build_behavior_tree(BehaviorTree bt)
        {
            bt.SetClassNameString("BehaviorTree");
            bt.SetId(-1);
            bt.SetName("branch/BranchTask_1017");
            bt.IsFSM = false;
            behaviac.Sequence node0 = new behaviac.Sequence();
            node0.SetClassNameString("Sequence");
            node0.SetId(2);
            
            bt.AddChild(node0);
            behaviac.Action_bt_branch_BranchTask_1017_node3 node1 = new behaviac.Action_bt_branch_BranchTask_1017_node3();
            node1.SetClassNameString("Action");
            node1.SetId(3);
            
            node0.AddChild(node1);
            // OR-ing each child's HasEvents into its parent after AddChild keeps the flag on the
            // tree root true whenever any node below has events.
            node0.SetHasEvents(node0.HasEvents() | node1.HasEvents());
            behaviac.WaitforSignal node2 = new behaviac.WaitforSignal();
            node2.SetClassNameString("WaitforSignal");
            node2.SetId(5);
            
            node0.AddChild(node2);
            behaviac.Condition_bt_branch_BranchTask_1017_node6 node3 = new behaviac.Condition_bt_branch_BranchTask_1017_node6();
            node3.SetClassNameString("Condition");
            node3.SetId(6);
            
            // Attaching the condition rather than adding it as a child makes it the trigger the
            // wait node polls on each update.
            node2.SetCustomCondition(node3);
            node2.SetHasEvents(node2.HasEvents() | node3.HasEvents());
            behaviac.Action_bt_branch_BranchTask_1017_node4 node4 = new behaviac.Action_bt_branch_BranchTask_1017_node4();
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
    internal class Action_bt_branch_BranchTask_1017_node3 : Action
    {
        /// <summary>
        /// Fixed arguments for StartSubTask; the list built in the constructor holds two ints,
        /// 90002 then 1, in that order.
        /// </summary>
        int method_p0 = 17;
        FENVEFEN.SubTaskType method_p1 = FENVEFEN.SubTaskType.obtainGoods;
        System.Collections.Generic.List<int> method_p2;
        
        public Action_bt_branch_BranchTask_1017_node3()
        {
            m_resultOption = EBTStatus.BT_SUCCESS;
            
            
            
            // Capacity 2 matches the two Add calls; the list is made once per node instance and
            // reused on every update.
            method_p2 = new System.Collections.Generic.List<int>();
            method_p2.Capacity = 2;
            int method_p2_item0 = 90002;
            method_p2.Add(method_p2_item0);
            int method_p2_item1 = 1;
            method_p2.Add(method_p2_item1);
        }

        /// <summary>
        /// Returns success right after calling StartSubTask, whatever childStatus holds, so the
        /// Sequence goes straight to the wait node.
        /// </summary>
        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            ((FENVEFEN.BranchTask)pAgent).StartSubTask(method_p0, method_p1, method_p2);
            
            return EBTStatus.BT_SUCCESS;
        }        
    }

    [GeneratedTypeMetaInfoAttribute]
    internal class Condition_bt_branch_BranchTask_1017_node6 : Condition
    {
        
        public Condition_bt_branch_BranchTask_1017_node6()
        {
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            bool opr_result = ((FENVEFEN.BranchTask)pAgent).CheckSubTask();
            
            bool opr_value = true;
            // Equals the result of CheckSubTask; failure here only means the wait node goes on
            // waiting.
            bool opr_result_final = (opr_result == opr_value);

            return (opr_result_final ? EBTStatus.BT_SUCCESS : EBTStatus.BT_FAILURE);
        }
    }

    [GeneratedTypeMetaInfoAttribute]
    internal class Action_bt_branch_BranchTask_1017_node4 : Action
    {
        
        public Action_bt_branch_BranchTask_1017_node4()
        {
            m_resultOption = EBTStatus.BT_SUCCESS;
        }

        /// <summary>
        /// Runs only after the wait condition has succeeded; its success ends the wait node, the
        /// Sequence and the tree.
        /// </summary>
        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            ((FENVEFEN.BranchTask)pAgent).Finish();
            
            return EBTStatus.BT_SUCCESS;
        }
    }


}
