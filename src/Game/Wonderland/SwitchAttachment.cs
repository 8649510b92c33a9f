/*
 * A board switch whose On/Off state feeds circuit leaves through SwitchResult. Its type, trigger
 * type, group and initial state are read from WonderlandSwitchConfig by AttachmentId on every
 * property access. When a traveller stops on it, the switch triggers at once or through an
 * interaction bubble. ExecuteTrigger changes the state according to SwitchType, then NotifyGroup
 * hands off to SwitchGroup, which updates peer switches and re-evaluates the circuits. CountDown
 * switches record a turn deadline when turned On, and OnUpdateCountDown turns them Off once
 * WonderlandManager.TurnCount reaches it.
 */
using Game.Graph;
using Game.PVE;
using Game.Wonderland.Circuit;
using UnityEngine;

namespace Game.Wonderland
{
    public class SwitchAttachment : WonderlandAttachment
    {
        #region Field

        /// <summary>
        /// Turn number at which a CountDown switch turns itself Off. ResetOnCountDown sets it, and
        /// it is reset to 0 whenever such a switch is set to anything but On.
        /// </summary>
        protected int m_on_until_turn_count = 0;

        protected SwitchState m_switch_state = SwitchState.NotDefined;

        #endregion Field

        #region Constructor

        public SwitchAttachment(IGraphManager p_graph_manager, int p_attachment_type) : base(p_graph_manager, p_attachment_type)
        {
            OnStoppedPriority = 8;
        }

        protected override AttachmentView CreateAttachmentView()
        {
            return new SwitchAttachmentView(this);
        }

        /// <summary>
        /// Applies the configured initial state through the SwitchState setter, so a CountDown
        /// switch starting On gets its deadline and the view, if present, is refreshed; the group
        /// is not notified.
        /// </summary>
        public void Init()
        {
            SwitchState = InitState;
        }

        #endregion Constructor

        #region IAttachment

        public override bool WillInterruptOnStopped
        {
            get
            {
                return false;
            }
        }

        #endregion IAttachment

        #region Property

        public int OnUntilTurnCount
        {
            get
            {
                return m_on_until_turn_count;
            }
            set
            {
                m_on_until_turn_count = value;
            }
        }

        public SwitchType SwitchType
        {
            get
            {
                TDStruct.WonderlandSwitchCfg cfg = Singleton<WonderlandSwitchConfig>.instance.GetInstanceCfg(AttachmentId);
                return (SwitchType)cfg.SwitchType;
            }
        }

        public int SwitchTypeParam
        {
            get
            {
                TDStruct.WonderlandSwitchCfg cfg = Singleton<WonderlandSwitchConfig>.instance.GetInstanceCfg(AttachmentId);
                return cfg.SwitchTypeParam;
            }
        }

        public SwitchTriggerType TriggerType
        {
            get
            {
                TDStruct.WonderlandSwitchCfg cfg = Singleton<WonderlandSwitchConfig>.instance.GetInstanceCfg(AttachmentId);
                return (Game.Wonderland.SwitchTriggerType)cfg.TriggerType;
            }
        }

        public int OwnerGroupId
        {
            get
            {
                TDStruct.WonderlandSwitchCfg cfg = Singleton<WonderlandSwitchConfig>.instance.GetInstanceCfg(AttachmentId);
                return cfg.OwnerGroupId;
            }
        }

        public SwitchState InitState
        {
            get
            {
                TDStruct.WonderlandSwitchCfg cfg = Singleton<WonderlandSwitchConfig>.instance.GetInstanceCfg(AttachmentId);
                return (SwitchState)cfg.InitSate;
            }
        }
        public SwitchState SwitchState
        {
            get
            {
                return m_switch_state;
            }
            // Per-type rules run before the assignment. An OnlyOnce switch ignores On to Off, so
            // once On it stays On. A CountDown switch recomputes its deadline when set On and
            // clears it otherwise. The value is stored and the view notified even when it equals
            // the current state.
            set
            {
                switch (SwitchType)
                {
                    case SwitchType.OnlyOnce:
                        if (SwitchState == SwitchState.On && value == SwitchState.Off)
                        {
                            return;
                        }
                        break;
                    case SwitchType.Normal:
                        break;
                    case SwitchType.CountDown:
                        if (value == SwitchState.On)
                        {
                            ResetOnCountDown();
                        }
                        else
                        {
                            OnUntilTurnCount = 0;
                        }
                        break;
                }
                SwitchState cache = m_switch_state;

                m_switch_state = value;

                LogHelper.Log("Switch StateChange: " + cache + " ==> " + value + " at " + GetDescription());

                if (null != AttachmentView)
                {
                    (AttachmentView as SwitchAttachmentView).OnSwichStateChanged(cache, m_switch_state);
                }
            }
        }

        /// <summary>
        /// Only On counts as true; Off and NotDefined both give false.
        /// </summary>
        public bool SwitchResult
        {
            get
            {
                switch (SwitchState)
                {
                    case SwitchState.On:
                        return true;
                    case SwitchState.Off:
                        return false;
                    default:
                        return false;
                }
            }
        }

        #endregion Property

