/*
 * Builds the behaviac tree named branch/BranchTask_1006 and defines two of its node types.
 * build_behavior_tree fills the given BehaviorTree with a Sequence (id 2). The Sequence's first
 * child is an Action_bt_branch_BranchTask_1006_node3 (id 3), and its second is a WaitforSignal (id
 * 5). The WaitforSignal takes a CheckSubTask condition (id 6) as its signal and has a Finish
 * action (id 4) as its child. Both node classes declared here cast the agent to
 * FENVEFEN.BranchTask, so the tree must run on such an agent.
 */
namespace behaviac
{
    [behaviac.GeneratedTypeMetaInfo()]
    internal class Condition_bt_branch_BranchTask_1006_node6 : behaviac.Condition
    {
        public Condition_bt_branch_BranchTask_1006_node6()
        {
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            // The cast throws InvalidCastException when the agent is not a FENVEFEN.BranchTask.
            bool result = ((FENVEFEN.BranchTask)pAgent).CheckSubTask();
            bool opr2 = (bool)(true);
            bool opl = result == opr2;
            // Comparing with true leaves the value unchanged, so the node reports BT_SUCCESS
            // exactly when CheckSubTask returned true and BT_FAILURE otherwise.
            return opl  ? EBTStatus.BT_SUCCESS : EBTStatus.BT_FAILURE;;
        }
    }

    [behaviac.GeneratedTypeMetaInfo()]
    internal class Action_bt_branch_BranchTask_1006_node4 : behaviac.Action
    {
        public Action_bt_branch_BranchTask_1006_node4()
        {
            this.m_resultOption = EBTStatus.BT_SUCCESS;
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            ((FENVEFEN.BranchTask)pAgent).Finish();
            // Once Finish returns, success is reported unconditionally.
            return EBTStatus.BT_SUCCESS;
        }
    }
    public static class bt_branch_BranchTask_1006
    {
        // return value: true for succeeded and false for failed
        public static bool build_behavior_tree(BehaviorTree bt)
        {
            bt.SetClassNameString("BehaviorTree");
            bt.SetId(-1);
            bt.SetName("branch/BranchTask_1006");
        
            bt.IsFSM = false;
            behaviac.Sequence node2 = new behaviac.Sequence();
            node2.SetClassNameString("Sequence");
            node2.SetId(2);
            bt.AddChild(node2);
            behaviac.Action node3 = new Action_bt_branch_BranchTask_1006_node3();
            node3.SetClassNameString("Action");
            node3.SetId(3);
            node2.AddChild(node3);
            // HasEvents flags are ORed upward, so a parent is marked when any child is; each
            // update must follow the AddChild it covers.
            node2.SetHasEvents(node2.HasEvents() | node3.HasEvents());
            behaviac.WaitforSignal node5 = new behaviac.WaitforSignal();
            node5.SetClassNameString("WaitforSignal");
            node5.SetId(5);
            node2.AddChild(node5);
            {
                // The local named node4 holds the node with id 6; ids, not local names, identify
                // nodes.
                behaviac.Condition node4 = new Condition_bt_branch_BranchTask_1006_node6();
                node4.SetClassNameString("Condition");
                node4.SetId(6);
                node5.SetCustomCondition(node4);
                node5.SetHasEvents(node5.HasEvents() | node4.HasEvents());
            }

            {
                behaviac.Action node6 = new Action_bt_branch_BranchTask_1006_node4();
                node6.SetClassNameString("Action");
                node6.SetId(4);
                node5.AddChild(node6);
                node5.SetHasEvents(node5.HasEvents() | node6.HasEvents());
            }

            // This comes only after both blocks above, so node5's flag already includes its
            // condition and its action when the Sequence copies it.
            node2.SetHasEvents(node2.HasEvents() | node5.HasEvents());

            bt.SetHasEvents(bt.HasEvents() | node2.HasEvents());

            return true;
        }
    }
}
