/*
 * Conditional transitions, each holding a target state id and an update_impl that makes one
 * comparison on the agent. It returns BT_SUCCESS when the comparison holds and BT_FAILURE
 * otherwise. The values tested are clickBtnId, isLoginTimeout, isLoginSuccess, netWorkState,
 * gameStartState, and the results of IsConnected and IsTimeout. clickBtnId and isLoginTimeout are
 * fetched by name through AgentMetaVisitor.GetProperty, so the compiler will not catch a rename of
 * those members; the other values are read from BT.Reconnect directly. Several transitions share a
 * target. For example, attach84 and attach102 both lead to 77, one on a good network and one on a
 * login timeout.
 */
namespace behaviac
{
    [behaviac.GeneratedTypeMetaInfoAttribute()]
    internal class Transition_bt_reconnect_Reconnect_attach64 : Transition
    {
        public Transition_bt_reconnect_Reconnect_attach64()
        {
            TargetStateId = 22;
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            EBTStatus result = EBTStatus.BT_SUCCESS;

            // The (int) unboxing needs the stored value to be a boxed int. A null or any other
            // type throws instead of producing BT_FAILURE.
            int __value0 = (int)behaviac.AgentMetaVisitor.GetProperty(pAgent, "clickBtnId");
            int value0 = 2;
            // With clickBtnId equal to 2 this passes. With 1, or with the 0 written by
            // Precondition attach62, it fails.
            if (!(__value0 == value0))
            {
                result = EBTStatus.BT_FAILURE;
            }

            return result;
        }
    }

    [behaviac.GeneratedTypeMetaInfoAttribute()]
    internal class Transition_bt_reconnect_Reconnect_attach65 : Transition
    {
        public Transition_bt_reconnect_Reconnect_attach65()
        {
            TargetStateId = 1;
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            EBTStatus result = EBTStatus.BT_SUCCESS;

            int __value0 = (int)behaviac.AgentMetaVisitor.GetProperty(pAgent, "clickBtnId");
            int value0 = 1;
            // This is the same test as attach64 but against 1. A value of 1 leads to state id 1, a
            // value of 2 passes attach64 instead, and 0 passes neither.
            if (!(__value0 == value0))
            {
                result = EBTStatus.BT_FAILURE;
            }

            return result;
        }
    }

    [behaviac.GeneratedTypeMetaInfoAttribute()]
    internal class Transition_bt_reconnect_Reconnect_attach79 : Transition
    {
        public Transition_bt_reconnect_Reconnect_attach79()
        {
            TargetStateId = 92;
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            EBTStatus result = EBTStatus.BT_SUCCESS;

            // isLoginSuccess is read straight from the agent field. Precondition attach109 clears
            // it to false, so this fails until the flag becomes true again.
            bool __value0 = ((BT.Reconnect)pAgent).isLoginSuccess;
            bool value0 = true;
            if (!(__value0 == value0))
            {
                result = EBTStatus.BT_FAILURE;
            }

            return result;
        }
    }
    [behaviac.GeneratedTypeMetaInfoAttribute()]
    internal class Transition_bt_reconnect_Reconnect_attach115 : Transition
    {
        public Transition_bt_reconnect_Reconnect_attach115()
        {
            TargetStateId = 85;
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            EBTStatus result = EBTStatus.BT_SUCCESS;

            // The (bool) cast throws if the named property is absent or not a bool; it does not
            // yield BT_FAILURE in that case.
            bool __value0 = (bool)behaviac.AgentMetaVisitor.GetProperty(pAgent, "isLoginTimeout");
            bool value0 = true;
            if (!(__value0 == value0))
            {
                result = EBTStatus.BT_FAILURE;
            }

            return result;
        }
    }

