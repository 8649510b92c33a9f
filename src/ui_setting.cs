/*
 * Runs a two-page settings panel: a base page with graphics-quality toggles, the player's name,
 * account id, head portrait and account or battle buttons, and an audio page with three volume
 * sliders and a mute toggle. OpenPanel passes a UIType as the body, and OnRefreshPanel stores it
 * and always starts on the base page. Each tab switch calls ShowUI to swap tab sprites and views,
 * then InitUI to copy current values from the proxies into the controls. Control callbacks write
 * straight into SettingProxy, and SqliteProxy.SaveSetting is called here from the close button and
 * background click. In battle, the panel's GraphicRaycaster is handed to BattleSelecControl until
 * OnDestroy clears it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;
using System.Platform;
using Battle;
/// <summary>
/// 设置界面
/// </summary>
class ui_setting : BaseUIPanel
{
    #region Enum Definition
    /// <summary>
    /// Selects which view ShowUI activates and which group of values InitUI loads into the
    /// controls.
    /// </summary>
    public enum PageType
    {
        eBase,
        eAudio,
    }

    /// <summary>
    /// Says where the panel was opened from; it arrives as the open body and is cast in
    /// OnRefreshPanel.
    /// </summary>
    public enum UIType
    {
        eMain,
        eBattle,
    }
    #endregion

    #region UI Component
    private Button b_page_picture;
    private Image b_page_picture_bg;
    private Image b_page_picture_name;

    private Button b_page_audio;
    private Image b_page_audiobg;
    private Image b_page_audio_name;

    private YYRawImage b_head_portrait;
    private TMPro.TextMeshProUGUI b_account_id;
    private Text b_name;
    private Button b_btn_switch_account;

    private Button b_btn_service;
    private Button b_closeBtn;

    private Transform b_picture_view;
    private Toggle b_tog_low;
    private Image b_tog_low_bg;
    private Toggle b_tog_middle;
    private Image b_tog_middle_bg;
    private Toggle b_tog_high;
    private Image b_tog_high_bg;
    private Button b_btn_share;
    private Button b_btn_term;
    private Button b_btn_quit_fight;

    private Transform b_audio_view;
    private Slider b_slider_music;
    private Slider b_slider_sf;
    private Slider b_slider_story;
    private Toggle b_toggle_mute;
    #endregion

    /// <summary>
    /// Set in OnRefreshPanel before its first ShowUI call, because the eBase branch of ShowUI reads
    /// it to choose between the switch-account and quit-fight buttons.
    /// </summary>
    private UIType mUIType;
    #region LifeCycle
    /// <summary>
    /// The same name serves as asset bundle and panel name; body should be a boxed UIType, since
    /// OnRefreshPanel casts it directly and a null or other body makes that cast throw.
    /// </summary>
    public static void OpenPanel(System.Action<GameObject, object> openedHandle = null, object body = null)
    {
        string uiName = "ui_setting";
        GlobalFunction.OpenPanel(uiName, new OpenPanelMsg()
        {
            Depth = 0,
            IsFullScreen = false,
            ABName = uiName,
            PanelName = uiName,
            OpenedHandle = openedHandle,
            Body = body,
            BgType = 0
        });
    }

    public override void SetPanlAttribite()
    {
        // The type name gives "ui_setting", matching the name OpenPanel uses and the name
        // OnBtnQuitFight passes to ClosePanel.
        PanelName = this.GetType().ToString();
        IsHaveBg = true;
        IsInStackAndFullScreen = false;
        IsInStack = true;
    }
    public override void RegNotifacationAndHandler()
    {
    }
    /// <summary>
    /// Closing by background click persists the settings changed through the controls, the same as
    /// the close button.
    /// </summary>
    public override void OnClickBg()
    {
        base.OnClickBg();
        Proxy<SqliteProxy>.Instance.SaveSetting();
    }
    public override void AddComponentEvents()
    {
        Utility.AddButtonEvent(b_page_picture, this.OnPageBase);
        Utility.AddButtonEvent(b_page_audio, this.OnPageAudio);
        Utility.AddButtonEvent(b_btn_service, this.OnBtnService);
        Utility.AddButtonEvent(b_btn_share, this.OnBtnShare);
        Utility.AddButtonEvent(b_btn_term, this.OnBtnTerm);
        Utility.AddButtonEvent(b_btn_switch_account, this.OnBtnSwitchAccount);
        Utility.AddButtonEvent(b_closeBtn, this.OnClosePanel);
        Utility.AddButtonEvent(b_btn_quit_fight, this.OnBtnQuitFight);

        Utility.AddToggleEvent(b_tog_low, this.OnToggleLow);
        Utility.AddToggleEvent(b_tog_middle, this.OnToggleMiddle);
        Utility.AddToggleEvent(b_tog_high, this.OnToggleHigh);
        Utility.AddToggleEvent(b_toggle_mute, this.OnToggleMute);

        b_slider_music.onValueChanged.AddListener(this.OnDragMusic);
        b_slider_sf.onValueChanged.AddListener(this.OnDragSF);
        b_slider_story.onValueChanged.AddListener(this.OnDragStory);
    }

    public override void OnRefreshPanel(object obj)
    {
        mUIType = (UIType)obj;
        // Only in battle is this panel's raycaster registered with BattleSelecControl; OnDestroy
        // sets it back to null.
        if (mUIType == UIType.eBattle)
        {
            GraphicRaycaster ray = GetComponent<GraphicRaycaster>();
            Singleton<BattleSelecControl>.instance.extraGraphicRaycaster1 = ray;
        }
        // ShowUI runs before InitUI so the base view is active and its buttons are chosen before
        // its values are filled in.
        ShowUI(PageType.eBase);
        InitUI(PageType.eBase);
    }
    #endregion

    #region View
    /// <summary>
    /// 显示界面
    /// </summary>
    /// <param name="type"></param>
    private void ShowUI(PageType type)
    {
        // The selected tab gets the "fenye1" background and the "1" name sprite while the other
        // tab gets the "2" sprites; only the eBase branch touches the battle buttons, because the
        // audio branch hides the whole picture view.
        switch (type)
        {
            case PageType.eBase:
                {
                    GlobalFunction.ChangeSprite(b_page_picture_bg, "ui_main_button_fenye1");
                    GlobalFunction.ChangeSprite(b_page_audiobg, "ui_main_button_fenye2");
                    GlobalFunction.ChangeSprite(b_page_picture_name, "ui_settings_button_jichu1");
                    GlobalFunction.ChangeSprite(b_page_audio_name, "ui_settings_button_yinliang2");
                    
                    b_picture_view.gameObject.SetActive(true);
                    b_audio_view.gameObject.SetActive(false);

                    if (mUIType == UIType.eBattle)
                    {
                        b_btn_switch_account.gameObject.SetActive(false);
                        b_btn_quit_fight.gameObject.SetActive(true);
                    }
                    else
                    {
                        b_btn_switch_account.gameObject.SetActive(true);
                        b_btn_quit_fight.gameObject.SetActive(false);
                    }
                }
                break;
            case PageType.eAudio:
                {
                    GlobalFunction.ChangeSprite(b_page_picture_bg, "ui_main_button_fenye2");
                    GlobalFunction.ChangeSprite(b_page_audiobg, "ui_main_button_fenye1");
                    GlobalFunction.ChangeSprite(b_page_picture_name, "ui_settings_button_jichu2");
                    GlobalFunction.ChangeSprite(b_page_audio_name, "ui_settings_button_yinliang1");
                    
                    b_picture_view.gameObject.SetActive(false);
                    b_audio_view.gameObject.SetActive(true);
                }
                break;
        }
    }

    /// <summary>
    /// 初始化界面
    /// </summary>
    /// <param name="type"></param>
    private void InitUI(PageType type)
    {
        switch (type)
        {
            case PageType.eBase:
                {
                    // Only the toggle matching the stored quality is turned on; a quality matching
                    // none of the three leaves every toggle unchanged.
                    if (Proxy<SettingProxy>.Instance._QualityType == SettingProxy.QualityType.eLow)
                    {
                        b_tog_low.isOn = true;
                    }
                    else if (Proxy<SettingProxy>.Instance._QualityType == SettingProxy.QualityType.eMiddle)
                    {
                        b_tog_middle.isOn = true;
                    }
                    else if (Proxy<SettingProxy>.Instance._QualityType == SettingProxy.QualityType.eHigh)
                    {
                        b_tog_high.isOn = true;
                    }
                    b_name.text = Proxy<PlayerProxy>.Instance.PlayerInfo.name;
                    b_account_id.text = Proxy<LoginProxy>.Instance.recentAccount.account;
                    // The icon path is built from the current skin's Icon value, so an icon of 101
                    // loads "headicon/101.png".
                    GlobalFunction.ChangeRawImage(b_head_portrait, string.Format("headicon/{0}.png", Proxy<PlayerProxy>.Instance.PlayerInfo.CurActorInfo.SkinCfg.Icon), false, false);
                }
                break;
            case PageType.eAudio:
                {
                    // Clamp01 keeps slider values in 0..1, so a stored 1.3 shows as 1. Setting
                    // Slider.value raises onValueChanged when it changes, so OnDragMusic then
                    // writes the clamped 1 back to SettingProxy.
                    b_slider_music.value = Mathf.Clamp01(Proxy<SettingProxy>.Instance._MusicVolume);
                    b_slider_sf.value = Mathf.Clamp01(Proxy<SettingProxy>.Instance._SFVolume);
                    b_slider_story.value = Mathf.Clamp01(Proxy<SettingProxy>.Instance._StoryVolume);
                    // Loads the stored mute flag into the toggle, so the audio page opens with the
                    // saved mute state.
                    b_toggle_mute.isOn = Proxy<SettingProxy>.Instance._IsMute;
                }
                break;
        }
    }
    #endregion

    #region Action
    /// <summary>
    /// 基础设置页面
    /// </summary>
    private void OnPageBase()
    {
        // Values are re-read on every tab switch, so each page shows the proxy's current state
        // rather than what was shown before.
        ShowUI(PageType.eBase);
        InitUI(PageType.eBase);
    }
    /// <summary>
    /// 音效方案设置页
    /// </summary>
    private void OnPageAudio()
    {
        ShowUI(PageType.eAudio);
        InitUI(PageType.eAudio);
    }

    ///<summary>
    /// 在线客服
    /// </summary>
    private void OnBtnService()
    {
        // The action goes through LoginProxy.DoNetworkAction, and its callback only shows a
        // configured tip string.
        Proxy<LoginProxy>.Instance.DoNetworkAction((object obj) =>
        {
            GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(1289));
        }, null);
    }

    /// <summary>
    /// 分享
    /// </summary>
    private void OnBtnShare()
    {
        Proxy<LoginProxy>.Instance.DoNetworkAction((object obj) =>
        {
            GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(1290));
        }, null);
    }
    /// <summary>
    /// 用户条款与隐私政策
    /// </summary>
    private void OnBtnTerm()
    {
        // Unlike the service and share buttons, this tip is shown directly without going through
        // DoNetworkAction.
        GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(1291));
    }
    private void OnBtnSwitchAccount()
    {
        // Stored player prefs are deleted before either branch runs. Once the local game has been
        // entered the proxy quits and relogs; otherwise a Logout event is posted to the platform.
        Proxy<LoginProxy>.Instance.DoNetworkAction((object obj) =>
        {
            System.Platform.PlatformWeb.Instance.DelPlayerPrefs();
            if (Proxy<LoginProxy>.Instance.IsLocalGameEntered == true)
            {
                Proxy<LoginProxy>.Instance.QuitGameAndRelogin();
            }
            else
            {
                PlatformAPI.Instance.PostEvent(APIEvent.Logout, null);
            }
        }, null);
    }
    /// <summary>
    /// 关闭面板
    /// </summary>
    private void OnClosePanel()
    {
        // Navigates back first, then saves the settings the controls have written into
        // SettingProxy.
        Singleton<ViewControl>.instance.DoBack();
        Proxy<SqliteProxy>.Instance.SaveSetting();
    }
    /// <summary>
    /// 退出战斗
    /// </summary>
    private void OnBtnQuitFight()
    {
        // Notifies the battle UI and closes this panel by name; this path makes no SaveSetting
        // call.
        GlobalFunction.SendNotification(ENotificationIDs.ui_battlemain_quit);
        GlobalFunction.ClosePanel(PanelName);
    }
    /// <summary>
    /// 画质-低
    /// </summary>
    private void OnToggleLow(Toggle toggle, bool isOn)
    {
        // Only the turn-on transition writes the quality, so the stored value comes from whichever
        // toggle was turned on; turning a toggle off just shows the unchecked sprite.
        if (isOn == true)
        {
            Proxy<SettingProxy>.Instance._QualityType = SettingProxy.QualityType.eLow;
            GlobalFunction.ChangeSprite(b_tog_low_bg, "ui_settings_button_gou");
        }
        else
        {
            GlobalFunction.ChangeSprite(b_tog_low_bg, "ui_settings_button_goudi");
        }
    }
    /// <summary>
    /// 画质-中
    /// </summary>
    private void OnToggleMiddle(Toggle toggle, bool isOn)
    {
        // Same pattern as OnToggleLow: turning on stores eMiddle and shows the checked sprite,
        // turning off only restores the unchecked sprite.
        if (isOn == true)
        {
            Proxy<SettingProxy>.Instance._QualityType = SettingProxy.QualityType.eMiddle;
            GlobalFunction.ChangeSprite(b_tog_middle_bg, "ui_settings_button_gou");
        }
        else
        {
            GlobalFunction.ChangeSprite(b_tog_middle_bg, "ui_settings_button_goudi");
        }
    }
    /// <summary>
    /// 画质-高
    /// </summary>
    private void OnToggleHigh(Toggle toggle, bool isOn)
    {
        // Same pattern for eHigh: only turning on writes the quality, turning off only swaps the
        // sprite.
        if (isOn == true)
        {
            Proxy<SettingProxy>.Instance._QualityType = SettingProxy.QualityType.eHigh;
            GlobalFunction.ChangeSprite(b_tog_high_bg, "ui_settings_button_gou");
        }
        else
        {
            GlobalFunction.ChangeSprite(b_tog_high_bg, "ui_settings_button_goudi");
        }
    }
    /// <summary>
    /// 设置背景音量
    /// </summary>
    /// <param name="value"></param>
    private void OnDragMusic(float value)
    {
        // The slider value is stored as given, with no clamping; InitUI clamps only when reading
        // values back.
        Proxy<SettingProxy>.Instance._MusicVolume = value;
    }
    /// <summary>
    /// 设置音效音量
    /// </summary>
    /// <param name="value"></param>
    private void OnDragSF(float value)
    {
        // Stores the sound-effect slider value unchanged, as OnDragMusic does for music.
        Proxy<SettingProxy>.Instance._SFVolume = value;
    }
    /// <summary>
    /// 设置语音音量
    /// </summary>
    /// <param name="value"></param>
    private void OnDragStory(float value)
    {
        // Stores the story slider value unchanged, as OnDragMusic does for music.
        Proxy<SettingProxy>.Instance._StoryVolume = value;
    }
    /// <summary>
    /// 是否静音
    /// </summary>
    private void OnToggleMute(Toggle toggle, bool isOn)
    {
        // Reads the toggle's own isOn instead of the isOn parameter.
        Proxy<SettingProxy>.Instance._IsMute = toggle.isOn;
    }
    #endregion
    public override void OnDestroy()
	{
        // Clears the raycaster whether the panel was opened in battle or from the main UI, then
        // sets LoginProxy.NeedNetwork to false.
        Singleton<BattleSelecControl>.instance.extraGraphicRaycaster1 = null;
        Proxy<LoginProxy>.Instance.NeedNetwork = false;
    }
}
