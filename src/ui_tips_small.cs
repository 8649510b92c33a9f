/*
 * Small tips panel showing a title and content at a given position, sized to its text. A
 * ui_tips_small_delay_close notification closes it after 0.5, and refreshing the panel cancels
 * that pending close so it stays open.
 */
using UnityEngine;
using UnityEngine.UI;
using TDStruct;
using TMPro;

internal class ui_tips_small : BaseUIPanel
{
    public class TipsSmallInfo {
        public string title;
        public string content;
        public Vector2 pos;
    }

    Image b_bg;
    TextMeshProUGUI b_titleTxt;
    TextMeshProUGUI b_contextTxt;

    int timer;

    public override void AddComponentEvents()
    {
       
    }

    public override void RegNotifacationAndHandler()
    {
        RegNotifacationAndHandler(ENotificationIDs.ui_tips_small_delay_close,OnDelayClose);
    }

    /// <summary>
    /// Schedules the close and keeps the timer id so a refresh can cancel it.
    /// </summary>
    void OnDelayClose(INotification notification)
    {        
        timer = Singleton<TimerManager>.instance.AddTimerAction(0.5f, OnTimer,null);
    }

    void OnTimer(object obj)
    {
        GlobalFunction.ClosePanel("ui_tips_small");
    }

    public override void OnRefreshPanel(object obj)
    {
        // Cancels a pending delayed close from an earlier delay-close notification.
        if (timer > 0) {
            Singleton<TimerManager>.instance.RemoveTimer(timer);
            timer = 0;
        }

        TipsSmallInfo info = obj as TipsSmallInfo;
        b_titleTxt.text = info.title;
        
        b_contextTxt.text = info.content;
        Vector2 size = b_bg.GetComponent<RectTransform>().sizeDelta;
        // The background height is the content's preferred height plus 80, and it is then moved to
        // info.pos.
        size.y = 80 + b_contextTxt.preferredHeight;
        b_bg.GetComponent<RectTransform>().sizeDelta = size;
        b_bg.GetComponent<RectTransform>().anchoredPosition = info.pos;
    }

    /// <summary>
    /// 点击取消按钮
    /// </summary>
    void OnExitBtnClicked()
    {
        GlobalFunction.ClosePanel("ui_messagebox");
    }
}
