/*
 * Four enter-phase preconditions, each performing one action on the BT.Reconnect agent and then
 * reporting BT_SUCCESS. attach73 calls OnLoginSuccess, attach109 clears isLoginSuccess, attach107
 * calls AutoConnect and attach118 calls ClearLocalAccount. None of them reads childStatus or any
 * return value, so they act as entry hooks rather than gates. With IsAnd set to true they combine
 * with their node's other preconditions, but none of them can be the one that fails. Each casts
 * pAgent to BT.Reconnect, so attaching one to another agent type throws InvalidCastException.
 */
namespace behaviac
{
    [behaviac.GeneratedTypeMetaInfoAttribute()]
    internal class Precondition_bt_reconnect_Reconnect_attach73 : Precondition
    {
        public Precondition_bt_reconnect_Reconnect_attach73()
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
                            // OnLoginSuccess is called only for its effect. Precondition attach82
                            // makes the same call.
                            result = EBTStatus.BT_SUCCESS;

                            ((BT.Reconnect)pAgent).OnLoginSuccess();

                        }
                    }
                }
            }


            return result;
        }
    }

    [behaviac.GeneratedTypeMetaInfoAttribute()]
    internal class Precondition_bt_reconnect_Reconnect_attach109 : Precondition
    {
        public Precondition_bt_reconnect_Reconnect_attach109()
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
                                // Setting isLoginSuccess to false makes Transitions attach79,
                                // attach103 and attach114 fail, because each needs the flag to be
                                // true. They keep failing until something sets it back to true.
                                // Without this reset on entry, a true value left from an earlier
                                // pass would let those transitions pass straight away.
                                bool value0 = false;
                                ((BT.Reconnect)pAgent).isLoginSuccess = value0;

                            }
                        }
                    }
                }
            }


            return result;
        }
    }

    [behaviac.GeneratedTypeMetaInfoAttribute()]
    internal class Precondition_bt_reconnect_Reconnect_attach107 : Precondition
    {
        public Precondition_bt_reconnect_Reconnect_attach107()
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
                            // AutoConnect's return, if any, is not used. Whether a connection came
                            // up is seen only through IsConnected in Transitions attach105 and
                            // attach110.
                            result = EBTStatus.BT_SUCCESS;

                            ((BT.Reconnect)pAgent).AutoConnect();

                        }
                    }
                }
            }


            return result;
        }
    }

    [behaviac.GeneratedTypeMetaInfoAttribute()]
    internal class Precondition_bt_reconnect_Reconnect_attach118 : Precondition
    {
        public Precondition_bt_reconnect_Reconnect_attach118()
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
                            // ClearLocalAccount runs on entry with its result ignored, in the same
                            // way as AutoConnect above.
                            result = EBTStatus.BT_SUCCESS;

                            ((BT.Reconnect)pAgent).ClearLocalAccount();

                        }
                    }
                }
            }


            return result;
        }
    }
}
