/*
 * Drives the main HUD panel, which shows either a home layout or an in-PVE layout chosen by the
 * body passed when the panel opens. On refresh it lays out the visible widgets by mode, then hides
 * buttons for systems the SystemActiveProxy reports as closed, rebuilds the icon menu from
 * MainMenuProxy.m_items, fills in the player's level, experience, name and head icon, and
 * refreshes red dots. After that, notifications keep it current: task, red-point, area,
 * branch-task and menu-list updates each redraw only their own part. The collapsible icon menu and
 * the right-side branch/trial drawer each keep their own open state: the menu's flag lives on
 * MainMenuProxy, and the drawer's is a local tab number. While the menu is open, a per-frame timer
 * watches for a click outside it and then closes it.
 */
using Assets.Game.Proxy;
using Assets.Game.Proxy.MainMenu;
using DG.Tweening;
using Game.PVE;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

internal class ui_main_menu : BaseUIPanel
{
    /// <summary>
    /// Full-screen click catcher behind the menu; clicking it closes the icon menu and the "more"
    /// panel if they are open.
    /// </summary>
    private Button b_menu_bg;
    private Transform b_top_right;
    private Image b_menubg1;
    private Button b_menu;
    private Image b_red_menu;
    private Button b_menubg3;
    private Image b_menubg2;
    private Button b_menuback;
    /// <summary>
    /// Container for the menu_item instances built by CreateMenuList; SetMenuRedPoint assumes each
    /// child carries a menu_item.
    /// </summary>
    private GridLayoutGroup b_menu_Grid;
    private Image b_mainback;
    private Transform b_top_left;
    private Image b_exp;
    private Text b_max;
    private Text b_name;
    private Transform b_head;
    private YYRawImage b_icon;
    private Transform b_setting;
    private TextMeshProUGUI b_lv;
    private TextMeshProUGUI b_per;
    private Image b_lvpvebg;
    private Text b_lvpve;
    private Button b_mail_btn;
    private Image b_red_mail;
    private Transform b_bottom_left;
    private Button b_voice;
    private InputField b_talk;
    /// <summary>
    /// Text source for OnClickSend; its contents are sent as a world chat message.
    /// </summary>
    private InputField b_gmIpt;
    private Button b_send;
    private Transform b_taskbg;
    private Transform b_bottom_right;
    private Button b_task;
    private TextMeshProUGUI b_taskTxt;
    private Image b_red_task;
    private Image b_not_here;
    private Transform b_center;
    private Button b_choose_give;
    private Image b_red_give;
    private Image b_Image2;
    private Image b_Image3;
    private Button b_dungeon;
    private Image b_sign_in;
    private Image b_red_sign;
    private Image b_areascene;
    private TextMeshProUGUI b_areaName;
    private TextMeshProUGUI b_sceneName;
    private Transform b_right;
    private Button b_brightImage;
    private Transform b_sv;
    private ScrollRect b_ScrollView1;
    private Transform b_branch_Grid;
    private ScrollRect b_ScrollView2;
    private GridLayoutGroup b_trial_Grid;
    private Image b_branch_task_bg;
    private Image b_trial_bg;
    private Button b_branch_task;
    private Button b_trial;
    private Button b_back;
    private Button b_worldmap;
    private branch_task b_t_branch_task;
    private trial_item b_t_trial_item;
    private menu_item b_t_menu_item;
    /// <summary>
    /// Screen position of the last press release seen by WaitMenuAnyClick, tested against the
    /// menu's rectangles to decide whether the click landed outside.
    /// </summary>
    private Vector2 m_menu_pos = Vector2.zero;

    /// <summary>
    /// Current layout mode; set in OnRefreshPanel and reused by OnMainMenuUpdateMenuList and
    /// UpdateAreaSceneInfo.
    /// </summary>
    private UIType mUIType;
    /// <summary>
    /// Layout modes: ePVE shows the travel, task, world-map and right drawer widgets, and eMain
    /// shows the center block only.
    /// </summary>
    public enum UIType
    {
        ePVE,
        eMain,
    }

    /// 打开界面
    public static void OpenPanel(Action<GameObject, object> openedHandle = null, object body = null)
    {
        string str = "ui_main_menu";
        OpenPanelMsg msg = new OpenPanelMsg();
        msg.Depth = -3;
        msg.IsFullScreen = true;
        msg.ABName = str;
        msg.PanelName = str;
        msg.OpenedHandle = openedHandle;
        msg.Body = body;
        msg.BgType = UI_BG_TYPE.eNull;
        GlobalFunction.OpenPanel(str, msg);
    }
    /// <summary>
    /// Static, so the last chapter reported through UpdatePveChapterID survives a rebuilt panel and
    /// is shown again by OnRefreshPanel.
    /// </summary>
    static int mCurPveChapterID = 0;
    int mJuanZhouTimerID = 0;

    /// <summary>
    /// Re-enabling the panel refreshes the player block and makes the guide wait until the intro
    /// clip has finished before continuing.
    /// </summary>
    private void OnEnable()
    {
        OnMainMenuUpdate(null);
        Animation anim = this.GetComponent<Animation>();
        Proxy<GuideProxy>.Instance.WaitAnimationFinish(anim, "ui_main_menu_in");
    }

    public override void SetPanlAttribite()
    {
        this.ETopUIType = CommonTopUIType.E_Common_1;
        this.mPanelType = PanelType.e_main;
    }
    public override void RegNotifacationAndHandler()
    {
        RegNotifacationAndHandler(ENotificationIDs.ui_task_main_thread_update, OnMainTaskUpdate);
        RegNotifacationAndHandler(ENotificationIDs.ui_main_menu_update, OnMainMenuUpdate);
        RegNotifacationAndHandler(ENotificationIDs.ui_main_menu_update_area_info, OnAreaSceneInfoUpdate);
        RegNotifacationAndHandler(ENotificationIDs.ui_main_menu_update_branch_info, OnBranchTaskInfoRefresh);
        RegNotifacationAndHandler(ENotificationIDs.ui_main_menu_update_menu_list, OnMainMenuUpdateMenuList);
        RegNotifacationAndHandler(ENotificationIDs.ALL_INFO_UPDATE, this.OnMainMenuUpdate);
        RegNotifacationAndHandler(ENotificationIDs.GO_TO_MAIN_MENU, this.OnGotoMainMenu);
        RegNotifacationAndHandler(ENotificationIDs.ui_main_menu_enter_anima, OnMainMenuAnimation);
        RegNotifacationAndHandler(ENotificationIDs.ui_red_info, OnRefreshRed);
        RegNotifacationAndHandler(ENotificationIDs.player_attachment_enter, OnAttachmentEnter);
        RegNotifacationAndHandler(ENotificationIDs.player_attachment_leave, OnAttachmentLeave);
        RegNotifacationAndHandler(ENotificationIDs.guide_sub_click_menu, OnClickMenu);
    }
    public override void AddComponentEvents()
    {
        Utility.AddButtonEvent(b_menu_bg, OnClickMenuBg);
        Utility.AddButtonEvent(b_menu, OnClickMenu);
        Utility.AddButtonEvent(b_voice, OnClickVoice);
        Utility.AddButtonEvent(b_send, OnClickSend);
        Utility.AddButtonEvent(b_menuback, OnClickMenu);
        Utility.AddButtonEvent(b_menubg3, OnClickMenuBg);
        Utility.AddButtonEvent(b_back, OnClickBack);
        Utility.AddButtonEvent(b_worldmap, OnClickWorldMap);

        //13主界面
        Utility.AddButtonEvent(b_mail_btn, OnClickMailBtn);
        Utility.AddButtonEvent(b_task, OnClickTaskNewsBtn);
        Utility.AddButtonEvent(b_brightImage, OnClickIcon);
        Utility.AddButtonEvent(b_branch_task, OnClickBranchTask);
        Utility.AddButtonEvent(b_trial, OnClickTrial);
        Utility.SetButtonEvent(b_setting.gameObject, OnClickHead);
        Utility.AddButtonEvent(b_choose_give, OnClickChooseGive);
    }

