/*
 * An enter-phase precondition, with IsAnd set to true, that calls LoadSyncDB on the BT.Reconnect
 * agent and always answers BT_SUCCESS.
 */
namespace behaviac
{
    [behaviac.GeneratedTypeMetaInfoAttribute()]
    internal class Precondition_bt_reconnect_Reconnect_attach35 : Precondition
    {
        public Precondition_bt_reconnect_Reconnect_attach35()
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
                            // LoadSyncDB's outcome is not read, so a failed load cannot make this
                            // check fail. An exception would still propagate.
                            result = EBTStatus.BT_SUCCESS;

                            ((BT.Reconnect)pAgent).LoadSyncDB();

                        }
                    }
                }
            }


            return result;
        }
    }
}
