/*
 * On entry, stores 0 in the agent's int variable clickBtnId, which Transitions attach64 and
 * attach65 compare against 2 and 1.
 */
namespace behaviac
{
    [behaviac.GeneratedTypeMetaInfoAttribute()]
    internal class Precondition_bt_reconnect_Reconnect_attach62 : Precondition
    {
        public Precondition_bt_reconnect_Reconnect_attach62()
        {
            Phase = Precondition.EPhase.E_ENTER;
            {
                IsAnd = true;
            }
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            EBTStatus result = EBTStatus.BT_SUCCESS;

            int value0 = 0;
            // After this reset both of those transitions fail until something stores 1 or 2 again.
            pAgent.SetVariable<int>("clickBtnId", 3132378822u, value0);

            return result;
        }
    }
}
