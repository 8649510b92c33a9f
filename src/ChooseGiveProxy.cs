/*
 * Runs a choose-and-get activity. It requests the activity info and history from the server and
 * caches both replies. On the info reply it opens the "ui_deseno_give" panel, or shows an expired
 * message once server time is past end_time. It also sends the player's choice. Init registers the
 * three reply handlers, observes mail opening and loads a saved timestamp stored locally with
 * protobuf under the key "choose_give". ShowTips uses that timestamp to show a reminder at most
 * once per calendar day number. The reminder is triggered by an unread mail with base id 6 or by
 * CheckTips when the cached info has is_email_send set to 1.
 */
using NetProtocal;
using System;
using UnityEngine;

class ChooseGiveProxy : Proxy<ChooseGiveProxy>
{
    private s2c_get_choose_get_info m_choose_info = null;
    private s2c_get_choose_get_history m_choose_history = null;

    /// <summary>
    /// Local save record; protobuf field 1 holds the server time at which the reminder was last
    /// shown, 0 meaning never.
    /// </summary>
    [SerializeField]
    [ProtoBuf.ProtoContract]
    private class ChooseGiveData
    {
        [ProtoBuf.ProtoMember(1)]
        public int _time;
        public ChooseGiveData()
        {
            _time = 0;
        }
    }
    private ChooseGiveData m_tips_day = null;
    public ChooseGiveProxy()
    {
    }

    public override void Init()
    {
        RegisterNetMsg<s2c_get_choose_get_info>(serviceNo.s2c_get_choose_get_info, s2c_get_choose_get_info);
        RegisterNetMsg<s2c_get_choose_get_history>(serviceNo.s2c_get_choose_get_history, s2c_get_choose_get_history);
        RegisterNetMsg<s2c_choose_get_choose>(serviceNo.s2c_choose_get_choose, s2c_choose_get_choose);

        Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.ui_mail_opened, OnMailOpen);

        ReadDayTips();
    }

    public override void Clear()
    {
        m_choose_info = null;
        m_choose_history = null;
        // m_tips_day is not reset here, so the once-per-day record survives Clear.
        base.Clear();
    }

    private void OnMailOpen(INotification noti)
    {
        s2c_mail_list mailInfo = Proxy<MailProxy>.Instance.GetCacheData();
        if (mailInfo == null)
            return;
        foreach (var mail in mailInfo.mails)
        {
            // ShowTips may run once per matching mail, but after the first call the same-day check
            // returns early.
            if (mail.mail_base_id == 6 && mail.read_state == 0)
                ShowTips();
        }
    }

    #region c2s
    public void c2s_get_choose_get_info()
    {
        Debug.Log("######## c2s_get_choose_get_info");
        c2s_get_choose_get_info c2s = new c2s_get_choose_get_info();
        NSocket.GetInstance().SendData(serviceNo.c2s_get_choose_get_info, c2s);
    }
    private void s2c_get_choose_get_info(s2c_get_choose_get_info s2c)
    {
        Debug.Log("######## s2c_get_choose_get_info");
        m_choose_info = s2c;
        // Past end_time, message 1093 is shown instead of opening the panel; the reply is cached
        // either way.
        if (Singleton<TimerManager>.instance.GetServerTime() > m_choose_info.end_time)
        {
            GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(1093));
        }
        else
        {
            GlobalFunction.OpenPanel("ui_deseno_give");
        }
    }

    public void c2s_get_choose_get_history()
    {
        Debug.Log("######## c2s_get_choose_get_history");
        c2s_get_choose_get_history c2s = new c2s_get_choose_get_history();
        NSocket.GetInstance().SendData(serviceNo.c2s_get_choose_get_history, c2s);
    }

    private void s2c_get_choose_get_history(s2c_get_choose_get_history s2c)
    {
        Debug.Log("######## s2c_get_choose_get_info");
        m_choose_history = s2c;
        GlobalFunction.SendNotification(ENotificationIDs.ui_recod_refresh);
    }

    public void c2s_choose_get_choose(int p_pos)
    {
        Debug.Log("######## c2s_choose_get_choose");
        c2s_choose_get_choose c2s = new c2s_choose_get_choose();
        c2s.choose = p_pos;
        NSocket.GetInstance().SendData(serviceNo.c2s_choose_get_choose, c2s);
    }

    private void s2c_choose_get_choose(s2c_choose_get_choose s2c)
    {
        Debug.Log("######## s2c_choose_get_choose");
        if(s2c.code != e_code.ok)
        {
            ErrorMsg.ShowErrMsg(s2c.code);
            // A successful choice has no further handling here.
            return;
        }
    }

    #endregion

    public int GetActiveReaminTime()
    {
        if(m_choose_info == null)
        {
            return 0;
        }
        // Returns end_time exactly as received; no current time is subtracted.
        return m_choose_info.end_time;
    }

    public int GetTodayReaminTime()
    {
        if(m_choose_info == null)
        {
            return 0;
        }
        return m_choose_info.t_end_time;
    }

    public int GetCurectChoose()
    {
        if (m_choose_info == null)
        {
            return 0;
        }
        return m_choose_info.choose;
    }

    public int GetCurectDay()
    {
        if (m_choose_info == null)
        {
            return 0;
        }
        return m_choose_info.day;
    }

    public s2c_get_choose_get_history GetChooseHistory()
    {
        return m_choose_history;
    }

    public void CheckTips()
    {
        // Reads m_choose_info without a null check, so it must follow an info reply.
        if(m_choose_info.is_email_send == 1)
        {
            ShowTips();
        }
    }

    private void ShowTips()
    {
        if (m_tips_day == null)
            return;
        // A stored _time of 0 skips the comparison, so the first reminder always shows.
        if (m_tips_day._time != 0)
        {
            DateTime dt = GlobalFunction.GetDateTime(m_tips_day._time);
            // Only the Day property is compared, e.g. saved and current times both on day 14 means
            // the reminder is skipped.
            if (GlobalFunction.GetDateTime(Singleton<TimerManager>.instance.GetServerTime()).Day == dt.Day)
                return;
        }
        // The new time is saved before the tip shows, so a restart the same day does not repeat
        // it.
        m_tips_day._time = Singleton<TimerManager>.instance.GetServerTime();
        Tools.SaveLocal.ProtoBufSerialize(m_tips_day, "choose_give");
        GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(1094));
    }

    private void ReadDayTips()
    {
        m_tips_day = Tools.SaveLocal.ProtoBufDeserialize<ChooseGiveData>("choose_give");
        // A null result falls back to a fresh record with _time 0.
        if (m_tips_day == null)
        {
            m_tips_day = new ChooseGiveData();
            m_tips_day._time = 0;
        }
    }
}
