/*
 * A non-end state whose every update returns BT_RUNNING, so it never finishes by itself.
 */
namespace behaviac
{
    [behaviac.GeneratedTypeMetaInfoAttribute()]
    internal class State_bt_reconnect_Reconnect_node51 : State
    {
        public State_bt_reconnect_Reconnect_node51()
        {
            m_bIsEndState = false;
        }
        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {


            return EBTStatus.BT_RUNNING;
        }


    }
}
