/*
 * Holds one system's unlock state and decides when it may unlock. Enable and
 * Is_next_show_play_effect raise _version on every set; the proxy uses that counter to choose
 * items for server sync and resets it after the server confirms. CheckActive tests up to three
 * configured conditions, all of which must pass unless the GM switch is on. On unlock it saves the
 * item, then refreshes the main menu or unlocks the matching partner.
 */
using System;
using System.Text;
using NetProtocal;
using UnityEngine;

namespace SystemActiveStruct
{
    public class SystemActiveItem
    {
        public SystemType _type;
        private bool _enable;
        public int _version;//记录改变 用于存储，以及改变显示
        public TDStruct.SystemActive _cfg;

        /// <summary>
        /// 是否下次显示播放特效，默认false
        /// </summary>
        private bool is_next_show_play_effect;

        /// <summary>
        /// 
        ///  key type 
        /// </summary>
        public SystemActiveItem(int p_type, bool p_enable,bool p_effect)
        {
            // Also loads the config row for the type; _version starts at zero so a new item is not
            // treated as changed.
            _type = (SystemType)p_type;
            _enable = p_enable;
            _version = 0;
            is_next_show_play_effect = p_effect;
            _cfg = Singleton<SystemActiveConfig>.instance.GetSystemActiveCfg(_type);
        }

        /// <summary>
        /// 是否开启
        /// </summary>
        public bool Enable { get { return _enable; }
            set {
                // Every set counts as a change, even when the value is the same.
                _version++;
                _enable = value;
            }
        }

        public bool Is_next_show_play_effect { get { return is_next_show_play_effect; }
            set
            {
                _version++;
                is_next_show_play_effect = value;
            }
        }

        //满足条件 或 GM打开 或 缓存中有记录开启
        public void CheckActive()
        {
            //已经开启则不检查
            if (_enable)
            {
                return;
            }
            // Only a disabled item is tested, so this method never turns an enabled item off.
            bool r = IsCanEnable();
            if (r)
            {
                //可开启了。缓存
                Enable = true;
                // After both setters have run, _version is at least 1 and the pending effect lets
                // TryAddAnimaCom add the unlock animation on the next display.
                if (!Is_next_show_play_effect)
                {
                    Is_next_show_play_effect = true;
                }
                // Saved to SQLite at once; the server is told after the proxy's check loop, in
                // CheckAllSaveToServer.
                Proxy<SystemActiveProxy>.Instance.DoSave(this);
                DoRefresh(_type);
            }
        }

        private bool IsCanEnable()
        {
            // The GM switch bypasses every condition.
            if (Proxy<SystemActiveProxy>.Instance.m_gm_system_active)
            {
                //GM开关是否打开
                return true;
            }
            else
            {
                // All three slots must pass, tested left to right with short-circuit; a slot set
                // to e_none passes.
                bool t = CheckCondition(_cfg.Condition1, _cfg.Para1)
                    && CheckCondition(_cfg.Condition2, _cfg.Para2)
                    && CheckCondition(_cfg.Condition3, _cfg.Para3);
                return t;
            }
        }

