/*
 * An enter-phase precondition, with IsAnd set to true, that calls ShowPanelNeedNetwork on the
 * BT.Reconnect agent and always reports BT_SUCCESS.
 */
namespace behaviac
{
    [behaviac.GeneratedTypeMetaInfoAttribute()]
    internal class Precondition_bt_reconnect_Reconnect_attach86 : Precondition
    {
        public Precondition_bt_reconnect_Reconnect_attach86()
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
                            // The panel call is made only for its effect. Success is fixed before
                            // it, so the result of showing the panel cannot block entry.
                            result = EBTStatus.BT_SUCCESS;

                            ((BT.Reconnect)pAgent).ShowPanelNeedNetwork();

                        }
                    }
                }
            }


            return result;
        }
    }
}
