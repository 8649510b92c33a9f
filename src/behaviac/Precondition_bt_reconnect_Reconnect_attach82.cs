/*
 * An enter-phase precondition, with IsAnd set to true, that calls OnLoginSuccess on the
 * BT.Reconnect agent and reports BT_SUCCESS on every run.
 */
namespace behaviac
{
    [behaviac.GeneratedTypeMetaInfoAttribute()]
    internal class Precondition_bt_reconnect_Reconnect_attach82 : Precondition
    {
        public Precondition_bt_reconnect_Reconnect_attach82()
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
                            // This is the same call that Precondition attach73 makes. Its outcome
                            // is not read, so this precondition never fails its node.
                            result = EBTStatus.BT_SUCCESS;

                            ((BT.Reconnect)pAgent).OnLoginSuccess();

                        }
                    }
                }
            }


            return result;
        }
    }
}