    [behaviac.GeneratedTypeMetaInfoAttribute()]
    internal class Transition_bt_reconnect_Reconnect_attach83 : Transition
    {
        public Transition_bt_reconnect_Reconnect_attach83()
        {
            TargetStateId = 85;
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            EBTStatus result = EBTStatus.BT_SUCCESS;

            eNetWorkState __valueStr0 = ((BT.Reconnect)pAgent).netWorkState;
            eNetWorkState valueStr0 = eNetWorkState.eFail;
            // Only eFail passes here. It leads to 85, the same target as the timeout check in
            // attach115, so a failed network and a login timeout end in the same state.
            if (!(__valueStr0 == valueStr0))
            {
                result = EBTStatus.BT_FAILURE;
            }

            return result;
        }
    }

    [behaviac.GeneratedTypeMetaInfoAttribute()]
    internal class Transition_bt_reconnect_Reconnect_attach84 : Transition
    {
        public Transition_bt_reconnect_Reconnect_attach84()
        {
            TargetStateId = 77;
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            EBTStatus result = EBTStatus.BT_SUCCESS;

            eNetWorkState __valueStr0 = ((BT.Reconnect)pAgent).netWorkState;
            eNetWorkState valueStr0 = eNetWorkState.eOk;
            // Only eOk passes. Any other netWorkState value, eFail included, gives BT_FAILURE.
            if (!(__valueStr0 == valueStr0))
            {
                result = EBTStatus.BT_FAILURE;
            }

            return result;
        }
    }

    [behaviac.GeneratedTypeMetaInfoAttribute()]
    internal class Transition_bt_reconnect_Reconnect_attach100 : Transition
    {
        public Transition_bt_reconnect_Reconnect_attach100()
        {
            TargetStateId = 39;
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            EBTStatus result = EBTStatus.BT_SUCCESS;

            // This is the same timeout test as attach115 and attach102, but it leads to id 39.
            bool __value0 = (bool)behaviac.AgentMetaVisitor.GetProperty(pAgent, "isLoginTimeout");
            bool value0 = true;
            if (!(__value0 == value0))
            {
                result = EBTStatus.BT_FAILURE;
            }

            return result;
        }
    }
    [behaviac.GeneratedTypeMetaInfoAttribute()]
    internal class Transition_bt_reconnect_Reconnect_attach55 : Transition
    {
        public Transition_bt_reconnect_Reconnect_attach55()
        {
            TargetStateId = 53;
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            EBTStatus result = EBTStatus.BT_SUCCESS;

            int __value0 = ((BT.Reconnect)pAgent).gameStartState;
            int value0 = 1;
            // A gameStartState of 1 leads to id 53. attach108 below also reaches 53, for any value
            // other than -1.
            if (!(__value0 == value0))
            {
                result = EBTStatus.BT_FAILURE;
            }

            return result;
        }
    }

    [behaviac.GeneratedTypeMetaInfoAttribute()]
    internal class Transition_bt_reconnect_Reconnect_attach101 : Transition
    {
        public Transition_bt_reconnect_Reconnect_attach101()
        {
            TargetStateId = 95;
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            EBTStatus result = EBTStatus.BT_SUCCESS;

            int __value0 = ((BT.Reconnect)pAgent).gameStartState;
            int value0 = 0;
            // A gameStartState of 0 passes here, leading to 95. The same value also passes
            // attach108's not-equal-to-minus-one test.
            if (!(__value0 == value0))
            {
                result = EBTStatus.BT_FAILURE;
            }

            return result;
        }
    }

    [behaviac.GeneratedTypeMetaInfoAttribute()]
    internal class Transition_bt_reconnect_Reconnect_attach102 : Transition
    {
        public Transition_bt_reconnect_Reconnect_attach102()
        {
            TargetStateId = 77;
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            EBTStatus result = EBTStatus.BT_SUCCESS;

            // This is the timeout check again, here sending control to 77, the same target as the
            // eOk check in attach84.
            bool __value0 = (bool)behaviac.AgentMetaVisitor.GetProperty(pAgent, "isLoginTimeout");
            bool value0 = true;
            if (!(__value0 == value0))
            {
                result = EBTStatus.BT_FAILURE;
            }

            return result;
        }
    }

