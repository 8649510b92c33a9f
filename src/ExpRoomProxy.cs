/*
 * Client-side cache and network bridge for the experience training room. The c2s_ methods send
 * requests, and the handlers registered in Init apply each server reply to one cached
 * s2c_get_exp_train_info snapshot, then raise UI notifications. Only the full-info reply sets that
 * snapshot, so c2s_get_exp_train_info must be answered before the put-on, collect, unlock and
 * double-time replies arrive, because those handlers and SetInfoAfterEffect use m_cache_data
 * directly. Each reply handler reads the positions or ids it needs back from the reusable request
 * message of its kind, so it assumes the last request sent is the one being answered.
 */
using NetProtocal;
using System.Collections.Generic;
using UnityEngine;

class ExpRoomProxy : Proxy<ExpRoomProxy>
{
    bool _need_collect = false;
    /// <summary>
    /// Request messages are kept as fields and reused because the matching reply handlers read pos,
    /// partner_unique_id, collect_list and type_id back from them rather than from the reply.
    /// </summary>
    private c2s_put_on c2s_put_on_msg = new c2s_put_on();
    private c2s_collect_train c2s_collect_train_msg = new c2s_collect_train();
    private c2s_gold_unlock c2s_gold_unlock_msg = new c2s_gold_unlock();
    private c2s_buy_double_time c2s_buy_double_time_msg = new c2s_buy_double_time();
    /// <summary>
    /// Latest room snapshot from the server; null until the first info reply and again after Clear,
    /// and patched in place by the other reply handlers.
    /// </summary>
    s2c_get_exp_train_info m_cache_data;
    public ExpRoomProxy()
    {
    }
    public override void Init()
    {
        // Each reply is routed by its service number to the private handler of the same name.
        RegisterNetMsg<s2c_get_exp_train_info>(serviceNo.s2c_get_exp_train_info, s2c_get_exp_train_info);
        RegisterNetMsg<s2c_put_on>(serviceNo.s2c_put_on, s2c_put_on);
        RegisterNetMsg<s2c_collect_train>(serviceNo.s2c_collect_train, s2c_collect_train);
        RegisterNetMsg<s2c_gold_unlock>(serviceNo.s2c_gold_unlock, s2c_gold_unlock);
        RegisterNetMsg<s2c_buy_double_time>(serviceNo.s2c_buy_double_time, s2c_buy_double_time);
    }

    public void c2s_get_exp_train_info()
    {
        Debug.Log("######## c2s_get_exp_train_info");
        c2s_get_exp_train_info msg = new c2s_get_exp_train_info();
        NSocket.GetInstance().SendData(serviceNo.c2s_get_exp_train_info, msg, true);
    }

    private void s2c_get_exp_train_info(s2c_get_exp_train_info s2c)
    {
        Debug.Log("######## s2c_get_exp_train_info");
        // Replaces the whole cache, so any local edits made by earlier handlers give way to the
        // server copy.
        m_cache_data = s2c;
        GlobalFunction.SendNotification(ENotificationIDs.ui_exp_room_refresh, null);
    }

    public void c2s_put_on(int p_pos,long p_partner_id,bool p_need_collect=false)
    {
        Debug.Log("######## c2s_put_on");
        // Only the position and partner id are stored in the reusable message; s2c_put_on reads
        // them back when the reply arrives.
        c2s_put_on_msg.pos = p_pos;
        c2s_put_on_msg.partner_unique_id = p_partner_id;
        NSocket.GetInstance().SendData(serviceNo.c2s_put_on, c2s_put_on_msg, false);
    }