        private bool CheckCondition(int p_condition, string para)
        {
            if (p_condition == (int)SystemAvticveCondition.e_none)
            {
                return true;
            }
            switch ((SystemAvticveCondition)p_condition)
            {
                case SystemAvticveCondition.e_task:
                    //任务id 任务状态
                    string[] t_task_para = para.Split(',');
                    if (t_task_para.Length == 2)
                    {
                        int t_task_id = 0;
                        int.TryParse(t_task_para[0], out t_task_id);
                        int t_task_state = 0;
                        int.TryParse(t_task_para[1], out t_task_state);
                        p_task t_task_info = Proxy<TaskProxy>.Instance.GetTaskInfo(t_task_id);
                        if (t_task_state == 1)
                        {
                            return t_task_info.task_state == e_task_state.not_accepted;
                        }
                        else if (t_task_state == 2)
                        {
                            return t_task_info.task_state == e_task_state.not_completed;
                        }
                        else if (t_task_state == 3)
                        {
                            return t_task_info.task_state == e_task_state.completed;
                        }
                    }
                    break;
                case SystemAvticveCondition.e_trigger:
                    // Para is "trigger id,tag": tag 1 requires the trigger not yet fired, any
                    // other nonzero tag requires it fired; a zero or unparsable id or tag fails.
                    string[] t_trigger_para = para.Split(',');
                    if (t_trigger_para.Length == 2)
                    {
                        int trigger_id = 0;
                        int.TryParse(t_trigger_para[0], out trigger_id);
                        int tag = 0;
                        int.TryParse(t_trigger_para[1], out tag);
                        if (trigger_id != 0 && tag != 0)
                        {
                            if (tag == 1)
                            {
                                return !Proxy<TriggerProxy>.Instance.IsTriggered(trigger_id);
                            }
                            else
                            {
                                return Proxy<TriggerProxy>.Instance.IsTriggered(trigger_id);
                            }
                        }
                    }
                    break;
                case SystemAvticveCondition.e_player_lv:
                    int t = 0;
                    // Para is a minimum level, e.g. "10" passes at level 10 or above; 0 or text
                    // that does not parse fails.
                    int.TryParse(para, out t);
                    if (t != 0)
                    {
                        return Proxy<PlayerProxy>.Instance.PlayerInfo.Level >= t;
                    }
                    break;
                case SystemAvticveCondition.e_guide:
                    int guide_id = 0;
                    // Para is a guide group id that must be finished; 0 or unparsable text fails.
                    int.TryParse(para, out guide_id);
                    if (guide_id != 0)
                    {
                        return Proxy<GuideProxy>.Instance.IsGuideGroupFinish(guide_id, 0);
                    }
                    break;
                default:
                    break;
            }

            // Unknown condition types and malformed parameters end here and block the unlock.
            return false;

        }

        private void DoRefresh(SystemType p_type)
        {
            // These types have main menu entries, so the menu list is refreshed.
            switch (p_type)
            {
                case SystemType.e_package:
                case SystemType.e_daily:
                case SystemType.e_achievement:
                case SystemType.e_shop:
                case SystemType.e_take_card:
                case SystemType.e_friends:
                case SystemType.e_exp_room:
                case SystemType.e_dungeon:
                case SystemType.e_wjzm:
                case SystemType.e_world_map:
                case SystemType.e_main_scene:
                case SystemType.e_major:
                case SystemType.e_partner:
                    GlobalFunction.SendNotification(ENotificationIDs.ui_main_menu_update_menu_list, null);
                    break;
                default:
                    //魂将上阵
                    int part_id = (int)p_type;
                    // Partner types add a red point while the partner is still locked, then unlock
                    // partner id type minus 10000.
                    if (part_id > 9999 && part_id < 20000)
                    {
                        int p_parter_id = part_id - 10000;
                        p_partner part = Proxy<PlayerProxy>.Instance.GetLockedPartner(p_parter_id);
                        if (part != null)
                        {
                            Proxy<RedPointProxy>.Instance.AddRedPoint(RedPointEnum.e_partner, part.id);
                        }
                        Proxy<PlayerProxy>.Instance.UnlockNewPartner(p_parter_id);
                    }
                    else
                    {
                        // Any other type only writes a debug log line.
                        Debug.Log(Singleton<CommonMsgConfig>.instance.GetString(1103) + p_type.ToString());
                    }
                    break;
            }
        }

        /// <summary>
        /// 设置打开相关 用于绑定
        /// </summary>
        public void SetEnable()
        {
            // Writes the fields directly, so _version stays unchanged and nothing is saved or
            // sent.
            _enable = true;
            is_next_show_play_effect = true;
        }
    }
}
