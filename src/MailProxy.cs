/*
 * Keeps a client-side cache of the mail list in step with server messages. A full s2c_mail_list
 * replaces the cache; update and delete messages patch it by mail_id. Read and claim requests go
 * out through reused message objects, and their replies read the id lists back from those objects
 * to mark the matching cached mails. Claimed rewards are merged, sorted and shown in a reward
 * panel, and most changes raise ui_mail_refresh for the UI.
 */
using System;
using System.Collections.Generic;

internal class MailProxy : Proxy<MailProxy>
{
    /// <summary>
    /// Null until the first full list and after Clear; updates and lookups do nothing while it is
    /// null.
    /// </summary>
    private NetProtocal.s2c_mail_list m_mail_cache_data;

    /// <summary>
    /// Both request objects are reused, and each reply handler reads the ids from them, so a reply
    /// is applied to the ids of the most recent request of its kind.
    /// </summary>
    private NetProtocal.c2s_read_mail c2s_read_mail_msg = new NetProtocal.c2s_read_mail();
    private NetProtocal.c2s_get_mail_rewards c2s_get_mail_rewards_msg = new NetProtocal.c2s_get_mail_rewards();

    public override void Init()
    {
        RegisterNetMsg<NetProtocal.s2c_mail_list>(NetProtocal.serviceNo.s2c_mail_list, s2c_mail_list);
        RegisterNetMsg<NetProtocal.s2c_update_mail_list>(NetProtocal.serviceNo.s2c_update_mail_list, s2c_update_mail_list);
        RegisterNetMsg<NetProtocal.s2c_read_mail>(NetProtocal.serviceNo.s2c_read_mail, s2c_read_mail);
        RegisterNetMsg<NetProtocal.s2c_get_mail_rewards>(NetProtocal.serviceNo.s2c_get_mail_rewards, s2c_get_mail_rewards);
        RegisterNetMsg<NetProtocal.s2c_deleted_mail>(NetProtocal.serviceNo.s2c_deleted_mail, s2c_deleted_mail);
    }

    /// <summary>
    /// The reply replaces the whole cache in s2c_mail_list.
    /// </summary>
    public void c2s_mail_list()
    {
        UnityEngine.Debug.Log("######## c2s_mail_list");
        NetProtocal.c2s_mail_list _c2s_mate_display = new NetProtocal.c2s_mail_list();
        NSocket.GetInstance().SendData(NetProtocal.serviceNo.c2s_mail_list, _c2s_mate_display, false);
    }

    private void s2c_mail_list(NetProtocal.s2c_mail_list s2c)
    {
        UnityEngine.Debug.Log("######## s2c_mail_list");
        m_mail_cache_data = s2c;
        GlobalFunction.SendNotification(ENotificationIDs.ui_mail_refresh);
    }

    /// <summary>
    /// Replace-or-append by mail_id. Example: cache ids [1,2], update [2,3]: the old 2 is removed
    /// and the new 2 and 3 are appended, giving [1,2,3] with 2 moved to the end.
    /// </summary>
    private void s2c_update_mail_list(NetProtocal.s2c_update_mail_list s2c)
    {
        if (m_mail_cache_data == null)
            return;

        UnityEngine.Debug.Log("######## s2c_update_mail_list" + s2c.mails.Count);
        // s2c.mails is content you just changed , so we have to find out in m_mail_cache_data then update it
        for (int i = 0; i < s2c.mails.Count; i++)
        {
            NetProtocal.p_mail_list temp = GetMailData(s2c.mails[i].mail_id);
            if (temp != null)
            {
               m_mail_cache_data.mails.Remove(temp);
            }
            m_mail_cache_data.mails.Add(s2c.mails[i]); 
        }
        GlobalFunction.SendNotification(ENotificationIDs.ui_mail_refresh);
    }

    public void c2s_read_mail(List<long> p_mail_id)
    {
        UnityEngine.Debug.Log("######## c2s_read_mail" + p_mail_id.Count);
        // s2c_read_mail later reads this same mail_id list to know which mails to mark.
        c2s_read_mail_msg.mail_id = p_mail_id;
        NSocket.GetInstance().SendData(NetProtocal.serviceNo.c2s_read_mail, c2s_read_mail_msg, false);
    }

