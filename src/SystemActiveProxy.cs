/*
 * Tracks, for each system type in the config table, whether that game system is unlocked, and
 * keeps that state in step with local SQLite storage and the server. Init builds one item per
 * config entry and subscribes to task, trigger, level and guide notifications. Each of those
 * notifications re-runs CheckAllSystemActive, which lets every item test its unlock conditions and
 * then sends changed, enabled items to the server. Server acknowledgements and the login list both
 * fill m_server_cache and reset item change counters to zero, so the same entries are not sent
 * again. System types from 10000 to 19999 stand for partners, and unlocking one unlocks partner id
 * type minus 10000.
 */
using Assets.Game.Proxy.Player;
using NetProtocal;
using SystemActiveStruct;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 系统开启
/// </summary>
internal class SystemActiveProxy : Proxy<SystemActiveProxy>
{
    /// <summary>
    /// One item per system type, rebuilt from config by CreateDic, so every config entry has an
    /// item even before saved or server data arrives.
    /// </summary>
    private Dictionary<SystemType, SystemActiveItem> m_dic;

    /// <summary>
    /// Entries the server has confirmed or sent at login; an entry with effect 0 means the server
    /// already records that system with no pending unlock effect.
    /// </summary>
    private List<system_active> m_server_cache;

    /// <summary>
    /// When true, every item's unlock check passes whatever its conditions are.
    /// </summary>
    public bool m_gm_system_active;//GM开关

    /// <summary>
    /// Guide group ids skipped through GMSkipGuide; turned into and read back from a comma-joined
    /// string by GetSkipGuideSubList and SetSkipGuideSubList.
    /// </summary>
    public List<int> m_gm_skip_guide_group;

    /// <summary>
    /// Turns on the error-level log lines written when the update message is sent and answered.
    /// </summary>
    public bool m_open_log;

    public SystemActiveProxy()
    {
        
    }

    public override void Init()
    {
        // The collections must exist before CreateDic, which clears m_dic first, and before any
        // notification handler can run.
        m_dic = new Dictionary<SystemType, SystemActiveItem>();
        m_server_cache = new List<system_active>();
        m_gm_skip_guide_group = new List<int>();

        RegisterMsg();
        CreateDic();

        // Server replies to c2s_update_system_active are handled by s2c_update_system_active.
        this.RegisterNetMsg<s2c_update_system_active>(serviceNo.s2c_update_system_active, s2c_update_system_active);
    }

