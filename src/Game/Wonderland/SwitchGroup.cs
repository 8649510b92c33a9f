/*
 * After a switch changes state, updates the other switches that share its OwnerGroupId according
 * to the group's configured AutoType, then re-evaluates the circuits through SwitchMainControl.
 * Peers are updated first so the circuits read their new states.
 */
using Game.Graph;
using System.Collections.Generic;

namespace Game.Wonderland
{
    public class SwitchGroup
    {
        /// <summary>
        /// OwnerGroupId value meaning the switch has no group, in which case only the circuit
        /// update runs.
        /// </summary>
        protected const int GROUP_DEFAULT_NONE = -1;

        public SwitchGroup()
        {
        }

        public static void UpdateGroupLogic(IGraphManager p_graph_manager, SwitchAttachment p_switch_attachment, SwitchState p_pre_state, SwitchState p_new_state)
        {
            int owner_group_id = p_switch_attachment.OwnerGroupId;

            UpdateOtherSwitch(p_graph_manager, p_switch_attachment, p_pre_state, p_new_state);
            SwitchMainControl.UpdateControlLogic(p_graph_manager, p_switch_attachment);
        }

        protected static void UpdateOtherSwitch(IGraphManager p_graph_manager, SwitchAttachment p_switch_attachment, SwitchState p_pre_state, SwitchState p_new_state)
        {
            int t_group_id = p_switch_attachment.OwnerGroupId;

            if (t_group_id == GROUP_DEFAULT_NONE)
            {
                return;
            }

            TDStruct.WonderlandSwitchGroupCfg group_cfg = GetWonderlandSwitchGroupConfig(t_group_id);

            SwitchAutoType t_auto_type = (SwitchAutoType)group_cfg.AutoType;

            SwitchState t_src_switch_state = p_switch_attachment.SwitchState;

            // Every Wonderland_Switch attachment other than the source that has the same group is
            // converted with "as SwitchAttachment" and then used directly, so such attachments are
            // expected to be of that class.
            List<IAttachment> attachment_list = p_graph_manager.DefaultSectionManager.AttachmentManager.AttachmentList;

            attachment_list.ForEach(t_attachment =>
            {
                if (t_attachment.AttachmentType != Game.PVE.AttachmentType.Wonderland_Switch)
                {
                    return;
                }
                if (t_attachment == p_switch_attachment)
                {
                    return;
                }
                SwitchAttachment t_switch_attachment = t_attachment as SwitchAttachment;
                if (t_switch_attachment.OwnerGroupId != t_group_id)
                {
                    return;
                }
                switch (t_auto_type)
                {
                    // Sync flips each peer without notifying when the state really changed; a
                    // change from NotDefined is ignored.
                    case SwitchAutoType.Sync:
                        if (p_pre_state == SwitchState.NotDefined) { break; }
                        if (p_pre_state != p_new_state)
                        {
                            t_switch_attachment.ReverseSwitchState(false);
                        }
                        break;
                    // MutualExclusion turns peers Off only when the source is now On. It goes
                    // through the setter, so an OnlyOnce peer that is already On stays On. A
                    // source turning Off leaves peers untouched.
                    case SwitchAutoType.MutualExclusion:
                        if (t_src_switch_state == SwitchState.On)
                        {
                            t_switch_attachment.SwitchState = SwitchState.Off;
                            break;
                        }
                        if (t_src_switch_state == SwitchState.Off)
                        {
                            break;
                        }
                        break;
                    default:
                        break;
                }
            });
        }

        public static TDStruct.WonderlandSwitchGroupCfg GetWonderlandSwitchGroupConfig(int p_group_id)
        {
            TDStruct.WonderlandSwitchGroupCfg cfg = Singleton<WonderlandSwitchGroupConfig>.instance.GetInstanceCfg(p_group_id);
            return cfg;
        }
    }
}
