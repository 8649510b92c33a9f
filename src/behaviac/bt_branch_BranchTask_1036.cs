/*
 * Defines two behaviac nodes for a FENVEFEN.BranchTask agent. The action calls StartSubTask with
 * 38, storyEnd and the one-item list [1040141] and returns BT_SUCCESS at once. The condition
 * succeeds only when the agent's CheckSubTask returns true. Both cast the agent, so any other
 * agent type throws InvalidCastException.
 */
namespace behaviac
{
    [GeneratedTypeMetaInfoAttribute()]
    internal class Action_bt_branch_BranchTask_1036_node3 : Action
    {
        /// <summary>
        /// These fields are fixed in the constructor, and the same list object is passed on every
        /// update.
        /// </summary>
        private int method_p0;
        private global::FENVEFEN.SubTaskType method_p1;
        private global::System.Collections.Generic.List<int> method_p2;
        public Action_bt_branch_BranchTask_1036_node3() :
                base()
        {
            m_resultOption = EBTStatus.BT_SUCCESS;
            method_p0 = 38;
            method_p1 = global::FENVEFEN.SubTaskType.storyEnd;
            method_p2 = new global::System.Collections.Generic.List<int> ();
            // Capacity equals the single element count, 1, so the list holds exactly 1040141.
            method_p2.Capacity = 1;
            int elem_0 = 1040141;
            method_p2.Add(elem_0);
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            ((global::FENVEFEN.BranchTask)(object)pAgent).StartSubTask(method_p0, method_p1, method_p2);
            return EBTStatus.BT_SUCCESS;
        }
    }

    [GeneratedTypeMetaInfoAttribute()]
    internal class Condition_bt_branch_BranchTask_1036_node6 : Condition
    {
        public Condition_bt_branch_BranchTask_1036_node6() :
                base()
        {
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            bool opl_p0 = (bool)((global::FENVEFEN.BranchTask)(object)pAgent).CheckSubTask();
            bool opr_p0 = (bool)true;

            // BT_SUCCESS only when CheckSubTask returns true, otherwise BT_FAILURE.
            bool result = (opl_p0 == opr_p0);

            return result?EBTStatus.BT_SUCCESS:EBTStatus.BT_FAILURE;
        }
    }
}
