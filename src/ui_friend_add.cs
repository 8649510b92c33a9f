/*
 * Lets the player type a nickname, ask whether it can be added as a friend, and send a friend
 * request once that check passes. OnDetect sends the check, with a cooldown of about one second
 * that Update counts down. The result code comes back in a ui_friend_add_refresh notification, and
 * OnRefresh sets mIsCanApply and un-grays the confirm button only on ok. Any edit to the input
 * after a passing check clears the flag again. When the panel is destroyed it sends
 * ui_friend_show_hide_lihui with true, so the main friend panel can decide again whether to show
 * its empty placeholder.
 */
using UnityEngine;
using UnityEngine.UI;
using NetProtocal;
using UnityEngine.Events;
using TMPro;
using static GlobalFunction;


class ui_friend_add : BaseUIPanel
{
    Button b_btn_sure;
    Button b_btn_cancel;
    Button b_btn_detect;
    TextMeshProUGUI b_detect_result;
    InputField b_InputField;
    Text b_input_text;

    private Image mSurBtnImage;
    /// <summary>
    /// True only between an ok check result and the next edit of the input; OnSure does nothing
    /// while it is false.
    /// </summary>
    private bool mIsCanApply = false;
    /// <summary>
    /// Seconds left before another check may be sent; OnDetect sets it to 1 and Update lowers it by
    /// the frame time.
    /// </summary>
    private float mDetectCD = 0;

    public override void SetPanlAttribite()
    {
        PanelName = this.GetType().ToString();
        IsHaveBg = true;
    }

    //注册监听事件
    public override void RegNotifacationAndHandler()
    {
        RegNotifacationAndHandler(ENotificationIDs.ui_friend_add_refresh, OnRefresh);
    }

    public override void AddComponentEvents()
    {
        Utility.AddButtonEvent(b_btn_cancel, OnClose);
        Utility.AddButtonEvent(b_btn_detect, OnDetect);
        Utility.AddButtonEvent(b_btn_sure, OnSure);
    }

    public override void OnRefreshPanel(object obj)
    {
        b_detect_result.text = string.Empty;
        mIsCanApply = false;

        // The confirm button starts grayed on every refresh and is only restored by an ok result
        // in OnRefresh.
        mSurBtnImage = b_btn_sure.GetComponent<Image>();
        if (mSurBtnImage != null)
        {
            GlobalFunction.SetImgToGray(mSurBtnImage);
        }

        // Any keystroke voids the last check, so a request can't be sent for a name other than the
        // one that passed.
        b_InputField.onValueChanged.AddListener(delegate (string content)
        {
            mIsCanApply = false;
            GlobalFunction.SetImgToGray(mSurBtnImage);
        });
    }

    public void OnRefresh(INotification notification)
    {
        var code = (NetProtocal.e_code)notification.Body;
        switch (code)
        {
            case NetProtocal.e_code.e_is_my_friend:
                b_detect_result.text = Singleton<CommonMsgConfig>.instance.GetString(98);
                break;
            case NetProtocal.e_code.e_nickname_not_exists:
                b_detect_result.text = Singleton<CommonMsgConfig>.instance.GetString(99);
                break;
            case NetProtocal.e_code.ok:
                b_detect_result.text = Singleton<CommonMsgConfig>.instance.GetString(100);
                break;
        }
        // Codes outside the three cases leave the previous text in place but still get the non-ok
        // color and leave the button disabled.
        if(code == NetProtocal.e_code.ok)
        {
            mIsCanApply = true;
            GlobalFunction.SetImgGrayToNormal(mSurBtnImage);
            b_detect_result.color = new Color(0.14f, 0.61f, 0.15f);
        }
        else
        {
            b_detect_result.color = new Color(0.88f, 0.25f, 0.26f);
        }
    }

    public void OnDetect()
    {
        if (string.IsNullOrEmpty(b_input_text.text))
        {
            ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(101));
        }
        else
        {
            if (mDetectCD <= 0)
            {
                // At 60 frames per second, Update brings this back to zero or below after about 60
                // frames; a press before that only shows a tip.
                mDetectCD = 1;
                Proxy<FriendProxy>.Instance.c2s_check_nickname_exists(b_input_text.text);
            }
            else
            {
                ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(1227));
            }
        }
    }

    public void Update()
    {
        if (mDetectCD > 0)
        {
            mDetectCD -= Time.deltaTime;
        }
    }

    public void OnSure()
    {
        if (mIsCanApply)
        {
            Proxy<FriendProxy>.Instance.c2s_friend_apply(b_input_text.text);
            ClosePanel(nameof(ui_friend_add));
        }
    }

    public void OnClose()
    {
        GlobalFunction.ClosePanel(PanelName);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();

        SendNotification(ENotificationIDs.ui_friend_show_hide_lihui, true);
    }
}