    /// <summary>
    /// 监听开启条件
    /// 1.任务
    /// 2.机关
    /// 3.玩家或魂将等级
    /// 4.引导
    /// </summary>
    private void RegisterMsg()
    {
        Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.ui_task_main_thread_update, OnTaskChange);
        Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.system_active_trigger_complete, OnTriggerChange);
        Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.player_lv_change, OnPlayerLvChange);
        Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.guide_finish_guide_group, OnGuideChange);
    }

    private void UnRegisterMsg()
    {
        // Drops every registration this proxy holds, which covers all four observers added in
        // RegisterMsg.
        Singleton<NotificationCenter>.instance.RemoveObserver(this);
    }

    private void OnTaskChange(INotification noti)
    {
        CheckAllSystemActive();
    }

    private void OnTriggerChange(INotification noti)
    {
        CheckAllSystemActive();
    }

    private void OnPlayerLvChange(INotification noti)
    {
        CheckAllSystemActive();
    }

    private void OnGuideChange(INotification noti)
    {
        CheckAllSystemActive();
    }

    public void DoSave(SystemActiveItem p_data)
    {
        // The single item is wrapped in a list because the SQLite save takes a batch.
        List<SystemActiveItem> t = new List<SystemActiveItem>();
        t.Add(p_data);
        Proxy<SqliteProxy>.Instance.SaveSystemActive(t);
    }

    /// <summary>
    /// Only items changed since the last sync (_version above zero) and enabled are reported;
    /// changes to disabled items are never sent.
    /// </summary>
    public void CheckAllSaveToServer()
    {
        List<system_active> t_actives = new List<system_active>();
        foreach (KeyValuePair<SystemType, SystemActiveItem> k in m_dic)
        {
            if (k.Value._version > 0)
            {
                SystemActiveItem item = k.Value;
                //是否有效
                if (item.Enable)
                {
                    //缓存检查
                    system_active cache = GetServerCahce(item._cfg.Id);
                    // Example: a system the server already holds with effect 0 is skipped; one
                    // held with effect 1, or not held at all, is sent with its current effect
                    // flag.
                    if (cache != null && cache.effect == 0)
                    {
                        continue;//过滤已经提交服务器的
                    }
                    t_actives.Add(new system_active() { id = item._cfg.Id, effect = item.Is_next_show_play_effect ? 1 : 0 });
                }
            }
        }

        if (t_actives.Count > 0)
        {
            c2s_update_system_active(t_actives);
        }
    }

    /// <summary>
    /// Unlocks the partner for each enabled type in 10000–19999, e.g. type 10005 unlocks partner 5.
    /// </summary>
    public void CheckAllUnlockPartner()
    {
        foreach (KeyValuePair<SystemType, SystemActiveItem> k in m_dic)
        {
            int part_id = (int)k.Value._type;
            if (part_id > 9999 && part_id < 20000 && k.Value.Enable)
            {
                Proxy<PlayerProxy>.Instance.UnlockNewPartner(part_id - 10000);
            }
        }
    }

    public void LoadSystemActiveData(List<SystemActiveItem> p_list)
    {
        // Starts from a fresh all-disabled set built from config, so the loaded list decides state
        // for the types it covers and the rest stay disabled until their conditions pass.
        CreateDic();

        for (int i = 0; i < p_list.Count; i++)
        {
            SystemActiveItem val = null;
            // Loaded items replace the config-built ones; types absent from config are added as
            // new entries.
            m_dic.TryGetValue(p_list[i]._type, out val);
            if (val == null)
            {
                m_dic.Add(p_list[i]._type, p_list[i]);
            }
            else
            {
                m_dic[p_list[i]._type] = p_list[i];
            }
            CheckUnlockPartner(p_list[i]);
        }
        // Re-evaluating after the load may unlock further systems and send them to the server.
        CheckAllSystemActive();
    }

    private void CheckUnlockPartner(SystemActiveItem item)
    {
        int part_id = (int)item._type;
        if (part_id > 9999 && part_id < 20000 && item.Enable)
        {
            Proxy<PlayerProxy>.Instance.UnlockNewPartner(part_id - 10000);
        }
    }

    private void CreateDic()
    {
        m_dic.Clear();
        Dictionary<int, TDStruct.SystemActive> p_dic = Singleton<SystemActiveConfig>.instance.GetAll();

        foreach (KeyValuePair<int, TDStruct.SystemActive> k in p_dic)
        {
            SystemActiveItem t_item = new SystemActiveItem(k.Key, false,false);
            // Config keys are cast straight to SystemType, so a config id equals its system type
            // value.
            m_dic.Add((SystemType)k.Key, t_item);
        }
    }

    /// <summary>
    /// One reused message; its actives list is what s2c_update_system_active reads back, so a reply
    /// is matched to the most recent send.
    /// </summary>
    private c2s_update_system_active t_c2s_update_system_active_msg = new c2s_update_system_active();
    private void c2s_update_system_active(List<system_active> p_data)
    {
        if (m_open_log)
        {
            Debug.LogError("######## c2s_update_system_active");
        }

        t_c2s_update_system_active_msg.actives = p_data;
        NSocket.GetInstance().SendData(serviceNo.c2s_update_system_active, t_c2s_update_system_active_msg, true);
    }


    private void s2c_update_system_active(s2c_update_system_active s2c)
    {
        if (m_open_log)
        {
            Debug.LogError("######## s2c_update_system_active");
        }

        // On error nothing is reset, so the items keep _version above zero and are offered again
        // on the next CheckAllSystemActive.
        if (s2c.code != e_code.ok)
        {
            ErrorMsg.ShowErrMsg(s2c.code);
        }
        else
        {
            for (int i = 0; i < t_c2s_update_system_active_msg.actives.Count; i++)
            {
                system_active item = t_c2s_update_system_active_msg.actives[i];
                system_active cache = GetServerCahce(item.id);
                if (cache != null)
                {
                    //存在缓存直接修改下
                    cache.effect = item.effect;
                }
                else
                {
                    //不存在-直接添加
                    m_server_cache.Add(item);
                }
                //保存到本地 保存的是SystemActiveItem
                List<SystemActiveItem> t = new List<SystemActiveItem>();
                // Setting _version to zero marks the item as synced, so CheckAllSaveToServer no
                // longer picks it up.
                SystemActiveItem systemActiveItem = GetSystemActiveItem((SystemType)item.id);
                if (systemActiveItem != null)
                {
                    systemActiveItem._version = 0;
                    t.Add(systemActiveItem);
                }

                if (t.Count > 0)
                {
                    Proxy<SqliteProxy>.Instance.SaveSystemActive(t);
                }
            }
        }
    }

    /// <summary>
    /// Applies the server's list at login: it replaces m_server_cache outright and enables every
    /// listed system locally.
    /// </summary>
    public void GetServerData(List<system_active> p_data)
    {
        m_server_cache = p_data;
        for (int i = 0; i < m_server_cache.Count; i++)
        {
            SystemActiveItem val = GetSystemActiveItem((SystemType)m_server_cache[i].id);
            if (val != null)
            {
                val.Enable = true;
                if (m_server_cache[i].effect == 1)
                {
                    //刷新显示 +动画
                    val.Is_next_show_play_effect = true;
                }
                // The setters above raised _version; putting it back to zero keeps server-sourced
                // state from being sent back to the server.
                val._version = 0;
            }
            else
            {
                // Types the server knows but the config-built dictionary lacks get a new item that
                // starts enabled.
                val = new SystemActiveItem(m_server_cache[i].id, true, m_server_cache[i].effect == 1);
                m_dic.Add((SystemType)m_server_cache[i].id, val);
            }
            DoSave(val);
        }

        // Condition checks run first, then partners are unlocked for every enabled partner type,
        // including those just enabled from the server list.
        CheckAllSystemActive();
        CheckAllUnlockPartner();
    }



    /// <summary>
    /// Linear search by id; returns null when the server has no record.
    /// </summary>
    private system_active GetServerCahce(int p_id)
    {
        for (int i = 0; i < m_server_cache.Count; i++)
        {
            if (m_server_cache[i].id == p_id)
            {
                return m_server_cache[i];
            }
        }
        return null;
    }

    public bool IsSystemActive(SystemType p_type)
    {
        // e_none means no unlock requirement, so it always counts as active; types missing from
        // m_dic count as inactive.
        if (p_type == SystemType.e_none)
        {
            return true;
        }

        SystemActiveItem val = null;
        m_dic.TryGetValue(p_type, out val);
        if (val == null)
        {
            return false;
        }
        return val.Enable;
    }



    public void CheckAllSystemActive()
    {
        foreach (KeyValuePair<SystemType, SystemActiveItem> k in m_dic)
        {
            k.Value.CheckActive();
        }
        //存储
        CheckAllSaveToServer();
    }

    public SystemActiveItem GetSystemActiveItem(SystemType p_type)
    {
        SystemActiveItem val = null;
        m_dic.TryGetValue(p_type, out val);
        return val;
    }

    /// <summary>
    /// Attaches or reuses a SystemActiveAnima only while the item's unlock effect is pending, and
    /// points it at the system type; unknown types do nothing.
    /// </summary>
    public void TryAddAnimaCom(GameObject p_obj, SystemType p_system_type)
    {
        SystemActiveItem item = GetSystemActiveItem(p_system_type);
        if (item != null)
        {
            if (item.Is_next_show_play_effect)
            {
                SystemActiveAnima anima = p_obj.GetComponent<SystemActiveAnima>();
                if (anima == null)
                {
                    anima = p_obj.AddComponent<SystemActiveAnima>();
                }
                anima._id = (int)p_system_type;
            }
        }
    }

    public void TryBindActive(GameObject p_obj, SystemType p_system_type)
    {
        // The id is written only when the component is newly added; an existing SystemActiveBind
        // keeps its id.
        SystemActiveBind bind = p_obj.GetComponent<SystemActiveBind>();
        if (bind == null)
        {
            bind = p_obj.AddComponent<SystemActiveBind>();
            bind._id = (int)p_system_type;
        }
    }

    /// <summary>
    /// GM开启所有系统
    /// </summary>
    public void ActiveAllSystem()
    {
        m_gm_system_active = true;
        Proxy<SqliteProxy>.Instance.SaveGMSystemActive();
        // Going through the setters raises every item's _version, so the CheckAllSaveToServer call
        // below reports each item the server does not already hold with effect 0, all with effect
        // 0.
        foreach (KeyValuePair<SystemType, SystemActiveItem> k in m_dic)
        {
            k.Value.Enable = true;
            k.Value.Is_next_show_play_effect = false;
            //解锁魂将并添加魂将红点
            int part_id = (int)k.Key;
            // A partner type gets a red point only while GetLockedPartner still returns that
            // partner.
            if (part_id > 9999 && part_id < 20000)
            {
                int p_parter_id = part_id - 10000;
                p_partner part =  Proxy<PlayerProxy>.Instance.GetLockedPartner(p_parter_id);
                if (part != null)
                {
                    Proxy<RedPointProxy>.Instance.AddRedPoint(RedPointEnum.e_partner, part.id );
                }
            }
        }
        CheckAllSaveToServer();
        // Both guide kinds are finished and the guide UI hidden so no guide stays in front of the
        // unlocked systems.
        Proxy<GuideProxy>.Instance.FinishNonLinearGuide();
        Proxy<GuideProxy>.Instance.FinishLinearGuide();
        GlobalFunction.SendNotification(ENotificationIDs.ui_guide_hide, null);
    }

    /// <summary>
    /// GM跳过指定引导
    /// </summary>
    public void GMSkipGuide(int p_guide_group_id)
    {
        // Duplicates and group ids missing from GuideGroupConfig are ignored and nothing is saved.
        if (m_gm_skip_guide_group.Contains(p_guide_group_id))
        {
            return;
        }
        TDStruct.GuideGroup t_guide_group = Singleton<GuideGroupConfig>.instance.GetGuideGroupCfg(p_guide_group_id);
        if (t_guide_group == null)
        {
            return;
        }
        m_gm_skip_guide_group.Add(p_guide_group_id);
        Proxy<SqliteProxy>.Instance.SaveGMSystemActive();
    }

    public string GetSkipGuideSubList()
    {
        // Leaves a trailing comma, e.g. groups 3 and 7 give "3,7,".
        string t_ret = string.Empty;
        for (int i = 0; i < m_gm_skip_guide_group.Count; i++)
        {
            t_ret += m_gm_skip_guide_group[i];
            t_ret += ",";
        }
        return t_ret;
    }

    public void SetSkipGuideSubList(string p_progress)
    {
        m_gm_skip_guide_group.Clear();

        // Empty entries are dropped, so "3,7," reads back as 3 and 7; an entry that does not parse
        // is added as 0.
        string[] list =  p_progress.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < list.Length; i++)
        {
            if (string.IsNullOrEmpty(list[i]))
            {
                continue;
            }
            int  t_group_id = 0;
            int.TryParse(list[i], out t_group_id);
            m_gm_skip_guide_group.Add(t_group_id);
        }
    }

    public override void Clear()
    {
        m_server_cache = new List<system_active>();
        m_gm_system_active = false;
        m_open_log = false;
        // Rebuilds all items as disabled from config.
        CreateDic();
    }
}
