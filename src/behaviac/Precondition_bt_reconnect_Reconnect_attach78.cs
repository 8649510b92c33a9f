/*
 * Two enter-phase preconditions for the BT.Reconnect agent: attach78 calls LoginToServer, and
 * attach99 sets needNetwork to false. Both return BT_SUCCESS unconditionally and ignore
 * childStatus, so they work as entry actions, not as tests.
 */
namespace behaviac
{
    [behaviac.GeneratedTypeMetaInfoAttribute()]
    internal class Precondition_bt_reconnect_Reconnect_attach78 : Precondition
    {
        public Precondition_bt_reconnect_Reconnect_attach78()
        {
            Phase = Precondition.EPhase.E_ENTER;
            {
                IsAnd = true;
            }
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            EBTStatus result = EBTStatus.BT_SUCCESS;

            {
                // method of node
                {
                    {
                        {
                            // Nothing here checks whether the login worked. That is only visible
                            // through isLoginSuccess and isLoginTimeout, which the transitions
                            // compare against true.
                            result = EBTStatus.BT_SUCCESS;

                            ((BT.Reconnect)pAgent).LoginToServer();

                        }
                    }
                }
            }


            return result;
        }
    }

    [behaviac.GeneratedTypeMetaInfoAttribute()]
    internal class Precondition_bt_reconnect_Reconnect_attach99 : Precondition
    {
        public Precondition_bt_reconnect_Reconnect_attach99()
        {
            Phase = Precondition.EPhase.E_ENTER;
            {
                IsAnd = true;
            }
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            EBTStatus result = EBTStatus.BT_SUCCESS;

            {
                {
                    // method of node
                    {
                        {
                            {
                                result = EBTStatus.BT_SUCCESS;
                                // needNetwork is cleared on each entry, and no code in this file
                                // reads it back.
                                bool value0 = false;
                                ((BT.Reconnect)pAgent).needNetwork = value0;

                            }
                        }
                    }
                }
            }


            return result;
        }
    }
}
