/*
 * A non-end state that always returns BT_RUNNING. It is the target, id 106, of Transition
 * attach105 (not connected) and Transition attach111 (timed out).
 */
namespace behaviac
{
    [behaviac.GeneratedTypeMetaInfoAttribute()]
    internal class State_bt_reconnect_Reconnect_node106 : State
    {
        public State_bt_reconnect_Reconnect_node106()
        {
            m_bIsEndState = false;
        }
        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {


            return EBTStatus.BT_RUNNING;
        }


    }
}
