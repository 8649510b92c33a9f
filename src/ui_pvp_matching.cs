/*
 * Shows a two-sided matching screen with a name, a progress bar and a disconnect countdown for
 * each side. A CMatchData object arrives through OnRefreshPanel or the refresh notification and is
 * kept in m_match_data. That object is shared with the notification handlers and the one-second
 * loop timer, which all change it in place. SetPanelData copies it into the widgets and restarts
 * the timer whenever either side still has seconds left. OnDestroy removes the timer so it stops
 * firing after the panel is gone.
 */
using Battle;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

class ui_pvp_matching : BaseUIPanel
{
    private UnityEngine.UI.Button b_bg;
    private YYRawImage b_bg1;
    private TMPro.TextMeshProUGUI b_left;
    private Image b_left_bar_bottom;
    private Image b_left_bar_top;
    private TMPro.TextMeshProUGUI b_left_disconect;
    private TMPro.TextMeshProUGUI b_right;
    private Image b_right_bar_bottom;
    private Image b_right_bar_top;
    private TMPro.TextMeshProUGUI b_right_disconect;
    private CMatchData m_match_data;
    private int m_start_wait_time;
    /// <summary>
    /// Zero means no timer has been added, so StopTimer has nothing to remove.
    /// </summary>
    private int m_timer_id;

    /// <summary>
    /// Remaining times are whole seconds that the panel counts down itself. Progress values are
    /// written straight into Image.fillAmount.
    /// </summary>
    public class CMatchData
    {
        public int wait_max_time;

        public string _left_name;
        public bool _left_disconect;
        public int _left_remain_time;
        public float _left_progress_value;

        public string _right_name;
        public bool _right_disconect;
        public int _right_remain_time;
        public float _right_progress_value;
    };

    public override void SetPanlAttribite()
    {
        PanelName = GetType().ToString();
    }

    public override void RegNotifacationAndHandler()
    {
        RegNotifacationAndHandler(ENotificationIDs.ui_pvp_match_refresh, OnMatchRefresh);
        RegNotifacationAndHandler(ENotificationIDs.ui_pvp_match_left_bar, OnMatchLeftBar);
        RegNotifacationAndHandler(ENotificationIDs.ui_pvp_match_right_bar, OnMatchRightBar);
        RegNotifacationAndHandler(ENotificationIDs.ui_pvp_match_online, onMatchOnline);
        RegNotifacationAndHandler(ENotificationIDs.ui_pvp_match_offline, onMatchOffline);
    }

    public override void AddComponentEvents()
    {
        Utility.AddButtonEvent(b_bg, OnClickClose);
    }

    public override void OnRefreshPanel(object obj)
    {
        // If obj is not a CMatchData, `as` yields null, and SetPanelData then returns without
        // touching any widget.
        m_match_data = obj as CMatchData;

        // The background texture loads asynchronously, and its object is only activated once the
        // callback gets a non-null image.
        GlobalFunction.ChangeRawImage(b_bg1, "bg/ui_background_1.png", (RawImage a) =>
        {
            if (a != null)
            {
                a.gameObject.SetActive(true);
            }
        });


        SetPanelData();
    }

    public override void OnDestroy()
    {
        StopTimer();
        base.OnDestroy();
    }

    private void OnMatchRefresh(INotification notification)
    {
        m_match_data = notification.Body as CMatchData;
        SetPanelData();
    }

    private void OnMatchLeftBar(INotification noti)
    {
        // The body must be a boxed float, because unboxing any other type throws. Only the bar
        // changes here; m_match_data keeps its old progress, so the next SetPanelData puts the
        // stored value back.
        float new_value = (float)noti.Body;

        b_left_bar_top.fillAmount = new_value;
    }

    private void OnMatchRightBar(INotification noti)
    {
        float new_value = (float)noti.Body;

        b_right_bar_top.fillAmount = new_value;
    }

    private void onMatchOnline(INotification noti)
    {
        // Setting the remaining time to zero also stops the timer from counting down the right
        // side.
        m_match_data._right_remain_time = 0;
        m_match_data._right_disconect = false;

        SetPanelData();
    }

    private void onMatchOffline(INotification noti)
    {
        // The body must be a boxed int. Dividing by 1000 gives whole seconds, truncated: 15000
        // becomes 15 and 1500 becomes 1.
        float offline_time = (int)noti.Body;
        Debug.LogWarning("onMatchOffline ---- waitTime:" + offline_time);
        m_match_data._right_remain_time = (int)offline_time / 1000;
        m_match_data._right_disconect = true;
        SetPanelData();
    }
   
    private void SetPanelData()
    {
        if (m_match_data == null) { return; }

        b_left.text = m_match_data._left_name;
        b_left_disconect.gameObject.SetActive(m_match_data._left_disconect);
        // This first text uses messages 1255/1256, while the ticking text in TimerPanel uses
        // 1257/1258.
        b_left_disconect.text = string.Format(Singleton<CommonMsgConfig>.instance.GetString(1255), GlobalFunction.GetSecondString10(m_match_data._left_remain_time));
        b_left_bar_top.fillAmount = m_match_data._left_progress_value;

        b_right.text = m_match_data._right_name;
        b_right_disconect.gameObject.SetActive(m_match_data._right_disconect);
        b_right_disconect.text = string.Format(Singleton<CommonMsgConfig>.instance.GetString(1256), GlobalFunction.GetSecondString10(m_match_data._right_remain_time));
        b_right_bar_top.fillAmount = m_match_data._right_progress_value;

        // StopTimer runs before a new timer is added so two loop timers never stack up, which
        // would subtract two seconds per tick.
        if (m_match_data._left_remain_time > 0 || m_match_data._right_remain_time > 0)
        {
            StopTimer();
            TimerPanel();
        }
    }

    private void TimerPanel()
    {
        // Every second, each positive remaining time drops by one and its label is rewritten. Once
        // both reach zero the loop keeps firing but changes nothing until StopTimer removes it.
        m_timer_id = Singleton<TimerManager>.instance.AddLoopTimerAction(1.0f, (object a) =>
        {
            if (m_match_data == null) { return; }
            if (m_match_data._left_remain_time > 0)
            {
                m_match_data._left_remain_time--;
                b_left_disconect.text = string.Format(Singleton<CommonMsgConfig>.instance.GetString(1257), GlobalFunction.GetSecondString10(m_match_data._left_remain_time));
            }
            if (m_match_data._right_remain_time > 0)
            {
                m_match_data._right_remain_time--;
                b_right_disconect.text = string.Format(Singleton<CommonMsgConfig>.instance.GetString(1258), GlobalFunction.GetSecondString10(m_match_data._right_remain_time));
            }

        });
    }

    private void StopTimer() {
        if (m_timer_id != 0)
        {
            Singleton<TimerManager>.instance.RemoveTimer(m_timer_id);
        }
    }

    void OnClickClose()
    {
    }
}
