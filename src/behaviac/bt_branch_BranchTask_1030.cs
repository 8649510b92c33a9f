/*
 * Builds the behaviac tree branch/BranchTask_1030 as one Sequence. An action first calls
 * StartSubTask on the agent with 32, killMonster and [15309, 2]. A WaitforSignal node then holds
 * until its condition sees CheckSubTask return true, and afterwards runs a child action that calls
 * Finish. The three custom nodes cast the agent to FENVEFEN.BranchTask, so any other agent type
 * throws InvalidCastException.
 */
namespace behaviac
{
    [GeneratedTypeMetaInfoAttribute()]
    internal class Action_bt_branch_BranchTask_1030_node3 : Action
    {
        /// <summary>
        /// The method_p fields are fixed in the constructor and passed to StartSubTask on each
        /// update; the same list instance is handed over every time.
        /// </summary>
        private int method_p0;
        private global::FENVEFEN.SubTaskType method_p1;
        private global::System.Collections.Generic.List<int> method_p2;
        public Action_bt_branch_BranchTask_1030_node3() :
                base()
        {
            m_resultOption = EBTStatus.BT_SUCCESS;
            method_p0 = 32;
            method_p1 = global::FENVEFEN.SubTaskType.killMonster;
            method_p2 = new global::System.Collections.Generic.List<int> ();
            // Capacity matches the element count, 2, so the list holds 15309 then 2 without
            // regrowing.
            method_p2.Capacity = 2;
            int elem_0 = 15309;
            method_p2.Add(elem_0);
            int elem_1 = 2;
            method_p2.Add(elem_1);
        }

        /// <summary>
        /// After the sub task starts, BT_SUCCESS (matching m_resultOption) is returned at once, so
        /// the Sequence moves straight on to the wait node in the same tick.
        /// </summary>
        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            ((global::FENVEFEN.BranchTask)(object)pAgent).StartSubTask(method_p0, method_p1, method_p2);
            return EBTStatus.BT_SUCCESS;
        }
    }

    [GeneratedTypeMetaInfoAttribute()]
    internal class Condition_bt_branch_BranchTask_1030_node6 : Condition
    {
        public Condition_bt_branch_BranchTask_1030_node6() :
                base()
        {
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            bool opl_p0 = (bool)((global::FENVEFEN.BranchTask)(object)pAgent).CheckSubTask();
            bool opr_p0 = (bool)true;

            // Comparing with true yields BT_SUCCESS only when CheckSubTask returns true and
            // BT_FAILURE otherwise; the wait node uses this as its signal.
            bool result = (opl_p0 == opr_p0);

            return result?EBTStatus.BT_SUCCESS:EBTStatus.BT_FAILURE;
        }
    }

    [GeneratedTypeMetaInfoAttribute()]
    internal class Action_bt_branch_BranchTask_1030_node4 : Action
    {
        public Action_bt_branch_BranchTask_1030_node4() :
                base()
        {
            m_resultOption = EBTStatus.BT_SUCCESS;
        }

        /// <summary>
        /// Runs only once the signal condition has succeeded; Finish is called and BT_SUCCESS ends
        /// the wait node and then the Sequence.
        /// </summary>
        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            ((global::FENVEFEN.BranchTask)(object)pAgent).Finish();
            return EBTStatus.BT_SUCCESS;
        }
    }


    public static class bt_branch_BranchTask_1030
    {
        public static bool build_behavior_tree(BehaviorTree bt)
        {
            bt.SetClassNameString("BehaviorTree");
            bt.SetId(-1);
            bt.SetName(@"branch/BranchTask_1030");
            bt.IsFSM = (false);
            Sequence node2 = new Sequence();
            node2.SetClassNameString("Sequence");
            node2.SetId(2);
            bt.AddChild(node2);
            Action_bt_branch_BranchTask_1030_node3 node3 = new Action_bt_branch_BranchTask_1030_node3();
            node3.SetClassNameString("Action");
            node3.SetId(3);
            node2.AddChild(node3);
            // Each parent ORs a child's event flag into its own right after adding it, so the root
            // ends up true if any node below has events.
            node2.SetHasEvents(node2.HasEvents() | node3.HasEvents());
            WaitforSignal node5 = new WaitforSignal();
            node5.SetClassNameString("WaitforSignal");
            node5.SetId(5);
            node2.AddChild(node5);
            Condition_bt_branch_BranchTask_1030_node6 node6 = new Condition_bt_branch_BranchTask_1030_node6();
            node6.SetClassNameString("Condition");
            node6.SetId(6);
            node5.SetCustomCondition(node6);
            node5.SetHasEvents(node5.HasEvents() | node6.HasEvents());
            Action_bt_branch_BranchTask_1030_node4 node4 = new Action_bt_branch_BranchTask_1030_node4();
            node4.SetClassNameString("Action");
            node4.SetId(4);
            node5.AddChild(node4);
            node5.SetHasEvents(node5.HasEvents() | node4.HasEvents());
            // node5 is folded into node2 only after node6 and node4 were folded into node5, and
            // node2 into bt last; reordering these lines would drop lower flags.
            node2.SetHasEvents(node2.HasEvents() | node5.HasEvents());
            bt.SetHasEvents(bt.HasEvents() | node2.HasEvents());
            return true;
        }
    }

}