    /// <summary>
    /// Resets the menu to its closed state before laying out, so a reopened panel never starts with
    /// the menu expanded. ShowObjByUIType must run before SystemActiveLogic, because the latter
    /// only hides widgets that are currently active.
    /// </summary>
    public override void OnRefreshPanel(object obj)
    {
        Proxy<MainMenuProxy>.Instance.b_menu_open = false;
        if (obj != null)
        {
            // The body must be a boxed UIType; any other non-null type makes this cast throw.
            mUIType = (UIType)obj;
        }
        else
        {
            mUIType = UIType.eMain;
        }
        ShowObjByUIType(mUIType);
        this.b_menu_bg.gameObject.SetActive(false);
        this.b_menu_Grid.gameObject.SetActive(false);
        this.b_menu.gameObject.SetActive(true);
        this.b_menubg2.gameObject.SetActive(false);
        this.b_menubg3.gameObject.SetActive(false);
        SystemActiveLogic();
        CreateMenuList();
        SetPlayerInfo();
        OnRefreshRed(null);
        // Uses the static chapter id because the area notification may have arrived while this
        // panel did not exist.
        UpdateAreaSceneInfo(mCurPveChapterID);
        Singleton<ViewControl>.instance.RestoreUI();
        Animation anim = this.GetComponent<Animation>();
        Proxy<GuideProxy>.Instance.WaitAnimationFinish(anim, "ui_main_menu_in");
    }
    /// <summary>
    /// Closes the defence panel that ePVE mode opens and removes the menu watch timer, which would
    /// otherwise keep running after the panel is gone.
    /// </summary>
    public override void OnDestroy()
    {
        GlobalFunction.ClosePanel("ui_pvefangwei");
        ReSetWaitMenuTime();
        base.OnDestroy();
    }

    /// 返回主界面
    private void OnClickBack()
    {
        // Blocks further clicks briefly so the scene load is not triggered twice.
        Utility.AvoidClick();
        GlobalFunction.ClosePanel("ui_main_menu");
        //关闭剧情
        if (Proxy<GameStoryProxy>.Instance.is_story_playing)
        {
            GlobalFunction.ClosePanel("ui_story");
            Proxy<GameStoryProxy>.Instance.EndStory();
        }
        //关闭自动巡航
        PVEManager.Instance.PlayerTraveller.Stop();
        Game.MainMenuScene.MainMenuSceneManager.Instance.LoadMainMenuScene();
    }

    /// <summary>
    /// Handles clicks on the backgrounds: closes whichever of the icon menu and the "more" panel is
    /// open, then always broadcasts the pvp-global-open notification.
    /// </summary>
    private void OnClickMenuBg()
    {
        Debug.Log("OnClickMenuBg");
        if (Proxy<MainMenuProxy>.Instance.b_menu_open)
        {
            OnClickMenu();
        }
        if (Proxy<MainMenuProxy>.Instance.m_more_open)
        {
            OnClickMore();
        }
        GlobalFunction.SendNotification(ENotificationIDs.ui_pvp_global_open);
    }

    /// 菜单
    private void OnClickMenu()
    {
        Debug.Log("OnClickMenu");
        if (Proxy<MainMenuProxy>.Instance.b_menu_open)
        {
            Proxy<MainMenuProxy>.Instance.b_menu_open = false;
            this.b_menu.gameObject.SetActive(true);
            this.b_menubg2.gameObject.SetActive(false);
            this.b_menubg3.gameObject.SetActive(false);
            this.b_menu_Grid.gameObject.SetActive(false);
            this.b_menubg2.gameObject.SetActive(false);
            this.b_menubg2.gameObject.SetActive(false);
        }
        else
        {
            Proxy<MainMenuProxy>.Instance.b_menu_open = true;
            this.b_menu.gameObject.SetActive(false);
            this.b_menubg2.gameObject.SetActive(true);
            this.b_menubg3.gameObject.SetActive(true);
            this.b_menu_Grid.gameObject.SetActive(true);
            this.b_menubg2.gameObject.SetActive(true);
            this.b_menubg2.gameObject.SetActive(true);
            RectTransform rect1 = b_menubg2.transform as RectTransform;
            Vector2 ss = rect1.sizeDelta;
            // Width grows 75 per visible icon plus 40 of padding; with 6 icons the backdrop
            // becomes 75*6+40 = 490 wide.
            ss.x = 75 * m_menu_count + 40;
            rect1.sizeDelta = ss;
            //延迟1帧，切换为箭头的方向，
            Singleton<TimerManager>.instance.AddFrameTimerAction(1, (a) =>
            {
                GlobalFunction.SendNotification(ENotificationIDs.guide_sub_anima_end, "ui_main_juanzhou1");
                WaitMenuAnyClick();
            });
        }
    }

    /// <summary>
    /// Number of icons actually placed by CreateMenuList, after closed systems are filtered out;
    /// drives the menu backdrop width.
    /// </summary>
    int m_menu_count = 0;

    /// 聊天
    private void OnClickVoice()
    {
        Debug.Log("OnClickVice");
    }

    /// 更多
    private void OnClickMore()
    {
        Debug.Log("OnClickMore");
        Animation anim = this.GetComponent<Animation>();
        if (Proxy<MainMenuProxy>.Instance.m_more_open)
        {
            anim.Play("ui_main_gengduo2");
            Proxy<MainMenuProxy>.Instance.m_more_open = false;
        }
        else
        {
            anim.Play("ui_main_gengduo1");
            Proxy<MainMenuProxy>.Instance.m_more_open = true;
        }
    }