    private void s2c_put_on(s2c_put_on s2c)
    {
        Debug.Log("######## s2c_put_on");
        // On any error code the cache is left untouched and only the error message is shown.
        if (s2c.code != e_code.ok)
        {
            ErrorMsg.ShowErrMsg(s2c.code);
            return;
        }

        // Finds the slot whose pos_id matches the requested position; if none matches, nothing
        // changes and no refresh is sent.
        for (int i = 0; i < m_cache_data.train_info.Count; i++)
        {
            if (m_cache_data.train_info[i].pos_id == c2s_put_on_msg.pos)
            {
                if (m_cache_data.train_info[i].partner_unique_id == 0)//原区域没有伙伴
                {
                    // Clears whichever slot already holds this partner first, so a partner moved
                    // between slots never appears in two slots at once.
                    OnChangePos();
                    m_cache_data.train_info[i].partner_unique_id = c2s_put_on_msg.partner_unique_id;
                    // set_time and cal_time both start at the current server time cast to int, and
                    // total_exp restarts at zero, so exp is counted from the moment of placement.
                    m_cache_data.train_info[i].set_time = (int)Singleton<TimerManager>.instance.GetServerTime();
                    m_cache_data.train_info[i].cal_time = m_cache_data.train_info[i].set_time;
                    m_cache_data.train_info[i].total_exp = 0;
                    GlobalFunction.SendNotification(ENotificationIDs.ui_exp_room_refresh, null);
                }
                else
                {
                    // Occupied target: the displayed exp for the target position and for the
                    // partner's previous slot is zeroed in the room UI's dictionary, and the
                    // previous slot is emptied, only while that dictionary exists.
                    if (ui_exp_room.m_dic_exp != null)
                    {
                        ui_exp_room.m_dic_exp[c2s_put_on_msg.pos] = 0;

                        // Same search as OnChangePos: the first slot currently holding the
                        // incoming partner, which can be the target slot itself.
                        p_train_pos info = m_cache_data.train_info.Find((p_train_pos a) =>
                        {
                            if (a.partner_unique_id == c2s_put_on_msg.partner_unique_id)
                            {
                                return true;
                            }
                            return false;
                        });
                        if (info != null)
                        {
                            ui_exp_room.m_dic_exp[info.pos_id] = 0;
                            info.partner_unique_id = 0;
                            info.set_time = 0;
                            info.cal_time = 0;
                            info.total_exp = 0;
                        }
                    }

                    // The replaced partner is overwritten without any separate record, and the
                    // slot restarts exactly as in the empty-slot branch.
                    m_cache_data.train_info[i].partner_unique_id = c2s_put_on_msg.partner_unique_id;
                    m_cache_data.train_info[i].set_time = (int)Singleton<TimerManager>.instance.GetServerTime();
                    m_cache_data.train_info[i].cal_time = m_cache_data.train_info[i].set_time;
                    m_cache_data.train_info[i].total_exp = 0;
                    GlobalFunction.SendNotification(ENotificationIDs.ui_exp_room_refresh, null);
                }
                // Only the first slot with a matching position is updated.
                break;
            }
        }
    }

    /// <summary>
    /// Applies the stored put-on position and partner id to the cache without sending a refresh,
    /// moving the partner out of its old slot first; unlike s2c_put_on it checks no reply code and
    /// does not stop at the first match.
    /// </summary>
    public void SetInfoAfterEffect()
    {
        for (int i = 0; i < m_cache_data.train_info.Count; i++)
        {
            if (m_cache_data.train_info[i].pos_id == c2s_put_on_msg.pos)
            {
                OnChangePos();
                m_cache_data.train_info[i].partner_unique_id = c2s_put_on_msg.partner_unique_id;
                m_cache_data.train_info[i].set_time = (int)Singleton<TimerManager>.instance.GetServerTime();
                m_cache_data.train_info[i].cal_time = m_cache_data.train_info[i].set_time;
                m_cache_data.train_info[i].total_exp = 0;
            }
        }
    }

    /// <summary>
    /// Empties the first slot that holds the partner named in the last put-on request; call it
    /// before writing that partner into the target slot, since afterwards the search could match
    /// the target slot itself.
    /// </summary>
    void  OnChangePos()
     {
           p_train_pos info = m_cache_data.train_info.Find((p_train_pos a) =>
            {
                if (a.partner_unique_id == c2s_put_on_msg.partner_unique_id)
                {
                    return true;
                }
                return false;
            });
        if (info != null)
        {
            info.partner_unique_id = 0;
            info.set_time = 0;
            info.cal_time = 0;
            info.total_exp = 0;
        }
    }

