/*
 * Hub panel that lists dungeon types and opens the choose panel for the selected type. OpenPanel
 * runs inside LoginProxy.DoNetworkAction: it loads cached dungeon data, requests fresh info from
 * the server and then opens this panel full-screen on the stack. Each type button, and any
 * ui_dungeon_refresh notification carrying a DungeonType, goes through OpenPanelByType. That
 * method checks the type's open and end times against server time before sending OPEN_PANEL for
 * ui_dungeon_choose.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

class ui_dungeon : BaseUIPanel
{
    private Button b_close;
    private Button b_jing_yan;
    private Button b_ling_jie;
    private Button b_fa_bao;
    private Button b_yuan_shu;

    public static void OpenPanel(Action<GameObject, object> openedHandle = null, object body = null)
    {
        string name = "ui_dungeon";
        OpenPanelMsg param = new OpenPanelMsg()
        {
            Depth = 0,
            IsFullScreen = true,
            ABName = name,
            PanelName = name,
            OpenedHandle = openedHandle,
            Body = body,
            IsInStack = true
        };

        // The load, the request and the open all happen only when DoNetworkAction invokes this
        // callback, and local data is read before the request is sent.
        Proxy<LoginProxy>.Instance.DoNetworkAction((object obj) =>
        {
            Proxy<DungeonProxy>.Instance.ReadData2Local();
            Proxy<DungeonProxy>.Instance.c2s_get_dungeon_info();

            GlobalFunction.OpenPanel(param);
        });
    }

    public override void RegNotifacationAndHandler()
    {
        RegNotifacationAndHandler(ENotificationIDs.ui_dungeon_refresh, OnDungeonRefresh);
        // ALL_INFO_UPDATE makes OnReconnect request dungeon info again.
        RegNotifacationAndHandler(ENotificationIDs.ALL_INFO_UPDATE, OnReconnect);
    }

    public override void AddComponentEvents()
    {
        Utility.AddButtonEvent(b_close, OnClickClose);
        // Buttons and handlers are not in field order: b_yuan_shu maps to OnClick3 (e_yuan_shu_di)
        // and b_fa_bao maps to OnClick4 (e_fa_bao).
        Utility.AddButtonEvent(b_jing_yan, OnClick1);
        Utility.AddButtonEvent(b_ling_jie, OnClick2);
        Utility.AddButtonEvent(b_yuan_shu, OnClick3);
        Utility.AddButtonEvent(b_fa_bao, OnClick4);
    }

    public override void OnRefreshPanel(object obj)
    {
        //进入副本界面，标记新手引导
        int sub_id = 15;
        // Progress for guide group 15 is set only while that group is unfinished.
        if (!Proxy<GuideProxy>.Instance.IsGuideGroupFinish(sub_id))
            Proxy<GuideProxy>.Instance.SetGuideProgress(sub_id);

        // The notification is sent two frames after the refresh rather than immediately.
        TimerManager.instance.AddFrameTimerAction(2, (object a) =>
        {
            GlobalFunction.SendNotification(ENotificationIDs.guide_sub_anima_end, "ui_dungeon_anima");
        }, null, false);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    void OnEnable()
    {
        GlobalFunction.SendNotification(ENotificationIDs.ui_dungeon_enable, null);
    }

    void OnDungeonRefresh(INotification noti)
    {
        // The body must be a DungeonType, or the cast fails.
        DungeonType dungeon_type = (DungeonType)noti.Body;
        OpenPanelByType(dungeon_type);
    }

    void OnReconnect(INotification notification)
    {
        Proxy<DungeonProxy>.Instance.c2s_get_dungeon_info();
    }

    void OnClickClose()
    {
        // The network panel is closed before navigating back.
        Proxy<LoginProxy>.Instance.CloseNetworkPanel();
        ViewControl.instance.DoBack();
    }

    public override void OnRestoreUI()
    {
        Proxy<LoginProxy>.Instance.NeedNetwork = true;
    }

    void OnClick1()
    {
        OpenPanelByType(DungeonType.e_jing_yan);
    }
    void OnClick2()
    {
        OpenPanelByType(DungeonType.e_ling_jie);
    }
    void OnClick3()
    {
        OpenPanelByType(DungeonType.e_yuan_shu_di);
    }
    void OnClick4()
    {
        OpenPanelByType(DungeonType.e_fa_bao);
    }

    void OpenPanelByType(DungeonType p_dungeon_type)
    {
        var data = Proxy<DungeonProxy>.Instance.GetDungeonInfo(p_dungeon_type);
        // A type with no info does nothing, and no tip is shown.
        if (data == null)
        {
            return;
        }
        int server_time = TimerManager.instance.GetServerTime();
        // With open_time 100 and end_time 200, a server time of 50 shows tip 85 and stops, 150
        // opens the panel directly, and 250 requests a fresh time for the type and still opens the
        // panel.
        if (server_time < data.time.open_time)
        {
            GlobalFunction.ShowTipsWords(CommonMsgConfig.instance.GetString(85));
            return;
        }
        if (server_time >= data.time.end_time)
        {
            Proxy<DungeonProxy>.Instance.c2s_get_dungeon_time((int)p_dungeon_type);
        }

        GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL, new OpenPanelMsg(nameof(ui_dungeon_choose), true, null, p_dungeon_type));
    }
}
