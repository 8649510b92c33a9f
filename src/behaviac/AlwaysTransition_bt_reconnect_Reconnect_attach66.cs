/*
 * Five unconditional transitions that differ only in the state id they point to: attach66 and
 * attach87 lead to 34, and attach68, attach97 and attach119 lead to 39, 53 and 104. None of them
 * overrides update_impl. When they fire therefore comes from the AlwaysTransition base and its
 * ETP_Always phase, not from any condition in this file.
 */
namespace behaviac
{
    [behaviac.GeneratedTypeMetaInfoAttribute()]
    internal class AlwaysTransition_bt_reconnect_Reconnect_attach66 : AlwaysTransition
    {
        public AlwaysTransition_bt_reconnect_Reconnect_attach66()
        {
            TargetStateId = 34;
            TransitionPhase = AlwaysTransition.ETransitionPhase.ETP_Always;
        }
    }

    [behaviac.GeneratedTypeMetaInfoAttribute()]
    internal class AlwaysTransition_bt_reconnect_Reconnect_attach68 : AlwaysTransition
    {
        public AlwaysTransition_bt_reconnect_Reconnect_attach68()
        {
            TargetStateId = 39;
            TransitionPhase = AlwaysTransition.ETransitionPhase.ETP_Always;
        }
    }

    [behaviac.GeneratedTypeMetaInfoAttribute()]
    internal class AlwaysTransition_bt_reconnect_Reconnect_attach87 : AlwaysTransition
    {
        public AlwaysTransition_bt_reconnect_Reconnect_attach87()
        {
            TargetStateId = 34;
            TransitionPhase = AlwaysTransition.ETransitionPhase.ETP_Always;
        }
    }

    [behaviac.GeneratedTypeMetaInfoAttribute()]
    internal class AlwaysTransition_bt_reconnect_Reconnect_attach97 : AlwaysTransition
    {
        public AlwaysTransition_bt_reconnect_Reconnect_attach97()
        {
            TargetStateId = 53;
            TransitionPhase = AlwaysTransition.ETransitionPhase.ETP_Always;
        }
    }

    [behaviac.GeneratedTypeMetaInfoAttribute()]
    internal class AlwaysTransition_bt_reconnect_Reconnect_attach119 : AlwaysTransition
    {
        public AlwaysTransition_bt_reconnect_Reconnect_attach119()
        {
            // Id 104 is the id of the State_bt_reconnect_Reconnect_node104 class, which returns
            // BT_RUNNING on every update. Transition attach110 also points to that id.
            TargetStateId = 104;
            TransitionPhase = AlwaysTransition.ETransitionPhase.ETP_Always;
        }
    }
}
