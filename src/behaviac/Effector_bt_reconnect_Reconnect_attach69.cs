/*
 * Three effectors, all set to the E_SUCCESS phase, each calling one method on the agent cast to
 * BT.Reconnect. attach69 and attach72 call GameStart, and attach94 calls ShowLoseConnectTip. Each
 * update_impl ignores childStatus and returns BT_SUCCESS whatever the called method does, so these
 * effectors add a side effect without changing a node's outcome. If pAgent is not a BT.Reconnect,
 * the cast throws InvalidCastException.
 */
namespace behaviac
{
    [behaviac.GeneratedTypeMetaInfoAttribute()]
    internal class Effector_bt_reconnect_Reconnect_attach69 : Effector
    {
        public Effector_bt_reconnect_Reconnect_attach69()
        {
            Phase = Effector.EPhase.E_SUCCESS;
        }
        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            EBTStatus result = EBTStatus.BT_SUCCESS;

            {
                // method of node
                {
                    {
                        {
                            // The result is fixed before the call and GameStart's outcome is never
                            // read. An exception from it would propagate out of update_impl rather
                            // than become BT_FAILURE.
                            result = EBTStatus.BT_SUCCESS;

                            ((BT.Reconnect)pAgent).GameStart();

                        }
                    }
                }
            }

            return result;
        }
    }

    [behaviac.GeneratedTypeMetaInfoAttribute()]
    internal class Effector_bt_reconnect_Reconnect_attach94 : Effector
    {
        public Effector_bt_reconnect_Reconnect_attach94()
        {
            Phase = Effector.EPhase.E_SUCCESS;
        }
        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            EBTStatus result = EBTStatus.BT_SUCCESS;

            {
                // method of node
                {
                    {
                        {
                            // ShowLoseConnectTip runs the same way: it is called only for its
                            // effect, and success is reported in every case.
                            result = EBTStatus.BT_SUCCESS;

                            ((BT.Reconnect)pAgent).ShowLoseConnectTip();

                        }
                    }
                }
            }

            return result;
        }
    }

    [behaviac.GeneratedTypeMetaInfoAttribute()]
    internal class Effector_bt_reconnect_Reconnect_attach72 : Effector
    {
        public Effector_bt_reconnect_Reconnect_attach72()
        {
            Phase = Effector.EPhase.E_SUCCESS;
        }
        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            EBTStatus result = EBTStatus.BT_SUCCESS;

            {
                // method of node
                {
                    {
                        {
                            result = EBTStatus.BT_SUCCESS;

                            ((BT.Reconnect)pAgent).GameStart();

                        }
                    }
                }
            }

            return result;
        }
    }
}
