/*
 * An enter-phase precondition, with IsAnd set to true, that calls ShowNeedLogin on the
 * BT.Reconnect agent and reports BT_SUCCESS on every run.
 */
namespace behaviac
{
    [behaviac.GeneratedTypeMetaInfoAttribute()]
    internal class Precondition_bt_reconnect_Reconnect_attach63 : Precondition
    {
        public Precondition_bt_reconnect_Reconnect_attach63()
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
                            // The status is fixed before the call and ShowNeedLogin's result is
                            // ignored, so the node is never held back by this check.
                            result = EBTStatus.BT_SUCCESS;

                            ((BT.Reconnect)pAgent).ShowNeedLogin();

                        }
                    }
                }
            }


            return result;
        }
    }
}
