/*
 * Builds the behavior tree for branch task 1023: a Sequence first calls StartSubTask with 25,
 * SubTaskType.obtainGoods and the two-int list 90006, 1, then a WaitforSignal polls the agent's
 * CheckSubTask and, once it is true, runs an action calling Finish. Each custom node casts the
 * agent to FENVEFEN.BranchTask, so any other agent type throws InvalidCastException.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 支线任务
/// </summary>
/// <remarks>
/// 描述: 
/// 只有一个道具
/// </remarks>
namespace behaviac
{
    public static class bt_branch_BranchTask_1023
    {
        /// <summary>
        /// Fills the passed-in tree in place and always returns true; node ids equal the suffixes
        /// of their class names, not the local variable numbers.
        /// </summary>
        public static bool build_behavior_tree(BehaviorTree bt)
        {
            bt.SetClassNameString("BehaviorTree");
            bt.SetId(-1);
            bt.SetName("branch/BranchTask_1023");
            bt.IsFSM = false;
            behaviac.Sequence node0 = new behaviac.Sequence();
            node0.SetClassNameString("Sequence");
            node0.SetId(2);
            
            bt.AddChild(node0);
            behaviac.Action_bt_branch_BranchTask_1023_node3 node1 = new behaviac.Action_bt_branch_BranchTask_1023_node3();
            node1.SetClassNameString("Action");
            node1.SetId(3);
            
            node0.AddChild(node1);
            node0.SetHasEvents(node0.HasEvents() | node1.HasEvents());
            behaviac.WaitforSignal node2 = new behaviac.WaitforSignal();
            node2.SetClassNameString("WaitforSignal");
            node2.SetId(5);
            
            node0.AddChild(node2);
            behaviac.Condition_bt_branch_BranchTask_1023_node6 node3 = new behaviac.Condition_bt_branch_BranchTask_1023_node6();
            node3.SetClassNameString("Condition");
            node3.SetId(6);
            
            node2.SetCustomCondition(node3);
            node2.SetHasEvents(node2.HasEvents() | node3.HasEvents());
            behaviac.Action_bt_branch_BranchTask_1023_node4 node4 = new behaviac.Action_bt_branch_BranchTask_1023_node4();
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
    internal class Action_bt_branch_BranchTask_1023_node3 : Action
    {
        /// <summary>
        /// Fixed arguments for StartSubTask; the list holds two ints, 90006 then 1, in that order.
        /// </summary>
        int method_p0 = 25;
        FENVEFEN.SubTaskType method_p1 = FENVEFEN.SubTaskType.obtainGoods;
        System.Collections.Generic.List<int> method_p2;
        
        public Action_bt_branch_BranchTask_1023_node3()
        {
            m_resultOption = EBTStatus.BT_SUCCESS;
            
            
            
            // Made once per node instance and reused on every update; Capacity 2 matches the two
            // Add calls.
            method_p2 = new System.Collections.Generic.List<int>();
            method_p2.Capacity = 2;
            int method_p2_item0 = 90006;
            method_p2.Add(method_p2_item0);
            int method_p2_item1 = 1;
            method_p2.Add(method_p2_item1);
        }

        /// <summary>
        /// Returns success right after the call whatever childStatus is, so the Sequence moves on
        /// to the wait node.
        /// </summary>
        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            ((FENVEFEN.BranchTask)pAgent).StartSubTask(method_p0, method_p1, method_p2);
            
            return EBTStatus.BT_SUCCESS;
        }        
    }

    [GeneratedTypeMetaInfoAttribute]
    internal class Condition_bt_branch_BranchTask_1023_node6 : Condition
    {
        
        public Condition_bt_branch_BranchTask_1023_node6()
        {
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            bool opr_result = ((FENVEFEN.BranchTask)pAgent).CheckSubTask();
            
            bool opr_value = true;
            // opr_result_final is CheckSubTask's result; failure while it is false keeps the wait
            // node waiting instead of ending the tree.
            bool opr_result_final = (opr_result == opr_value);

            return (opr_result_final ? EBTStatus.BT_SUCCESS : EBTStatus.BT_FAILURE);
        }
    }

    [GeneratedTypeMetaInfoAttribute]
    internal class Action_bt_branch_BranchTask_1023_node4 : Action
    {
        
        public Action_bt_branch_BranchTask_1023_node4()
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
