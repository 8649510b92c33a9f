/*
 * Builds the behaviac tree branch/BranchTask_1007 and defines the three node classes it uses. The
 * root Sequence (id 2) first runs an action (id 3) that calls StartSubTask with values fixed in
 * its constructor. It then runs a WaitforSignal (id 5), which waits on a CheckSubTask condition
 * (id 6) before running an action (id 4) that calls Finish. Every node class casts the agent to
 * FENVEFEN.BranchTask, so the tree has to be attached to that agent type. build_behavior_tree
 * wires the nodes and carries HasEvents flags from the leaves up to the root.
 */
namespace behaviac
{
    [behaviac.GeneratedTypeMetaInfo()]
    internal class Action_bt_branch_BranchTask_1007_node3 : behaviac.Action
    {
        public Action_bt_branch_BranchTask_1007_node3()
        {
            this.m_resultOption = EBTStatus.BT_SUCCESS;
            // For this tree the call becomes StartSubTask(7, SubTaskType.storyEnd, a list holding
            // only 1020012); this class sets the values once here and never reassigns them.
            method_p0 = 7;
            method_p1 = FENVEFEN.SubTaskType.storyEnd;
            method_p2 = new System.Collections.Generic.List<int>();
            // The list ends up with exactly one element from the single Add below; Capacity only
            // presizes its storage.
            method_p2.Capacity = 1;
            int item0 = 1020012;
            method_p2.Add(item0);
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            ((FENVEFEN.BranchTask)pAgent).StartSubTask(this.method_p0, this.method_p1, this.method_p2);
            // Success is returned whatever StartSubTask did, unless it throws, so the Sequence
            // always moves on to the WaitforSignal.
            return EBTStatus.BT_SUCCESS;
        }
        private int method_p0;
        private FENVEFEN.SubTaskType method_p1;
        private System.Collections.Generic.List<int> method_p2;
    }

    [behaviac.GeneratedTypeMetaInfo()]
    internal class Condition_bt_branch_BranchTask_1007_node6 : behaviac.Condition
    {
        public Condition_bt_branch_BranchTask_1007_node6()
        {
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            bool result = ((FENVEFEN.BranchTask)pAgent).CheckSubTask();
            bool opr2 = (bool)(true);
            bool opl = result == opr2;
            // BT_SUCCESS only when CheckSubTask returns true; false yields BT_FAILURE.
            return opl  ? EBTStatus.BT_SUCCESS : EBTStatus.BT_FAILURE;;
        }
    }

    [behaviac.GeneratedTypeMetaInfo()]
    internal class Action_bt_branch_BranchTask_1007_node4 : behaviac.Action
    {
        public Action_bt_branch_BranchTask_1007_node4()
        {
            this.m_resultOption = EBTStatus.BT_SUCCESS;
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            ((FENVEFEN.BranchTask)pAgent).Finish();
            // Reports success unconditionally once Finish returns.
            return EBTStatus.BT_SUCCESS;
        }
    }
    public static class bt_branch_BranchTask_1007
    {
        // return value: true for succeeded and false for failed
        public static bool build_behavior_tree(BehaviorTree bt)
        {
            bt.SetClassNameString("BehaviorTree");
            bt.SetId(-1);
            bt.SetName("branch/BranchTask_1007");
        
            bt.IsFSM = false;
            behaviac.Sequence node2 = new behaviac.Sequence();
            node2.SetClassNameString("Sequence");
            node2.SetId(2);
            bt.AddChild(node2);
            behaviac.Action node3 = new Action_bt_branch_BranchTask_1007_node3();
            node3.SetClassNameString("Action");
            node3.SetId(3);
            node2.AddChild(node3);
            node2.SetHasEvents(node2.HasEvents() | node3.HasEvents());
            behaviac.WaitforSignal node5 = new behaviac.WaitforSignal();
            node5.SetClassNameString("WaitforSignal");
            node5.SetId(5);
            node2.AddChild(node5);
            {
                behaviac.Condition node4 = new Condition_bt_branch_BranchTask_1007_node6();
                node4.SetClassNameString("Condition");
                node4.SetId(6);
                // The condition is attached as the WaitforSignal's signal rather than as a child;
                // only the action added below is its child.
                node5.SetCustomCondition(node4);
                node5.SetHasEvents(node5.HasEvents() | node4.HasEvents());
            }

            {
                behaviac.Action node6 = new Action_bt_branch_BranchTask_1007_node4();
                node6.SetClassNameString("Action");
                // The local node6 holds id 4 while the local node4 above holds id 6; the ids are
                // what count.
                node6.SetId(4);
                node5.AddChild(node6);
                node5.SetHasEvents(node5.HasEvents() | node6.HasEvents());
            }

            // This has to come after both blocks above so the Sequence inherits the flags of the
            // condition and the action through node5.
            node2.SetHasEvents(node2.HasEvents() | node5.HasEvents());

            bt.SetHasEvents(bt.HasEvents() | node2.HasEvents());

            return true;
        }
    }
}
