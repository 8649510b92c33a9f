/*
 * Serves as the entry panel for two PVP modes. OpenPanel sends the open request as a full-screen,
 * stacked panel through LoginProxy's network action. On refresh the panel lifts its child canvases
 * above itself, loads the portrait prefab and asks the server for the realtime PVP state. The
 * reply comes back through a notification that sets mIsEnterRealtimePvp and switches the second
 * button's image. The button handlers then check that the system is active, and for the realtime
 * mode they also check that flag and the socket connection before opening the target panel;
 * otherwise they show a tip.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using System;

class ui_pvpactive_main : BaseUIPanel
{
    private Transform b_lihui;
    private Button b_pvp1;
    private Button b_pvp2;
    private TMPro.TextMeshProUGUI b_nameTxt;
    private TMPro.TextMeshProUGUI b_dialogTxt;
    private Transform b_dianji;
    private Button b_backBtn;

    /// <summary>
    /// This starts false, so until the state reply arrives, clicking the second button shows tip
    /// 1251.
    /// </summary>
    private bool mIsEnterRealtimePvp;

    public static void OpenPanel(System.Action<GameObject, object> openedHandle = null, object body = null)
    {
        var panelName = "ui_pvpactive_main";
        var pMsg = new OpenPanelMsg
        {
            Depth = 0,
            IsFullScreen = true,
            ABName = panelName,
            PanelName = panelName,
            OpenedHandle = openedHandle,
            Body = body,
            IsInStack = true,
        };
        Proxy<LoginProxy>.Instance.DoNetworkAction(GlobalFunction.OpenPanel, pMsg);
    }

    public override void AddComponentEvents()
    {
        Utility.SetButtonEvent(b_backBtn, OnClickClose);
        Utility.SetButtonEvent(b_pvp1, OnClickPvp1);
        Utility.SetButtonEvent(b_pvp2, OnClickPvp2);
    }

    public override void RegNotifacationAndHandler()
    {
        RegNotifacationAndHandler(ENotificationIDs.ui_pvpactive_main_refresh_realtime_pvp_state, OnRefreshRealtimePvpState);
    }

    public override void OnRefreshPanel(object obj)
    {
        // The panelBg and dialog canvases are set one sorting order above the root canvas so they
        // draw on top of it.
        Singleton<ViewControl>.instance.PanelDepth += 1;
        var panelBg = transform.Find("panelBg");
        panelBg.GetComponent<Canvas>().sortingOrder = transform.GetComponent<Canvas>().sortingOrder + 1;
        var dialog = transform.Find("dialog");
        dialog.GetComponent<Canvas>().sortingOrder = transform.GetComponent<Canvas>().sortingOrder + 1;
        InitUI();

        // The answer does not come back here; it arrives later as
        // ui_pvpactive_main_refresh_realtime_pvp_state and is handled by
        // OnRefreshRealtimePvpState.
        Proxy<RealtimePvpProxy>.Instance.c2s_get_realtime_pvp_state();

        // SetGuideProgress is only called while guide group 16 is still unfinished.
        var id = 16;
        if (!Proxy<GuideProxy>.Instance.IsGuideGroupFinish(id))
        {
            Proxy<GuideProxy>.Instance.SetGuideProgress(id);
        }
    }

    public void InitUI()
    {
        OnShowLihui();

        // This re-applies the button's own sprite with the same ChangeSprite call the
        // unknown-state branch uses. A known state later restores the image through
        // SetImgGrayToNormal.
        var img = b_pvp2.GetComponent<Image>();
        if (img != null)
        {
            GlobalFunction.ChangeSprite(img, img.sprite.name, null, true);
        }
    }

    public void OnRefreshRealtimePvpState(INotification noti)
    {
        // The body must be a boxed realtime_pvp_state. Only e_state_unknown blocks entry; every
        // other state allows it.
        var newState = (NetProtocal.realtime_pvp_state)noti.Body;
        if (newState == NetProtocal.realtime_pvp_state.e_state_unknown)
        {
            mIsEnterRealtimePvp = false;
            var img = b_pvp2.GetComponent<Image>();
            if (img != null)
            {
                GlobalFunction.ChangeSprite(img, img.sprite.name, null, true);
            }
        }
        else
        {
            mIsEnterRealtimePvp = true;
            var img = b_pvp2.GetComponent<Image>();
            if (img != null)
            {
                GlobalFunction.SetImgGrayToNormal(img);
            }
        }
    }

    void OnClickPvp1()
    {
        var is_open = Proxy<SystemActiveProxy>.Instance.IsSystemActive(SystemType.e_ttjj);
        if (!is_open) 
        {
            GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(1248));
            return;
        }
        ui_arena_main.OpenPanel();
    }

    void OnClickPvp2()
    {
        var is_open = Proxy<SystemActiveProxy>.Instance.IsSystemActive(SystemType.e_qxdb);
        if (!is_open)
        {
            GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(1249));
            return;
        }
        // Entry needs three things in order: the system is active, the server state allows it, and
        // the socket is e_connected. Each failed check shows its own tip.
        if (mIsEnterRealtimePvp)
        {
            if (NSocket.GetInstance().GetStatus() == NSocket.EStatus.e_connected)
            {
                GlobalFunction.OpenPanel("ui_realtime_pvp_main");
            }
            else
            {
                GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(1250));
            }
        }
        else
        {
            GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(1251));
        }
    }

    void OnClickClose()
    {
        Proxy<LoginProxy>.Instance.CloseNetworkPanel();
        GlobalFunction.ClosePanel("ui_pvpactive_main");
    }

    void OnShowLihui()
    {
        var fileName = "c_ui_image_aya";
        // Loading is asynchronous, but the holder is activated and sorted at once, before the
        // prefab arrives.
        ResourceManager.Instance.LoadPrefabGO(fileName, fileName, OnLoadFinish, OnLoadError);
        b_lihui.gameObject.SetActive(true);
        // Giving the SortingGroup the panel canvas's sorting order makes the portrait's renderers
        // sort at the panel's level.
        b_lihui.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = GetComponent<Canvas>().sortingOrder;
    }

    void OnLoadFinish(string name, GameObject obj)
    {
        // Unity's overloaded == makes a destroyed panel compare equal to null. If the panel closed
        // before loading finished, the loaded object is destroyed instead of being parented.
        if (this != null)
        {
            ui_story.set_layer(obj, gameObject.layer);
            obj.transform.SetParent(b_lihui, false);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
            obj.transform.localScale = Vector3.one;
        }
        else
        {
            Destroy(obj);
        }
    }

    void OnLoadError(string err)
    {
        Debug.LogError(err);
    }
}