    /// <summary>
    /// On ok, every requested mail found in the cache gets read_state 1; ids missing from the cache
    /// are skipped.
    /// </summary>
    private void s2c_read_mail(NetProtocal.s2c_read_mail s2c)
    {
        UnityEngine.Debug.Log("######## s2c_read_mail" + s2c.code.ToString());
        if (s2c.code != NetProtocal.e_code.ok)
        {
            ErrorMsg.ShowErrMsg(s2c.code);
            return;
        }

        for (int i = 0; i < c2s_read_mail_msg.mail_id.Count; i++)
        {
            NetProtocal.p_mail_list temp = GetMailData(c2s_read_mail_msg.mail_id[i]);
            if (temp == null)
                continue;
            temp.read_state = 1;
        }
        GlobalFunction.SendNotification(ENotificationIDs.ui_mail_refresh);
    }

    public void c2s_get_mail_rewards(List<long> p_mail_id)
    {
        UnityEngine.Debug.Log("######## c2s_get_mail_rewards" + p_mail_id.Count);
        c2s_get_mail_rewards_msg.mail_ids = p_mail_id;
        NSocket.GetInstance().SendData(NetProtocal.serviceNo.c2s_get_mail_rewards, c2s_get_mail_rewards_msg, false);
    }

    /// <summary>
    /// The tip depends on whether any mail failed. Succeeded ids are the requested ids minus the
    /// failed ones: requested [5,6,7] with failed [6] gives [5,7]. Those cached mails get
    /// reward_state and read_state 1 and feed the reward panel.
    /// </summary>
    private void s2c_get_mail_rewards(NetProtocal.s2c_get_mail_rewards s2c)
    {
        UnityEngine.Debug.Log(string.Format("######## s2c_get_mail_rewards... and failed count:{0}" , s2c.failed_mail_ids.Count));

        List<long> mailids = new List<long>();

        if (s2c.failed_mail_ids == null || s2c.failed_mail_ids.Count == 0)
        {
            GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(1106));//Successful gain
        }
        else
        {
            GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(1107));//Some mail has been got
        }

        for (int i = 0; i < c2s_get_mail_rewards_msg.mail_ids.Count; i++)
        {
            var id = c2s_get_mail_rewards_msg.mail_ids[i];
            if (s2c.failed_mail_ids.Contains(id))
                continue;

            mailids.Add(id);
            NetProtocal.p_mail_list temp = GetMailData(id);
            if (temp == null)
                continue;

            temp.reward_state = 1;
            temp.read_state = 1;
        }
        
        ShowRewardPanel(mailids);
        GlobalFunction.SendNotification(ENotificationIDs.ui_mail_refresh);
    }

    /// <summary>
    /// Removes the mail from the cache if present and logs its title; unlike the other handlers it
    /// raises no ui_mail_refresh.
    /// </summary>
    private void s2c_deleted_mail(NetProtocal.s2c_deleted_mail s2c)
    {
        UnityEngine.Debug.Log("######## s2c_deleted_mail " + s2c.mail_id);
        NetProtocal.p_mail_list temp = GetMailData(s2c.mail_id);
        if (temp != null)
        {
            UnityEngine.Debug.Log(Singleton<CommonMsgConfig>.instance.GetString(1108) + temp.title);
            m_mail_cache_data.mails.Remove(temp);
        }
    }

    /// <summary>
    /// Rewards of combinable types merge into an existing entry with the same type and uid, summing
    /// num: two mails each giving the same gold reward of 100 become one entry of 200.
    /// Non-combinable rewards always get their own entry; partner1 keeps the raw id with uid 0, and
    /// the rest take their uid from RewardProxy.GetTypeId.
    /// </summary>
    private void ShowRewardPanel(List<long> t_reward_list)
    {
        ui_reward.C_reward _reward = new ui_reward.C_reward();
        _reward._title = Singleton<CommonMsgConfig>.instance.GetString(13);//mail reward
        _reward._list = new List<TDStruct.RewardInfo>();

        for (int i = 0; i < t_reward_list.Count; i++)
        {
            var id = t_reward_list[i];
            NetProtocal.p_mail_list temp = GetMailData(id);
            if (temp == null)
                continue;

            for (int j = 0; j < temp.rewards.Count; j++)
            {
                var itemType = temp.rewards[j].reward_type;

                if (IsNeedCombine(itemType))
                {
                    TDStruct.RewardInfo _info = _reward._list.Find((a) =>
                    {
                        if (a.type == temp.rewards[j].reward_type
                            && a.uid == RewardProxy.GetTypeId(itemType, temp.rewards[j].id))
                        {
                            return true;
                        }
                        return false;
                    });

                    if (_info != null)
                    {
                        _info.num += temp.rewards[j].num;
                        continue;
                    }
                }

                // 需要单独显示
                TDStruct.RewardInfo _newinfo;
                if (itemType == NetProtocal.e_reward_type.partner1)
                {
                    _newinfo = new TDStruct.RewardInfo()
                    {
                        type = itemType,
                        id = (int)temp.rewards[j].id,
                        uid = 0,
                        num = temp.rewards[j].num,
                    };
                }
                else
                {
                    _newinfo = new TDStruct.RewardInfo()
                    {
                        type = itemType,
                        uid = RewardProxy.GetTypeId(itemType, temp.rewards[j].id),
                        num = temp.rewards[j].num,
                    };
                }
                
                _reward._list.Add(_newinfo);
            }
        }

        // Ordered by GetSortValue, then by uid ascending when the values are equal; the uid
        // difference is cast to int.
        _reward._list.Sort((a, b) =>
        {
            var av = GetSortValue(a.type);
            var bv = GetSortValue(b.type);
            if (av == bv)
                return (int)(a.uid - b.uid);
            return av - bv;
        });

        Proxy<RewardProxy>.Instance.ShowRewardPanel(_reward);
    }

    /// <summary>
    /// 从后端返回的翻牌的东西   和   从邮件返回的翻牌的东西
    /// 是两个东西，显示逻辑是一样的，这里可以做一下处理
    /// 处理成一样的
    /// </summary>
    private bool IsNeedCombine(NetProtocal.e_reward_type p_type)
    {
        // partner1, pet1 and trump1 are shown one entry per reward; every other type is merged.
        switch (p_type)
        {
            case NetProtocal.e_reward_type.partner1:
            case NetProtocal.e_reward_type.pet1:
            case NetProtocal.e_reward_type.trump1:
                return false;
            default:
                return true;
        }
    }

    private int GetSortValue(NetProtocal.e_reward_type p_type)
    {
        // Lower values sort first: gold, lingshi, partner, pet, trump, exp, goods; any other type
        // gets 100 and goes last.
        switch (p_type)
        {
            case NetProtocal.e_reward_type.gold1:
                return 1;
            case NetProtocal.e_reward_type.lingshi1:
                return 2;
            case NetProtocal.e_reward_type.partner1:
                return 3;
            case NetProtocal.e_reward_type.pet1:
                return 4;
            case NetProtocal.e_reward_type.trump1:
                return 5;
            case NetProtocal.e_reward_type.exp1:
                return 6;
            case NetProtocal.e_reward_type.goods1:
                return 7;
            default:
                return 100;
        }
    }

    /// <summary>
    /// Returns the cached list object itself, null before the first full list.
    /// </summary>
    public NetProtocal.s2c_mail_list GetCacheData()
    {
        return m_mail_cache_data;
    }

    /// <summary>
    /// Linear search returning the first mail with a matching id, or null when there is no cache or
    /// no match.
    /// </summary>
    public NetProtocal.p_mail_list GetMailData(long p_mail_id)
    {
        if (m_mail_cache_data == null)
            return null;

        for (int i = 0; i < m_mail_cache_data.mails.Count; i++)
        {
            if (m_mail_cache_data.mails[i].mail_id == p_mail_id)
                return m_mail_cache_data.mails[i];
        }
        return null;
    }

    public override void Clear()
    {
        // Until the next full list arrives, update messages are ignored and lookups return null.
        m_mail_cache_data = null;
    }
}