    /// 都市
    private void OnClickCity()
    {
        Debug.Log("OnClickCity");
        GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(1175));
    }

    /// 隐藏副本层
    private void OnClickTrialHide()
    {
    }

    /// 发送
    private void OnClickSend()
    {
        // Empty input sends nothing and keeps the field as is.
        if (b_gmIpt.text == string.Empty)
        {
            return;
        }
        Debug.Log(string.Format(Singleton<CommonMsgConfig>.instance.GetString(1176), b_gmIpt.text));
        // Builds and sends a world chat request with the raw input text, shows a tip with the same
        // text and clears the field after sending.
        NetProtocal.c2s_world_chat protocal = new NetProtocal.c2s_world_chat();
        protocal.content = this.b_gmIpt.text;
        NSocket.GetInstance().SendData(NetProtocal.serviceNo.c2s_world_chat, protocal);
        GlobalFunction.ShowTipsWords(string.Format(Singleton<CommonMsgConfig>.instance.GetString(1177), this.b_gmIpt.text));
        b_gmIpt.text = string.Empty;
    }
    /// 菜单的点击
    public class menu_item : MonoBehaviour
    {
        public Button b_item_bt;
        public Image b_item;
        public Image b_red_point;
        public int m_index;
        public Assets.Game.Proxy.MainMenu.MainMenuType _type;
    }

    /// <summary>
    /// 菜单点击
    /// </summary>
    /// <param name="p_bt"></param>
    private void OnClickMenuItem(Button p_bt)
    {
        if (p_bt == null)
        {
            return;
        }
        menu_item item = p_bt.transform.parent.GetComponent<ui_main_menu.menu_item>();
        if (item == null)
        {
            return;
        }
        // Indexes m_items with the stored m_index, so the grid must be rebuilt (CreateMenuList)
        // whenever m_items changes for the two to stay aligned.
        MainMenuData data = Proxy<MainMenuProxy>.Instance.m_items[item.m_index];
        if (data == null)
        {
            return;
        }
        DoOpenUI(data._type);
    }
    /// <summary>
    /// 菜单点击
    /// </summary>
    private void DoOpenUI(MainMenuType p_type)
    {
        switch (p_type)
        {
            case Assets.Game.Proxy.MainMenu.MainMenuType.E_Player:
                ui_role.OpenPanel(null, RolePanelType.E_Role);
                break;
            case Assets.Game.Proxy.MainMenu.MainMenuType.E_Partner:
                ui_partner.OpenPanel();
                break;
            case Assets.Game.Proxy.MainMenu.MainMenuType.E_Bag:
                ui_bag.OpenPanel();
                break;
            case Assets.Game.Proxy.MainMenu.MainMenuType.E_DailyTask:
                ui_task_day.OpenPanel();
                break;
            case Assets.Game.Proxy.MainMenu.MainMenuType.E_Achievement:
                ui_achievement.OpenPanel();
                break;
            case Assets.Game.Proxy.MainMenu.MainMenuType.E_Shop:
                ui_shop.OpenPanel();
                break;
            case Assets.Game.Proxy.MainMenu.MainMenuType.E_TakeCard:
                Proxy<LoginProxy>.Instance.DoNetworkAction(Proxy<CardProxy>.Instance.OpenCardUI);
                break;
            case Assets.Game.Proxy.MainMenu.MainMenuType.E_Friend:
                ui_friend_main.OpenPanel();
                break;
            case Assets.Game.Proxy.MainMenu.MainMenuType.E_ExpRoom:
                ui_exp_room.OpenPanel();
                break;
            case Assets.Game.Proxy.MainMenu.MainMenuType.E_Setting:
                ui_setting.OpenPanel(null, ui_setting.UIType.eMain);
                break;
            default:
                Debug.Log("OnClickMenuItem " + p_type.ToString());
                GlobalFunction.ShowUnOpen();
                break;
        }
    }

    /// <summary>
    /// 菜单点击
    /// </summary>
    private void OnClickMenu(INotification noti)
    {
        DoOpenUI((MainMenuType)noti.Body);
    }

    /// 切换到世界地图
    private void OnClickWorldMap()
    {
        GlobalFunction.OpenPanel("ui_worldmap");
    }

    /// 副本
    private void OnClickDungeon()
    {
        ui_dungeon.OpenPanel();
    }

    /// 签到
    private void OnClickSignIn()
    {
        ui_sign_in.OpenPanel();
    }

    /// <summary>
    /// 邮箱
    /// </summary>
    private void OnClickMailBtn()
    {
        ui_mail.OpenPanel();
    }

    // 显示主线任务
    private void OnClickTaskNewsBtn()
    {
        if (!Proxy<GuideProxy>.Instance.IsGuideGroupFinish(3))
        {
            return;
        }
        ui_progress.OpenData data = new ui_progress.OpenData();
        data._chapter_id = 0;
        data._branch_task_id = 0;
        ui_progress.OpenPanel(null, data);
    }

    /// <summary>
    /// 头像
    /// </summary>
    private void OnClickHead()
    {
        ui_setting.OpenPanel(null, ui_setting.UIType.eMain);
    }
    /// <summary>
    /// Asks the server for the choose-give info, wrapped in LoginProxy.DoNetworkAction; this panel
    /// opens nothing itself here.
    /// </summary>
    private void OnClickChooseGive()
    {
        Proxy<LoginProxy>.Instance.DoNetworkAction((obj) =>
        {
            Proxy<ChooseGiveProxy>.Instance.c2s_get_choose_get_info();
        });
    }

    /////////////////////右侧界面///////////////////////////////
    private int right_type = 0;

    /// <summary>
    /// Rebuilds the branch list only while that tab is showing, so updates that arrive while it is
    /// closed or on the trial tab cost nothing.
    /// </summary>
    private void OnBranchTaskInfoRefresh(INotification noti)
    {
        if (right_type == 1)
        {
            CreateBranchTaskList();
        }
    }
    /// <summary>
    /// 设置右侧界面
    /// </summary>
    private void SetRightType()
    {
        Vector3 ss = this.b_brightImage.transform.localScale;
        switch (right_type)
        {
            case 0:
                ss.x = -1;
                this.b_brightImage.transform.localScale = ss;
                this.b_sv.gameObject.SetActive(false);
                this.b_branch_task_bg.gameObject.SetActive(false);
                this.b_trial_bg.gameObject.SetActive(false);
                break;
            case 1:
                ss.x = 1f;
                this.b_brightImage.transform.localScale = ss;
                this.b_sv.gameObject.SetActive(true);
                this.b_ScrollView1.gameObject.SetActive(true);
                this.b_ScrollView2.gameObject.SetActive(false);
                this.b_branch_task_bg.gameObject.SetActive(true);
                this.b_trial_bg.gameObject.SetActive(false);
                CreateBranchTaskList();
                break;
            case 2:
                ss.x = 1f;
                this.b_brightImage.transform.localScale = ss;
                this.b_sv.gameObject.SetActive(true);
                this.b_ScrollView1.gameObject.SetActive(false);
                this.b_ScrollView2.gameObject.SetActive(true);
                this.b_branch_task_bg.gameObject.SetActive(false);
                this.b_trial_bg.gameObject.SetActive(true);
                CreateTrialList();
                break;
        }
    }
    /// <summary>
    /// 右侧界面打开关闭
    /// </summary>
    private void OnClickIcon()
    {
        if (right_type == 0)
        {
            OnClickBranchTask();
        }
        else
        {
            right_type = 0;
            SetRightType();
        }
    }

    /// <summary>
    /// 1是支线任务
    /// </summary>
    private void OnClickBranchTask()
    {
        if (right_type == 1)
        {
            return;
        }
        right_type = 1;
        SetRightType();
    }


    #region 支线任务弹窗
    /// <summary>
    /// Branch task entry view; m_id carries the task id that OnClickBranchTaskItem passes on.
    /// </summary>
    public class branch_task : MonoBehaviour
    {
        public Image b_branch_task_bg;
        public Image b_branch_task_bg1;
        public TextMeshProUGUI b_title;
        public TextMeshProUGUI b_desc;
        public TextMeshProUGUI b_progress;
        public TextMeshProUGUI b_finish;
        public int m_id;
    }

    /// <summary>
    /// Rebuilds the branch task list, sizing each entry from an estimated line count of its title
    /// and description; does nothing when no PVEManager exists.
    /// </summary>
    private void CreateBranchTaskList()
    {
        if (PVEManager.Instance == null)
        {
            return;
        }
        Utility.RemoveAllChild(b_branch_Grid.gameObject);
        List<BranchTaskStuct.BranchTaskMain> list = Proxy<BranchTaskProxy>.Instance.GetCurectBranchTask();
        // Orders by state value ascending, then by task id ascending within the same state.
        list.Sort((a, b) =>
        {
            if (a.State == b.State)
            {
                return a.Task_id - b.Task_id;
            }
            return ((int)a.State - (int)b.State);
        });
        for (int i = 0; i < list.Count; i++)
        {
            branch_task item = GameObject.Instantiate<branch_task>(b_t_branch_task);
            item.transform.SetParent(b_branch_Grid.transform, false);
            item.transform.SetAsLastSibling();
            string str1 = list[i]._cfg.Name;
            string str2 = string.Empty;
            // Joins each sub-task's description and target text, one per line, with no trailing
            // newline.
            for (int j = 0; j < list[i]._sub_list.Count; j++)
            {
                var sub = list[i]._sub_list[j];
                str2 += sub._cfg.Desc + sub.GetTargetDesc();
                if (j < list[i]._sub_list.Count - 1)
                {
                    str2 += "\n";
                }
            }
            int aa = GetLine(str1);
            item.b_title.text = str1;
            int bb = GetLineSp(str2);
            item.b_desc.text = str2;

            RectTransform rect3 = (item.b_desc.gameObject.transform) as RectTransform;
            Vector2 ss2 = rect3.anchoredPosition;
            // Each estimated line is 30 units: a title of aa lines pushes the description down to
            // -30*aa, and the entry height is 30*(aa+bb); a 1-line title and 3-line description
            // give y = -30 and height 120.
            ss2.y = aa * -30;
            rect3.anchoredPosition = ss2;

            RectTransform rect1 = item.transform as RectTransform;
            Vector2 ss = rect1.sizeDelta;
            ss.y = (aa + bb) * 30;
            rect1.sizeDelta = ss;
            item.m_id = list[i].Task_id;
            // The Button is on the entry's own object, which is why the click handler reads
            // branch_task from the button itself.
            Utility.SetButtonEvent(item.GetComponent<Button>(), OnClickBranchTaskItem);
        }

    }
    //debug
    private void TestBranchTask()
    {
        List<string> alist = new List<string>();
        TDStruct.BranchTask cfg = Singleton<BranchTaskConfig>.instance.GetBranchTaskCfg(1051);
        BranchTaskStuct.BranchTaskMain boom = new BranchTaskStuct.BranchTaskMain(cfg.Task_id, BranchTaskStuct.BranchTaskState.e_doing, 0);
        alist.Add(boom._cfg.Name);
        string bstr = string.Empty;
        for (int j = 0; j < boom._sub_list.Count; j++)
        {
            var sub = boom._sub_list[j];
            bstr += sub._cfg.Desc + sub.GetTargetDesc();
            if (j < boom._sub_list.Count - 1)
            {
                bstr += "\n";
            }
        }
        alist.Add(bstr);
        Utility.RemoveAllChild(b_branch_Grid.gameObject);
        for (int i = 0; i < alist.Count; i++)
        {
            branch_task item = GameObject.Instantiate<branch_task>(b_t_branch_task);
            item.transform.SetParent(b_branch_Grid.transform, false);
            item.transform.SetAsLastSibling();
            int aa = GetLine(alist[i]);
            item.b_title.text = alist[i];
            i++;
            int bb = GetLineSp(alist[i]);
            item.b_desc.text = alist[i];

            RectTransform rect3 = (item.b_desc.gameObject.transform) as RectTransform;
            Vector2 ss2 = rect3.anchoredPosition;
            ss2.y = aa * -30;
            rect3.anchoredPosition = ss2;

            RectTransform rect1 = item.transform as RectTransform;
            Vector2 ss = rect1.sizeDelta;
            ss.y = (aa + bb) * 30;
            rect1.sizeDelta = ss;
        }
    }

    /// <summary>
    /// Line estimate for text that may contain newlines: each newline-separated segment is
    /// estimated alone and the counts are summed, so "ab\ncd" costs two lines even though each
    /// piece is short.
    /// </summary>
    private int GetLineSp(string p_str)
    {
        int count = 0;
        if (p_str.Contains("\n"))
        {
            string[] ss = p_str.Split('\n');
            for (int i = 0; i < ss.Length; i++)
            {
                count += GetLine(ss[i]);
            }
        }
        else
        {
            count = GetLine(p_str);
        }
        return count;
    }

    /// <summary>
    /// Estimates wrapped lines at 10 width units per line: a Han character counts 1 and any other
    /// character counts half, with integer division. With 2 Han and 6 others, db = 6/2 + 2 = 5,
    /// giving 0 + 1 = 1 line; 25 Han gives 2 + 1 = 3; exactly 20 gives 2; an empty string gives 0.
    /// </summary>
    private int GetLine(string p_str)
    {
        int han = GetHanNumFromString(p_str);
        int dnum = p_str.Length - han;
        int db = (dnum / 2) + han;
        int dd = db / 10;
        int aa = 1;
        if (db % 10 == 0)
        {
            aa = 0;
        }
        return dd + aa;
    }

    /// <summary>
    /// 统计汉字
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static int GetHanNumFromString(string str)
    {
        int count = 0;
        string zimu = @"^[\u4E00-\u9FA5]{0,}$";
        Regex rg = new Regex(zimu);
        for (int i = 0; i < str.Length; i++)
        {
            if (rg.IsMatch(str[i].ToString()))
            {
                count++;
            }
        }
        return count;
    }


    /// <summary>
    /// 显示详细界面
    /// </summary>
    /// <param name="p_bt"></param>
    private void OnClickBranchTaskItem(Button p_bt)
    {
        if (p_bt == null)
        {
            return;
        }
        branch_task btask = p_bt.transform.GetComponent<ui_main_menu.branch_task>();
        if (btask == null)
        {
            return;
        }
        ui_news_reward.OpenData data = new ui_news_reward.OpenData();
        data._chapter_id = PVEManager.Instance.PVELoaderParam.ChapterId;
        data._branch_task_id = btask.m_id;
        ui_news_reward.OpenPanel(null, data);
    }

    #endregion

    /// <summary>
    /// 隐藏副本
    /// </summary>
    private void OnClickTrial()
    {
        if (right_type == 2)
        {
            return;
        }
        right_type = 2;
        SetRightType();
    }

    #region 隐藏副本弹窗
    /// <summary>
    /// Lists only trial configs whose trigger has fired; null config entries are skipped. Icons
    /// load from "item/{Icon}.png".
    /// </summary>
    private void CreateTrialList()
    {
        Utility.RemoveAllChild(b_trial_Grid.gameObject);
        var types = Singleton<TrialConfig>.instance.GetAll();
        for (int i = 0; i < types.Count; i++)
        {
            var trial_cfg = types[i];
            if (trial_cfg == null)
            {
                continue;
            }
            if (!Proxy<TriggerProxy>.Instance.IsTriggered(trial_cfg.Trigger_id))
            {
                continue;
            }
            trial_item item = GameObject.Instantiate<trial_item>(b_t_trial_item);
            item.transform.SetParent(b_trial_Grid.transform, false);
            item.transform.SetAsLastSibling();
            GlobalFunction.ChangeRawImage(item.b_icon, $"item/{trial_cfg.Icon}.png", false, false);
            item.b_title.text = trial_cfg.Name;
            item.b_lv.text = trial_cfg.Lv_limit;
            item.m_id = trial_cfg.Trial_id;
            Utility.SetButtonEvent(item.GetComponent<Button>(), OnClickTrialItem);
        }
    }

    /// <summary>
    /// 显示详细界面
    /// </summary>
    /// <param name="p_bt"></param>
    private void OnClickTrialItem(Button p_bt)
    {
        if (p_bt == null)
        {
            return;
        }
        trial_item titem = p_bt.transform.GetComponent<ui_main_menu.trial_item>();
        if (titem == null)
        {
            return;
        }
        TDStruct.Trial t_trial_item = Singleton<TrialConfig>.instance.GetTrialById(titem.m_id);
        if (t_trial_item == null)
        {
            return;
        }
        GlobalFunction.ShowBox1(Singleton<CommonMsgConfig>.instance.GetString(1178) + t_trial_item.Name + Singleton<CommonMsgConfig>.instance.GetString(1179), 2, false,
            (MsgBoxData a) =>
            {
                PVEManager.Instance.PlayerTraveller.Stop();
                // The destination id is built by PVEManager.ComposeId from the trial's chapter and
                // node.
                PVEManager.Instance.PortalToPVE(PVEManager.ComposeId(t_trial_item.Chapter, t_trial_item.Node));
            },
            null, "确认", "取消");
    }

    /// <summary>
    /// Trial entry view; m_id is the trial id read back by OnClickTrialItem.
    /// </summary>
    public class trial_item : MonoBehaviour
    {
        public TextMeshProUGUI b_title;
        public TextMeshProUGUI b_lv;
        public YYRawImage b_icon;
        public Image b_new;
        public int m_id;
    }
    #endregion

    #region 图标区域

    /// <summary>
    /// Rebuilds the icon menu from MainMenuProxy.m_items, skipping entries whose system is known
    /// and not yet active; entries mapped to e_none are always shown.
    /// </summary>
    private void CreateMenuList()
    {
        m_menu_count = 0;
        List<MainMenuData> list = Proxy<MainMenuProxy>.Instance.m_items;
        Utility.RemoveAllChild(this.b_menu_Grid.gameObject);
        for (int i = 0; i < list.Count; i++)
        {
            SystemType type = GetSystemActiveType(list[i]._type);
            if (type != SystemType.e_none && !Proxy<SystemActiveProxy>.Instance.IsSystemActive(type))
            {
                continue;
            }
            menu_item item = GameObject.Instantiate<menu_item>(this.b_t_menu_item);
            item.transform.SetParent(this.b_menu_Grid.transform, false);
            item.transform.SetAsLastSibling();
            // The icon stays hidden until its sprite finishes loading, so an empty image never
            // flashes; the load callback shows it.
            item.b_item.gameObject.SetActive(false);
            GlobalFunction.ChangeSprite(item.b_item, list[i]._icon, null, false, true, (Image a) =>
            {
                item.b_item.gameObject.SetActive(true);
            });
            item.m_index = i;
            item._type = list[i]._type;
            Utility.SetButtonEvent(item.b_item_bt, OnClickMenuItem);
            m_menu_count++;
            // Only entries tied to a real system get the unlock animation and the binding that
            // follows the system's active state.
            if (type != SystemType.e_none)
            {
                Proxy<SystemActiveProxy>.Instance.TryAddAnimaCom(item.gameObject, type);
                Proxy<SystemActiveProxy>.Instance.TryBindActive(item.gameObject, type);
            }
        }
        /////设置容器的大小
        RectTransform rect1 = b_menubg2.transform as RectTransform;
        Vector2 ss = rect1.sizeDelta;
        ss.x = 75 * m_menu_count + 40;
        rect1.sizeDelta = ss;
    }

    /// <summary>
    /// Maps a menu type to the system that gates it; E_Setting and any type without a case return
    /// e_none, meaning no gating.
    /// </summary>
    private SystemType GetSystemActiveType(MainMenuType p_type)
    {
        switch (p_type)
        {
            case MainMenuType.E_Player:
                return SystemType.e_major;
            case MainMenuType.E_Partner:
                return SystemType.e_partner;
            case MainMenuType.E_Bag:
                return SystemType.e_package;
            case MainMenuType.E_Shop:
                return SystemType.e_shop;
            case Assets.Game.Proxy.MainMenu.MainMenuType.E_DailyTask:
                return SystemType.e_daily;
            case Assets.Game.Proxy.MainMenu.MainMenuType.E_Achievement:
                return SystemType.e_achievement;
            case Assets.Game.Proxy.MainMenu.MainMenuType.E_TakeCard:
                return SystemType.e_take_card;
            case Assets.Game.Proxy.MainMenu.MainMenuType.E_Friend:
                return SystemType.e_friends;
            case Assets.Game.Proxy.MainMenu.MainMenuType.E_ExpRoom:
                return SystemType.e_exp_room;
        }
        return SystemType.e_none;
    }


    private void BottomRightTweenStart()
    {
        b_menu_bg.gameObject.SetActive(false);
    }

    private void BottomRightTweenBack()
    {
        b_menu_bg.gameObject.SetActive(true);
    }
    #endregion
    /// <summary>
    /// Any player-data or menu update only redraws the player block.
    /// </summary>
    private void OnMainMenuUpdate(INotification notificatio)
    {
        SetPlayerInfo();
    }
    /// 播放界面动画
    private void OnMainMenuAnimation(INotification noti)
    {
        Animation anim = this.GetComponent<Animation>();
        anim.Play("ui_main_menu_in");
        Proxy<GuideProxy>.Instance.WaitAnimationFinish(anim, "ui_main_menu_in");
    }
    /// 主线任务
    private void OnMainTaskUpdate(INotification notification)
    {
        NetProtocal.p_task task1 = Proxy<TaskProxy>.Instance.GetMainTaskInfo();
        if (task1 != null)
        {
            b_taskTxt.text = task1.Cfg.Detail;
            b_taskbg.gameObject.SetActive(true);
            b_task.gameObject.SetActive(true);
            b_not_here.gameObject.SetActive(false);
            AttachmentBobble(task1);
            Singleton<TimerManager>.instance.AddTimerAction(1.6f, (a) =>
            {
                // Checked because the panel can be destroyed before the timer fires; Unity's
                // overloaded equality makes destroyed objects compare as null.
                if (b_taskbg != null && b_taskbg.gameObject != null)
                {
                    b_taskbg.gameObject.SetActive(false);
                }
            });
        }
    }
    /// <summary>
    /// Attachment id whose task bubble was last shown, so it can be hidden when the main task
    /// changes; 0 means none.
    /// </summary>
    private int m_task_attachment = 0;

    /// <summary>
    /// 转圈圈
    /// </summary>
    /// <param name="taskInfo"></param>
    private void AttachmentBobble(NetProtocal.p_task taskInfo)
    {
        if (PVEManager.Instance != null)
        {
            if (taskInfo.Cfg.Map_id == 0)
            {
                return;
            }
            this.b_not_here.gameObject.SetActive(taskInfo.Cfg.Map_id != PVEManager.Instance.PVELoaderParam.ChapterId);
            if (taskInfo.Cfg.Map_id == PVEManager.Instance.PVELoaderParam.ChapterId)
            {
                Game.Graph.ISectionManager section = PVEManager.Instance.GetSectionManager(taskInfo.Cfg.Map_id);
                if (section != null)
                {
                    // Hides the previously remembered bubble first, so switching to a task on
                    // another attachment does not leave two bubbles visible.
                    if (m_task_attachment != 0)
                    {
                        Game.Graph.IAttachment attachment1 = section.GetAttachment(m_task_attachment);
                        if (attachment1 != null)
                        {
                            attachment1.AttachmentView.HideTaskBubble();
                        }
                    }
                    // A completed task hides its bubble and leaves m_task_attachment unchanged; an
                    // unfinished one is remembered and its bubble shown.
                    if (taskInfo.task_state == NetProtocal.e_task_state.completed)
                    {
                        Game.Graph.IAttachment attachment = section.GetAttachment(taskInfo.Cfg.Attachment);
                        if (attachment != null)
                        {
                            attachment.AttachmentView.HideTaskBubble();
                        }
                    }
                    else
                    {
                        m_task_attachment = taskInfo.Cfg.Attachment;
                        Game.Graph.IAttachment attachment = section.GetAttachment(taskInfo.Cfg.Attachment);
                        if (attachment != null)
                        {
                            attachment.AttachmentView.ShowTaskBubble();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 角色靠近附件物品
    /// </summary>
    /// <param name="noti"></param>
    private void OnAttachmentEnter(INotification noti)
    {
        int attachment_id = (int)noti.Body;
        NetProtocal.p_task taskInfo = Proxy<TaskProxy>.Instance.GetMainTaskInfo();
        if (taskInfo == null)
        {
            return;
        }
        if (taskInfo.Cfg.Attachment != attachment_id)
        {
            return;
        }
        if (taskInfo.Cfg.Map_id != PVEManager.Instance.PVELoaderParam.ChapterId)
        {
            return;
        }
        Game.Graph.ISectionManager section = PVEManager.Instance.GetSectionManager(taskInfo.Cfg.Map_id);
        if (section == null)
        {
            return;
        }
        Game.Graph.IAttachment attachment = section.GetAttachment(attachment_id);
        if (attachment == null)
        {
            return;
        }
        attachment.HideTaskGuideBubble();
    }
    /// <summary>
    /// 角色离开附近附件物品
    /// </summary>
    /// <param name="noti"></param>
    private void OnAttachmentLeave(INotification noti)
    {
        int attachment_id = (int)noti.Body;
        NetProtocal.p_task taskInfo = Proxy<TaskProxy>.Instance.GetMainTaskInfo();
        if (taskInfo == null)
        {
            return;
        }
        if (taskInfo.Cfg.Map_id != PVEManager.DecomposeChapterId(attachment_id))
        {
            return;
        }
        if (taskInfo.Cfg.Node_id != PVEManager.DecomposeInnerId(attachment_id))
        {
            return;
        }
        Game.Graph.ISectionManager section = PVEManager.Instance.GetSectionManager(taskInfo.Cfg.Map_id);
        if (section == null)
        {
            return;
        }
        Game.Graph.IAttachment attachment = section.GetAttachment(taskInfo.Cfg.Attachment);
        if (attachment == null)
        {
            return;
        }
        attachment.AttachmentView.ShowTaskBubble();
    }
    /// <summary>
    /// 小红点
    /// </summary>
    /// <param name="noti"></param>
    private void OnRefreshRed(INotification noti)
    {
        if (noti == null)
        {
            b_red_sign.gameObject.SetActive(Proxy<RedPointProxy>.Instance.IsRed(RedPointEnum.e_sign, 0));
            b_red_give.gameObject.SetActive(Proxy<RedPointProxy>.Instance.IsRed(RedPointEnum.e_choose_give, 0));
            b_red_task.gameObject.SetActive(Proxy<RedPointProxy>.Instance.IsRed(RedPointEnum.e_progress, 0));
            b_red_mail.gameObject.SetActive(Proxy<RedPointProxy>.Instance.IsRed(RedPointEnum.e_mail, 0));
            SetMenuRedPoint();
        }
        else
        {
            RedPointEnum p_red_enum = (RedPointEnum)noti.Body;
            // Menu-related values are checked first, so a value in m_menu_red_list redraws the
            // menu dots even if it also matches one of the single dots below.
            if (Proxy<MainMenuProxy>.Instance.m_menu_red_list.Contains(p_red_enum))
            {
                SetMenuRedPoint();
            }
            else if (p_red_enum == RedPointEnum.e_sign)
            {
                b_red_sign.gameObject.SetActive(Proxy<RedPointProxy>.Instance.IsRed(RedPointEnum.e_sign, 0));
            }
            else if (p_red_enum == RedPointEnum.e_choose_give)
            {
                b_red_give.gameObject.SetActive(Proxy<RedPointProxy>.Instance.IsRed(RedPointEnum.e_choose_give, 0));
            }
            else if (p_red_enum == RedPointEnum.e_progress)
            {
                b_red_task.gameObject.SetActive(Proxy<RedPointProxy>.Instance.IsRed(RedPointEnum.e_progress, 0));
            }
            else if (p_red_enum == RedPointEnum.e_mail)
            {
                b_red_mail.gameObject.SetActive(Proxy<RedPointProxy>.Instance.IsRed(RedPointEnum.e_mail, 0));
            }
        }
    }
    /// <summary>
    /// 更新菜单列表
    /// </summary>
    /// <param name="noti"></param>
    private void OnMainMenuUpdateMenuList(INotification noti)
    {
        ShowObjByUIType(mUIType);
        SystemActiveLogic();
        CreateMenuList();
    }
    /// <summary>
    /// 取chap走这里跳转到主界面
    /// </summary>
    /// <param name="notification"></param>
    private void OnGotoMainMenu(INotification notification)
    {
        Proxy<LoginProxy>.Instance.NeedNetwork = false;
        /// 多重打开的界面，这里要关一下
        Singleton<ViewControl>.instance.CloseStackAndSubUI(false);
        if (Proxy<GameStoryProxy>.Instance.is_story_playing)
        {
            GlobalFunction.ClosePanel("ui_story");
            Proxy<GameStoryProxy>.Instance.EndStory();
        }
    }

    /// 更新主角信息
    private void SetPlayerInfo()
    {
        if (b_lv == null)
        {
            return;
        }
        if (Proxy<PlayerProxy>.Instance.PlayerInfo.CurActorInfo == null)
        {
            return;
        }
        int level = Proxy<PlayerProxy>.Instance.PlayerInfo.CurActorInfo.Level;
        this.b_lv.text = level.ToString();
        b_lvpve.text = level.ToString();
        // 当前等级
        int curLevelExp = Singleton<PlayerExpConfig>.instance.GetNextLevelExp(level);
        //下一级的经验
        int nextLevelExp = Singleton<PlayerExpConfig>.instance.GetNextLevelExp(level - 1);
        //差
        int _a = Proxy<PlayerProxy>.Instance.PlayerInfo.TotalExp - nextLevelExp;
        int _c = curLevelExp - nextLevelExp;
        float per = (float)_a / (float)_c;
        b_exp.fillAmount = per;
        this.b_per.text = string.Format("{0}%", (int)(per * 100));
        string str = string.Empty;
        // At the maximum role level the bar is forced full and the percentage hidden, and b_max
        // shows a config string instead.
        if (ui_role.m_role_max_lv == level)
        {
            str = Singleton<CommonMsgConfig>.instance.GetString(68);
            b_exp.fillAmount = 1f;
            b_per.gameObject.SetActive(false);
        }
        else
        {
            b_per.gameObject.SetActive(true);
        }
        this.b_max.text = str;
        this.b_name.text = Proxy<PlayerProxy>.Instance.PlayerInfo.name;
        GlobalFunction.ChangeRawImage(this.b_icon, string.Format("headicon/{0}.png", Proxy<PlayerProxy>.Instance.PlayerInfo.CurActorInfo.SkinCfg.Icon), false, false);
    }
    /// <summary>
    /// Sets which widgets each mode shows; ePVE also opens the defence panel (closed again in
    /// OnDestroy) and pulls the current main task, which is what makes the task button visible in
    /// that mode.
    /// </summary>
    private void ShowObjByUIType(UIType type)
    {
        switch (type)
        {
            case UIType.eMain:
                b_center.gameObject.SetActive(true);
                b_bottom_left.gameObject.SetActive(false);
                b_bottom_right.gameObject.SetActive(false);
                b_back.gameObject.SetActive(false);
                b_lvpve.gameObject.SetActive(false);
                b_areascene.gameObject.SetActive(false);
                b_worldmap.gameObject.SetActive(false);
                b_task.gameObject.SetActive(false);
                b_right.gameObject.SetActive(false);
                break;
            case UIType.ePVE:
                GlobalFunction.OpenPanel("ui_pvefangwei");
                b_center.gameObject.SetActive(false);
                b_bottom_left.gameObject.SetActive(true);
                b_bottom_right.gameObject.SetActive(true);
                b_back.gameObject.SetActive(true);
                b_lvpve.gameObject.SetActive(true);
                b_areascene.gameObject.SetActive(true);
                b_worldmap.gameObject.SetActive(true);
                b_right.gameObject.SetActive(true);
                OnMainTaskUpdate(null);
                break;
        }
    }
    /// <summary>
    /// The notification body must be a boxed int chapter id.
    /// </summary>
    private void OnAreaSceneInfoUpdate(INotification notification)
    {
        UpdateAreaSceneInfo((int)notification.Body);
    }

    /// <summary>
    /// Stores the chapter id in the static field and broadcasts it, so an existing panel updates
    /// right away and a panel built later reads the stored value.
    /// </summary>
    public static void UpdatePveChapterID(int id)
    {
        mCurPveChapterID = id;
        GlobalFunction.SendNotification(ENotificationIDs.ui_main_menu_update_area_info, id);
    }

    /// <summary>
    /// Only acts in ePVE mode. Unknown scene or area ids leave the previous names in place instead
    /// of clearing them.
    /// </summary>
    private void UpdateAreaSceneInfo(int chapterID)
    {
        if (mUIType == UIType.ePVE)
        {
            TDStruct.SceneCfg sceneCfg = Singleton<SceneConfig>.instance.GetSceneCfgById(chapterID);
            if (sceneCfg != null)
            {
                b_sceneName.text = sceneCfg.ChapterName;
                TDStruct.AreaCfg areaCfg = Singleton<AreaConfig>.instance.GetAreaCfgById(sceneCfg.AreaID);
                if (areaCfg != null)
                {
                    b_areaName.text = areaCfg.AreaName;
                }
            }
        }
    }

    /// 各个按钮的系统开启
    private void SystemActiveLogic()
    {
        if (this.b_center.gameObject.activeSelf)
        {
            SystemType type = SystemType.e_dungeon;
            b_dungeon.gameObject.SetActive(Proxy<SystemActiveProxy>.Instance.IsSystemActive(type));
            Proxy<SystemActiveProxy>.Instance.TryAddAnimaCom(b_dungeon.gameObject, type);
        }
        if (this.b_center.gameObject.activeSelf)
        {
            SystemType type = SystemType.e_wjzm;
            b_Image2.gameObject.SetActive(Proxy<SystemActiveProxy>.Instance.IsSystemActive(type));
            Proxy<SystemActiveProxy>.Instance.TryAddAnimaCom(b_Image2.gameObject, type);
        }
        {
            SystemType type = SystemType.e_mail;
            b_mail_btn.gameObject.SetActive(Proxy<SystemActiveProxy>.Instance.IsSystemActive(type));
            Proxy<SystemActiveProxy>.Instance.TryAddAnimaCom(b_mail_btn.gameObject, type);
        }
        if (this.b_center.gameObject.activeSelf)
        {
            SystemType type = SystemType.e_sign_in;
            b_sign_in.gameObject.SetActive(Proxy<SystemActiveProxy>.Instance.IsSystemActive(type));
            Proxy<SystemActiveProxy>.Instance.TryAddAnimaCom(b_sign_in.gameObject, type);
        }
        // b_task is shown only by OnMainTaskUpdate, so in ePVE mode with no main task it stays
        // hidden and this check is skipped.
        if (b_task.gameObject.activeSelf)
        {
            SystemType type = SystemType.e_task_progress;
            b_task.gameObject.SetActive(Proxy<SystemActiveProxy>.Instance.IsSystemActive(type));
            Proxy<SystemActiveProxy>.Instance.TryAddAnimaCom(b_task.gameObject, type);
        }
        if (b_worldmap.gameObject.activeSelf)
        {
            SystemType type = SystemType.e_world_map;
            b_worldmap.gameObject.SetActive(Proxy<SystemActiveProxy>.Instance.IsSystemActive(type));
            Proxy<SystemActiveProxy>.Instance.TryAddAnimaCom(b_worldmap.gameObject, type);
        }
        if (b_back.gameObject.activeSelf)
        {
            SystemType type = SystemType.e_main_scene;
            b_back.gameObject.SetActive(Proxy<SystemActiveProxy>.Instance.IsSystemActive(type));
            Proxy<SystemActiveProxy>.Instance.TryAddAnimaCom(b_back.gameObject, type);
        }
        if (b_right.gameObject.activeSelf)
        {
            SystemType type = SystemType.e_sub_task;
            b_branch_task.gameObject.SetActive(Proxy<SystemActiveProxy>.Instance.IsSystemActive(type));
            Proxy<SystemActiveProxy>.Instance.TryAddAnimaCom(b_branch_task.gameObject, type);
        }
        if (b_right.gameObject.activeSelf)
        {
            SystemType type = SystemType.e_trial;
            b_trial.gameObject.SetActive(Proxy<SystemActiveProxy>.Instance.IsSystemActive(type));
            Proxy<SystemActiveProxy>.Instance.TryAddAnimaCom(b_trial.gameObject, type);
        }
        //3.2.b 右侧按钮系统开启
        if (b_right.gameObject.activeSelf)
        {
            // Hides the whole right column when neither of its two buttons survived the checks
            // above, so it depends on those checks running first.
            b_right.gameObject.SetActive(b_trial.gameObject.activeSelf || b_branch_task.gameObject.activeSelf);
        }
    }

    /// <summary>
    /// 菜单显示各个家伙的红点
    /// </summary>
    private void SetMenuRedPoint()
    {
        b_red_menu.gameObject.SetActive(GetMenuRed());
        for (int i = 0; i < this.b_menu_Grid.transform.childCount; i++)
        {
            Transform child = this.b_menu_Grid.transform.GetChild(i);
            menu_item item = child.GetComponent<menu_item>();
            bool boo = GetRedPointEnum(item._type);
            item.b_red_point.gameObject.SetActive(boo);
        }
    }

    private bool GetMenuRed()
    {
        for (int j = 0; j < Proxy<MainMenuProxy>.Instance.m_menu_red_list.Count; j++)
        {
            RedPointEnum _enum = Proxy<MainMenuProxy>.Instance.m_menu_red_list[j];
            if (Proxy<RedPointProxy>.Instance.IsRed(_enum, 0))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Per-icon dot: partner and player icons light up when any of their sub-values are red; types
    /// without a case never show a dot.
    /// </summary>
    private bool GetRedPointEnum(MainMenuType p_type)
    {
        switch (p_type)
        {
            case MainMenuType.E_Achievement:
                return Proxy<RedPointProxy>.Instance.IsRed(RedPointEnum.e_achievement, 0);
            case MainMenuType.E_Bag:
                return Proxy<RedPointProxy>.Instance.IsRed(RedPointEnum.e_goods, 0);
            case MainMenuType.E_DailyTask:
                return Proxy<RedPointProxy>.Instance.IsRed(RedPointEnum.e_daily_task, 0);
            case MainMenuType.E_ExpRoom:
                return Proxy<RedPointProxy>.Instance.IsRed(RedPointEnum.e_exp_room, 0);
            case MainMenuType.E_Friend:
                return Proxy<RedPointProxy>.Instance.IsRed(RedPointEnum.e_friend, 0);
            case MainMenuType.E_Partner:
                return Proxy<RedPointProxy>.Instance.IsRed(RedPointEnum.e_partner, 0) ||
                       Proxy<RedPointProxy>.Instance.IsRed(RedPointEnum.e_partner_equip, 0) ||
                       Proxy<RedPointProxy>.Instance.IsRed(RedPointEnum.e_partner_skin, 0);
            case MainMenuType.E_Player:
                return Proxy<RedPointProxy>.Instance.IsRed(RedPointEnum.e_role, 0) ||
                       Proxy<RedPointProxy>.Instance.IsRed(RedPointEnum.e_role_pet, 0) ||
                       Proxy<RedPointProxy>.Instance.IsRed(RedPointEnum.e_role_skill, 0) ||
                       Proxy<RedPointProxy>.Instance.IsRed(RedPointEnum.e_role_skin, 0);
        }
        return false;
    }

    /// <summary>
    /// Id of the looping outside-click watch; 0 means none is running, which WaitMenuAnyClick uses
    /// to avoid starting a second.
    /// </summary>
    int m_wait_click_timer = 0;
    /// <summary>
    /// A press has begun and its release is awaited; touchEnd marks that the release arrived this
    /// frame.
    /// </summary>
    bool touchStart = false;
    bool touchEnd = false;
    /// <summary>
    /// Removes the watch timer; called from OnDestroy, the only place the loop is stopped.
    /// </summary>
    private void ReSetWaitMenuTime()
    {
        if (m_wait_click_timer > 0)
        {
            Singleton<TimerManager>.instance.RemoveTimer(m_wait_click_timer);
            m_wait_click_timer = 0;
        }
    }
    /// <summary>
    /// Starts a per-frame loop that closes the menu when a press ends outside it. The loop keeps
    /// running after the menu closes and simply returns early while the menu is shut, during a
    /// guide, while the panel is inactive, or while a sub panel is open.
    /// </summary>
    private void WaitMenuAnyClick()
    {
        if (m_wait_click_timer != 0)
        {
            return;
        }
        m_wait_click_timer = Singleton<TimerManager>.instance.AddLoopFrameTimerAction(1, (a) =>
        {
            if (!Proxy<MainMenuProxy>.Instance.b_menu_open)
            {
                return;
            }
            if (Proxy<GuideProxy>.Instance.Is_guiding)
            {
                return;
            }
            if (!this.gameObject.activeSelf)
            {
                return;
            }
            if (Singleton<ViewControl>.instance.GetHaveSubUI())
            {
                return;
            }
            // A touch that began or a left-mouse press starts tracking; the release is looked for
            // in the same and later frames.
            if (!touchStart)
            {
                for (int i = 0; i < Input.touchCount; i++)
                {
                    if (Input.GetTouch(i).phase == TouchPhase.Began)
                    {
                        this.touchStart = true;
                        break;
                    }
                }
                if (Input.GetMouseButtonDown(0))
                {
                    this.touchStart = true;
                }
            }
            if (touchStart)
            {
                for (int i = 0; i < Input.touchCount; i++)
                {
                    Touch touch = Input.GetTouch(i);
                    if (touch.phase == TouchPhase.Ended)
                    {
                        this.m_menu_pos = touch.position;
                        this.touchEnd = true;
                        break;
                    }
                }
                if (Input.GetMouseButtonUp(0))
                {
                    this.m_menu_pos = Input.mousePosition;
                    this.touchEnd = true;
                }
            }
            // Both flags are cleared before the hit test so the next press starts fresh.
            if (touchEnd)
            {
                this.touchStart = false;
                this.touchEnd = false;
                //判断是点击外边
                bool _con = false;
                // A release inside either the icon backdrop or b_menubg3 counts as inside; only a
                // release outside both closes the menu through OnClickMenu.
                _con = RectTransformUtility.RectangleContainsScreenPoint(b_menubg2.transform as RectTransform, this.m_menu_pos, Main.UIRootCamera());
                if (!_con)
                {
                    _con = RectTransformUtility.RectangleContainsScreenPoint(b_menubg3.transform as RectTransform, this.m_menu_pos, Main.UIRootCamera());
                }
                if (_con == false)
                {
                    OnClickMenu();
                }
            }
        });
    }
}
