/*
 * Defines the three node classes used by branch/BranchTask_1015. The first is an action that calls
 * StartSubTask(15, SubTaskType.storyEnd, a one-element list holding 1040021). The second is a
 * condition that succeeds only when CheckSubTask returns true, and the third is an action that
 * calls Finish. Each class casts its agent to FENVEFEN.BranchTask and returns either a fixed
 * status or the one that call decides.
 */
namespace behaviac
{
    [behaviac.GeneratedTypeMetaInfo()]
    internal class Action_bt_branch_BranchTask_1015_node3 : behaviac.Action
    {
        public Action_bt_branch_BranchTask_1015_node3()
        {
            this.m_resultOption = EBTStatus.BT_SUCCESS;
            method_p0 = 15;
            method_p1 = FENVEFEN.SubTaskType.storyEnd;
            method_p2 = new System.Collections.Generic.List<int>();
            // The list ends up with exactly one element from the single Add below; Capacity only
            // presizes storage.
            method_p2.Capacity = 1;
            int item0 = 1040021;
            method_p2.Add(item0);
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            ((FENVEFEN.BranchTask)pAgent).StartSubTask(this.method_p0, this.method_p1, this.method_p2);
            // Success is returned whatever StartSubTask did, unless it throws.
            return EBTStatus.BT_SUCCESS;
        }
        private int method_p0;
        private FENVEFEN.SubTaskType method_p1;
        private System.Collections.Generic.List<int> method_p2;
    }

    [behaviac.GeneratedTypeMetaInfo()]
    internal class Condition_bt_branch_BranchTask_1015_node6 : behaviac.Condition
    {
        public Condition_bt_branch_BranchTask_1015_node6()
        {
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            bool result = ((FENVEFEN.BranchTask)pAgent).CheckSubTask();
            bool opr2 = (bool)(true);
            bool opl = result == opr2;
            // Comparing with true leaves the result unchanged: success for true, failure for
            // false.
            return opl  ? EBTStatus.BT_SUCCESS : EBTStatus.BT_FAILURE;;
        }
    }

    [behaviac.GeneratedTypeMetaInfo()]
    internal class Action_bt_branch_BranchTask_1015_node4 : behaviac.Action
    {
        public Action_bt_branch_BranchTask_1015_node4()
        {
            this.m_resultOption = EBTStatus.BT_SUCCESS;
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            ((FENVEFEN.BranchTask)pAgent).Finish();
            // Always success once Finish returns.
            return EBTStatus.BT_SUCCESS;
        }
    }
}