        #region Life Cycle
        /// <summary>
        /// A one-shot switch that is already On does nothing. Otherwise OnInteraction switches wait
        /// for the bubble click, and all others trigger immediately. Returns true in every case.
        /// </summary>
        public override bool OnTravellerStopped(ITraveller p_traveller, INode p_key_dot)
        {
            if (SwitchType == SwitchType.OnlyOnce && SwitchState == SwitchState.On)
            {
                return true;
            }
            if (TriggerType == SwitchTriggerType.OnInteraction)
            {
                ShowInteractionBubble_Callback("s_tb_duihua", BubbleClicked);
            }
            else
            {
                OnSwitchTriggered();
            }

            return true;
        }

        protected void OnSwitchTriggered()
        {
            ExecuteTrigger();
        }

        #endregion Life Cycle

        #region Function

        /// <summary>
        /// Normal toggles. OnlyOnce turns On only from Off, so a switch still NotDefined is left as
        /// is. CountDown is set On again on every trigger, which restarts its deadline, and
        /// notifies the group even if it was already On.
        /// </summary>
        protected void ExecuteTrigger()
        {
            switch (SwitchType)
            {
                case SwitchType.Normal:
                    ReverseSwitchState(true);
                    break;
                case SwitchType.OnlyOnce:
                    if (SwitchState == SwitchState.Off)
                    {
                        ReverseSwitchState(true);
                    }
                    break;
                case SwitchType.CountDown:
                    {
                        SwitchState pre_state = SwitchState;
                        SwitchState = SwitchState.On;
                        NotifyGroup(pre_state, SwitchState);
                    }
                    break;
                default:
                    LogHelper.LogError("SwitchType not defined: " + SwitchType);
                    break;
            }
        }

        protected void NotifyGroup(SwitchState p_pre_state, SwitchState p_new_state)
        {
            SwitchGroup.UpdateGroupLogic(GraphManager, this, p_pre_state, p_new_state);
        }

        #endregion Function

        #region CountDown

        public override void OnUpdateCountDown()
        {
            if (SwitchType != SwitchType.CountDown)
            {
                return;
            }

            LogHelper.Log("UpdateCountDown: " + GetDescription() + "  " + WonderlandManager.TurnCount + " / " + OnUntilTurnCount);

            // The switch stays On while TurnCount is below the deadline; for example, a deadline
            // of 7 keeps it On through turn 6 and turns it Off when this runs at turn 7.
            if (WonderlandManager.TurnCount < OnUntilTurnCount)
            {
                return;
            }

            SwitchState pre_state = SwitchState;
            SwitchState = SwitchState.Off;
            NotifyGroup(pre_state, SwitchState);
        }

        #endregion CountDown

        #region Event

        /// <summary>
        /// One-shot interaction switches hide their bubble before triggering; other switches keep
        /// it for later clicks.
        /// </summary>
        public void BubbleClicked()
        {
            if (TriggerType == SwitchTriggerType.OnInteraction
                && SwitchType == SwitchType.OnlyOnce)
            {
                HideInteractionBubble();
            }

            OnSwitchTriggered();
        }

        #endregion Event

        #region Group

        /// <summary>
        /// Off and NotDefined both become On. SwitchGroup passes false when flipping synced peers,
        /// so those flips do not start another group update.
        /// </summary>
        public void ReverseSwitchState(bool p_notify_group)
        {
            SwitchState pre_state = SwitchState;

            if (SwitchState == SwitchState.On)
            {
                SwitchState = SwitchState.Off;
            }
            else
            {
                SwitchState = SwitchState.On;
            }

            if (p_notify_group)
            {
                NotifyGroup(pre_state, SwitchState);
            }
        }

        #endregion Group

        #region Count Down

        /// <summary>
        /// Deadline = TurnCount + SwitchTypeParam, plus one more turn unless the current turn state
        /// is TravellerMoveCommand; a parameter of 0 or less is forced to 1. Example: TurnCount 4
        /// with parameter 2 gives 6 during TravellerMoveCommand and 7 otherwise.
        /// </summary>
        public void ResetOnCountDown()
        {
            LogHelper.Log("ResetOnCountDown ==> " + GetDescription());

            if (SwitchType != SwitchType.CountDown)
            {
                LogHelper.LogError("Invoke type error: " + SwitchType);
                return;
            }

            int countdown_turn_count = SwitchTypeParam;

            if (countdown_turn_count <= 0)
            {
                LogHelper.LogError("Config count.down error: " + countdown_turn_count);
                countdown_turn_count = 1;
                LogHelper.LogError("Force count.down to : " + countdown_turn_count);
            }

            TurnState traveller_turn_state = WonderlandManager.TurnState;

            switch (traveller_turn_state)
            {
                case TurnState.TravellerMoveCommand:
                    OnUntilTurnCount = WonderlandManager.TurnCount + countdown_turn_count;
                    break;
                default:
                    OnUntilTurnCount = WonderlandManager.TurnCount + countdown_turn_count + 1;
                    break;
            }

            LogHelper.Log("Dot visible until: " + OnUntilTurnCount + " => " + GetDescription());
        }

        #endregion Count Down

        #region Implement_IWonderlandAttachment

        public override string GetDescription()
        {
            return "SwitchAttachment ==> " + base.GetDescription();
        }

        #endregion Implement_IWonderlandAttachment
    }
}