    public void c2s_collect_train(List<int> p_pos_list)
    {
        Debug.Log("######## c2s_collect_train");
        // The reply handler reads collect_list back from this message, not from the reply.
        c2s_collect_train_msg.collect_list = p_pos_list;
        NSocket.GetInstance().SendData(serviceNo.c2s_collect_train, c2s_collect_train_msg, true);
    }

    private void s2c_collect_train(s2c_collect_train s2c)
    {
        Debug.Log("######## s2c_collect_train");
        if (s2c.code != e_code.ok)
        {
            ErrorMsg.ShowErrMsg(s2c.code);
            return;
        }
        // For every collected position the first matching slot gets its timers reset to now and
        // total_exp zeroed while the partner stays placed; positions without a slot are skipped.
        for (int i = 0; i < c2s_collect_train_msg.collect_list.Count; i++)
        {
            for (int j = 0; j < m_cache_data.train_info.Count; j++)
            {
                if (m_cache_data.train_info[j].pos_id == c2s_collect_train_msg.collect_list[i])
                {
                    m_cache_data.train_info[j].set_time = (int)Singleton<TimerManager>.instance.GetServerTime();
                    m_cache_data.train_info[j].cal_time = m_cache_data.train_info[j].set_time;
                    m_cache_data.train_info[j].total_exp = 0;
                    break;
                }
            }
        }
        // The collect notification carries the collected position list and goes out at once; the
        // full refresh is queued as a TimerManager action with argument 1 instead of being sent
        // immediately.
        GlobalFunction.SendNotification(ENotificationIDs.ui_exp_room_collect, c2s_collect_train_msg.collect_list);
        Singleton<TimerManager>.instance.AddTimerAction(1, (object a) =>
        {
            GlobalFunction.SendNotification(ENotificationIDs.ui_exp_room_refresh, null);
        }, null, false);
    }

    public void c2s_gold_unlock(int p_pos)
    {
        Debug.Log("######## c2s_gold_unlock");
        c2s_gold_unlock_msg.pos = p_pos;
        NSocket.GetInstance().SendData(serviceNo.c2s_gold_unlock, c2s_gold_unlock_msg, true);
    }

    private void s2c_gold_unlock(s2c_gold_unlock s2c)
    {
        Debug.Log("######## s2c_gold_unlock");
        if (s2c.code != e_code.ok)
        {
            ErrorMsg.ShowErrMsg(s2c.code);
            return;
        }
        for (int i = 0; i < m_cache_data.train_info.Count; i++)
        {
            if (m_cache_data.train_info[i].pos_id == c2s_gold_unlock_msg.pos)
            {
                // Sets the same value 1 that GetOneUnLockPosBaseExp treats as unlocked.
                m_cache_data.train_info[i].is_unlock = 1;
                break;
            }
        }
        GlobalFunction.SendNotification(ENotificationIDs.ui_exp_room_refresh, null);
    }

    public void c2s_buy_double_time(int p_type_id)
    {
        Debug.Log("######## c2s_buy_double_time");
        c2s_buy_double_time_msg.type_id = p_type_id;
        NSocket.GetInstance().SendData(serviceNo.c2s_buy_double_time, c2s_buy_double_time_msg, false);
    }