    [behaviac.GeneratedTypeMetaInfoAttribute()]
    internal class Transition_bt_reconnect_Reconnect_attach103 : Transition
    {
        public Transition_bt_reconnect_Reconnect_attach103()
        {
            TargetStateId = 74;
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            EBTStatus result = EBTStatus.BT_SUCCESS;

            bool __value0 = ((BT.Reconnect)pAgent).isLoginSuccess;
            bool value0 = true;
            // Needs isLoginSuccess to be true, the same test as attach79 and attach114, but this
            // one leads to id 74.
            if (!(__value0 == value0))
            {
                result = EBTStatus.BT_FAILURE;
            }

            return result;
        }
    }

    [behaviac.GeneratedTypeMetaInfoAttribute()]
    internal class Transition_bt_reconnect_Reconnect_attach108 : Transition
    {
        public Transition_bt_reconnect_Reconnect_attach108()
        {
            TargetStateId = 53;
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            EBTStatus result = EBTStatus.BT_SUCCESS;

            int __value0 = ((BT.Reconnect)pAgent).gameStartState;
            int value0 = -1;
            // The comparison is inverted: success means gameStartState differs from -1. So -1
            // gives BT_FAILURE, while 0, 1 or any other value gives BT_SUCCESS.
            if (!(__value0 != value0))
            {
                result = EBTStatus.BT_FAILURE;
            }

            return result;
        }
    }

    [behaviac.GeneratedTypeMetaInfoAttribute()]
    internal class Transition_bt_reconnect_Reconnect_attach114 : Transition
    {
        public Transition_bt_reconnect_Reconnect_attach114()
        {
            TargetStateId = 90;
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            EBTStatus result = EBTStatus.BT_SUCCESS;

            bool __value0 = ((BT.Reconnect)pAgent).isLoginSuccess;
            bool value0 = true;
            // The same isLoginSuccess check as attach79 and attach103, with id 90 as the target.
            if (!(__value0 == value0))
            {
                result = EBTStatus.BT_FAILURE;
            }

            return result;
        }
    }

    [behaviac.GeneratedTypeMetaInfoAttribute()]
    internal class Transition_bt_reconnect_Reconnect_attach105 : Transition
    {
        public Transition_bt_reconnect_Reconnect_attach105()
        {
            TargetStateId = 106;
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            EBTStatus result = EBTStatus.BT_SUCCESS;

            // IsConnected() is called afresh on each evaluation, and a false return leads to id
            // 106.
            bool __value0 = ((BT.Reconnect)pAgent).IsConnected();
            bool value0 = false;
            if (!(__value0 == value0))
            {
                result = EBTStatus.BT_FAILURE;
            }

            return result;
        }
    }

    [behaviac.GeneratedTypeMetaInfoAttribute()]
    internal class Transition_bt_reconnect_Reconnect_attach110 : Transition
    {
        public Transition_bt_reconnect_Reconnect_attach110()
        {
            TargetStateId = 104;
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            EBTStatus result = EBTStatus.BT_SUCCESS;

            bool __value0 = ((BT.Reconnect)pAgent).IsConnected();
            bool value0 = true;
            // This is the opposite test to attach105: IsConnected() returning true leads to 104.
            // For the same connection result exactly one of the two passes, though each makes its
            // own call.
            if (!(__value0 == value0))
            {
                result = EBTStatus.BT_FAILURE;
            }

            return result;
        }
    }

    [behaviac.GeneratedTypeMetaInfoAttribute()]
    internal class Transition_bt_reconnect_Reconnect_attach111 : Transition
    {
        public Transition_bt_reconnect_Reconnect_attach111()
        {
            TargetStateId = 106;
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            EBTStatus result = EBTStatus.BT_SUCCESS;

            bool __value0 = ((BT.Reconnect)pAgent).IsTimeout();
            bool value0 = true;
            // IsTimeout() returning true also leads to 106, so state 106 is reached either when
            // the agent is disconnected or when IsTimeout() reports true.
            if (!(__value0 == value0))
            {
                result = EBTStatus.BT_FAILURE;
            }

            return result;
        }
    }
}