    private void s2c_buy_double_time(s2c_buy_double_time s2c)
    {
        Debug.Log("######## s2c_buy_double_time");
        if (s2c.code != e_code.ok)
        {
            ErrorMsg.ShowErrMsg(s2c.code);
            return;
        }
        // The config row's Time is multiplied by 60 to give seconds, the unit of double_time and
        // server time.
        TDStruct.ExpDouble ExpDoubleCfg = Singleton<ExpDoubleConfig>.instance.GetExpDoubleCfg(c2s_buy_double_time_msg.type_id);
        // double_time is an absolute end timestamp with 0 meaning none bought: from 0 it becomes
        // now + Time*60, otherwise the existing end is extended. Example: now 1000, Time 30 gives
        // 2800; a second purchase adds 1800 for 4600.
        if (m_cache_data.double_time == 0)
        {
            m_cache_data.double_time += (int)Singleton<TimerManager>.instance.GetServerTime() +(ExpDoubleCfg.Time* 60);
        }
        else
        {
            m_cache_data.double_time += ExpDoubleCfg.Time*60;
        }
        GlobalFunction.SendNotification(ENotificationIDs.ui_exp_room_refresh, null);
    }

    public s2c_get_exp_train_info GetCacheData()
    {
        return m_cache_data;
    }

    /// <summary>
    /// Returns the slot for a position id, or null when there is no snapshot, no slot list or no
    /// matching slot.
    /// </summary>
    public p_train_pos GetPosInfo(int p_pos)
    {
        if (m_cache_data == null)
        {
            return null;
        }
        if (m_cache_data.train_info == null)
        {
            return null;
        }
        for (int i = 0; i < m_cache_data.train_info.Count; i++)
        {
            if (m_cache_data.train_info[i].pos_id == p_pos)
            {
                return m_cache_data.train_info[i];
            }
        }
    
        return null;
    }

    //剩余时间（秒）
    public int GetDoubleTime()
    {
        if (m_cache_data == null)
        {
            Debug.LogError(Singleton<CommonMsgConfig>.instance.GetString(6));
            return 0;
        }
        // End timestamp minus current server time, clamped at 0; for example end 2800 at time 2000
        // gives 800, at time 3000 gives 0, and an unset double_time of 0 also gives 0.
        int time = m_cache_data.double_time - (int)Singleton<TimerManager>.instance.GetServerTime();
        if (time < 0)
        {
            time = 0;
        }
        return time;
    }

    public int GetOneUnLockPosBaseExp()
    {
        if (m_cache_data == null)
        {
            Debug.LogError(Singleton<CommonMsgConfig>.instance.GetString(7));
            return 0;
        }
        // Returns the ExpTrainConfig Exp of the first unlocked slot in list order, looked up by
        // its pos_id, or 0 when no slot is unlocked.
        for (int i = 0; i < m_cache_data.train_info.Count; i++)
        {
            if (m_cache_data.train_info[i].is_unlock == 1)
            {
                TDStruct.ExpTrain info = Singleton<ExpTrainConfig>.instance.GetExpTrainCfg(m_cache_data.train_info[i].pos_id);
                return info.Exp;
            }
        }
        return 0;
    }

    public string GetAddedPve()
    {
        // The bonus row is chosen by the value GetCurrentProgress(0) returns; Acc_type 1 shows the
        // plain value, any other type appends a percent sign, and a missing row shows "0".
        int max_chapter_id = Proxy<TriggerProxy>.Instance.GetCurrentProgress(0);
        TDStruct.ExpUp sysInfo = Singleton<ExpUpConfig>.instance.GetExpUpCfg(max_chapter_id);
        if(sysInfo != null)
        {
            if(sysInfo.Acc_type == 1)
            {
                return sysInfo.Value.ToString();
            }
            else
            {
                return sysInfo.Value + "%";
            }  
        }
        return "0";
    }

    public bool GetContainsPartner(long p_partner_id)
    {
        if (m_cache_data == null)
        {
            Debug.LogError(Singleton<CommonMsgConfig>.instance.GetString(8));
            return false;
        }
        // Empty slots hold partner id 0, so asking about id 0 returns true whenever any slot is
        // empty.
        for (int i = 0; i < m_cache_data.train_info.Count; i++)
        {
            if (m_cache_data.train_info[i].partner_unique_id == p_partner_id)
            {
                return true;
            }
        }
        return false;
    }

    static System.Action<object> acs;
    public override void Clear()
    {
        // Only the snapshot is dropped; the reusable request messages keep their last values.
        m_cache_data = null;
    }
}
