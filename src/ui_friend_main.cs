/*
 * Shows the friend screen with three tabs (platform friends, game friends and friend requests) and
 * lets the player switch tabs, give or receive strength, delete friends and answer requests.
 * OnRefreshPanel creates three object pools, draws the tab strip, shows the current tab's view and
 * asks for its data. The rows themselves are drawn when a ui_friend_refresh notification reaches
 * OnRefresh, which reads the lists cached in FriendProxy. The current tab is kept in the static
 * mPageType, so it carries over to the next opening. Row buttons find their row through the
 * button's parent transform, and OnDestroy destroys the pools.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using NetProtocal;
using static NetProtocal.p_config_skin_table;
using UnityEngine.Events;
using TMPro;
using static GlobalFunction;

class ui_friend_main : BaseUIPanel
{
    /// <summary>
    /// eMax is not a real tab; it is the count UpdatePage loops to, so a new tab must be added
    /// before it.
    /// </summary>
    public enum PageType
    {
        ePlatformFriend = 0,
        eGameFriend = 1,
        eFriendApply = 2,
        eMax = 3
    }

    Button b_close;
    GridLayoutGroup b_left_grid;

    //平台好友
    ScrollRect b_platform_friend_view;
    GridLayoutGroup b_platform_friend_grid;

    //游戏好友
    ScrollRect b_game_friend_view;
    GridLayoutGroup b_game_friend_grid;
    Button b_btn_add_friend;

    //好友申请
    ScrollRect b_friend_apply_view;
    GridLayoutGroup b_friend_apply_grid;
    Button b_btn_ignore_all;
    Button b_btn_agree_all;

    TextMeshProUGUI b_friend_up_limit;

    //剩余赠送次数
    TextMeshProUGUI b_remain_give_strength_num;
    //已领取体力值
    TextMeshProUGUI b_receive_strength_num;

    //cache
    public static PageType mPageType = PageType.ePlatformFriend;

    #region 好友申请
    /// <summary>
    /// One pooled row of the request list; mApplyCode -1 means the request is still open and its
    /// buttons show, 0 shows the success mark, and any other value shows the failure mark.
    /// </summary>
    public class apply_item : MonoBehaviour
    {
        public Text b_friend_name;
        public YYRawImage b_friend_icon;
        public TextMeshProUGUI b_friend_level;
        public Button b_btn_ignore;
        public Button b_btn_agree;

        public Text b_result_success;
        public Text b_result_fail;

        public p_friend applyData;

        public void Init(p_friend data)
        {
            if (string.IsNullOrEmpty(data.pf_name))
            {
                b_friend_name.text = data.nickname;
            }
            else
            {
                // With nickname "A" and pf_name "B" the row reads "A(B)"; an empty pf_name shows
                // the nickname alone.
                b_friend_name.text = string.Format("{0}" + "({1})", data.nickname, data.pf_name);
            }
            // Every row gets the same fixed head icon path, whatever the data holds.
            GlobalFunction.ChangeRawImage(b_friend_icon, string.Format("headicon/{0}.png", "ui_head_wanglu"), false, false);
            b_friend_level.text = data.lv.ToString();
            applyData = data;

            if (data.mApplyCode != -1)
            {
                b_btn_agree.gameObject.SetActive(false);
                b_btn_ignore.gameObject.SetActive(false);

                if (data.mApplyCode == 0)
                {
                    b_result_success.gameObject.SetActive(true);
                    b_result_fail.gameObject.SetActive(false);
                }
                else
                {
                    b_result_success.gameObject.SetActive(false);
                    b_result_fail.gameObject.SetActive(true);
                }
            }
            else
            {
                b_btn_agree.gameObject.SetActive(true);
                b_btn_ignore.gameObject.SetActive(true);

                b_result_success.gameObject.SetActive(false);
                b_result_fail.gameObject.SetActive(false);
            }
            // Init can run again on a reused pooled row, so the handlers are set here rather than
            // added.
            Utility.SetButtonEvent(b_btn_ignore, OnIngoreApply);
            Utility.SetButtonEvent(b_btn_agree, OnAgreeApply);
        }

        public void OnIngoreApply(Button btn)
        {
            if (btn == null) return;
            // The handler gets the clicked button, not the row, so the button must be a direct
            // child of the object carrying apply_item.
            apply_item t_item = btn.transform.parent.GetComponent<apply_item>();
            if (t_item == null) return;
            List<long> list = new List<long>();
            list.Add(t_item.applyData.friend_id);
            // Rejects a single request by sending a one-element list with the first argument 1;
            // OnIgnoreAllApply sends 2 instead.
            Proxy<FriendProxy>.Instance.c2s_friend_apply_reject_reply(1, list);
        }

        public void OnAgreeApply(Button btn)
        {
            if (btn == null) return;
            apply_item t_item = btn.transform.parent.GetComponent<apply_item>();
            if (t_item == null) return;
            List<long> list = new List<long>();
            list.Add(t_item.applyData.friend_id);
            Proxy<FriendProxy>.Instance.c2s_friend_apply_agree_reply(list);
        }
    }
    apply_item b_t_apply_item;
    PoolManager.PoolGroup m_apply_pool_group;
    PoolManager.PrefabPool m_apply_pool;
    #endregion

    #region 页签
    /// <summary>
    /// Tab button of the left strip; pageType is written by UpdatePage and read back by OnPage when
    /// the tab is clicked.
    /// </summary>
    public class page_item : MonoBehaviour
    {
        public Button b_page_bg;
        public Image b_page_name;
        public Image b_red_point;
        public PageType pageType;
    }
    page_item b_t_page_item;
    PoolManager.PoolGroup m_page_pool_group;
    PoolManager.PrefabPool m_page_pool;
    #endregion

    #region 好友
    /// <summary>
    /// Row for tallalor friend; donate_state decides whether the give button shows send or receive
    /// and whether it is grayed.
    /// </summary>
    public class friend_item : MonoBehaviour
    {
        public Text b_friend_name;
        public YYRawImage b_friend_icon;
        public TextMeshProUGUI b_friend_level;
        public Button b_btn_delete;
        public Button b_btn_talk;
        public Button b_btn_give;
        public Image b_give_icon;
        public Image b_send;
        public Image b_recive;
        public p_friend friendData;

        public void Init(p_friend data)
        {
            if (string.IsNullOrEmpty(data.pf_name))
            {
                b_friend_name.text = data.nickname;
            }
            else
            {
                b_friend_name.text = string.Format("{0}" + "({1})", data.nickname, data.pf_name);
            }
            GlobalFunction.ChangeRawImage(b_friend_icon, string.Format("headicon/{0}.png", "ui_head_wanglu"), false, false);
            b_friend_level.text = data.lv.ToString();
            friendData = data;
            // default_donate and can_donate leave the button active, showing send or receive;
            // have_donate and all_donate show the same icons grayed.
            switch (data.donate_state)
            {
                case e_donate_state.default_donate:
                    //赠送
                    SetGiveStrengthBtnGray(false);
                    b_send.gameObject.SetActive(true);
                    b_recive.gameObject.SetActive(false);
                    break;
                case e_donate_state.have_donate:
                    //已赠送
                    SetGiveStrengthBtnGray(true);
                    b_send.gameObject.SetActive(true);
                    b_recive.gameObject.SetActive(false);
                    break;
                case e_donate_state.can_donate:
                    //领取
                    SetGiveStrengthBtnGray(false);
                    b_send.gameObject.SetActive(false);
                    b_recive.gameObject.SetActive(true);
                    break;
                case e_donate_state.all_donate:
                    //已赠送
                    SetGiveStrengthBtnGray(true);
                    b_send.gameObject.SetActive(false);
                    b_recive.gameObject.SetActive(true);
                    break;
            }

            // Pooled rows are reinitialized, so the handlers are set rather than added to keep one
            // handler per click.
            Utility.SetButtonEvent(b_btn_delete, OnDeleteFriend);
            Utility.SetButtonEvent(b_btn_talk, OnTalkToFriend);
            Utility.SetButtonEvent(b_btn_give, OnGiveStrength);
        }

        public void OnDeleteFriend(Button btn)
        {
            if (btn == null) return;
            friend_item t_item = btn.transform.parent.GetComponent<friend_item>();
            if (t_item == null) return;

            //移除好友弹窗
            GlobalFunction.ShowBox1(string.Format( Singleton<CommonMsgConfig>.instance.GetString(1228), t_item.friendData.nickname), 2, false, delegate (MsgBoxData data)
            {
                Proxy<FriendProxy>.Instance.c2s_friend_del(t_item.friendData.friend_id);
            }, null, "确认", "取消", null);
        }

        public void OnTalkToFriend(Button btn)
        {
            GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(102));
        }

        public void OnGiveStrength(Button btn)
        {
            if (btn == null) return;
            friend_item t_item = btn.transform.parent.GetComponent<friend_item>();
            if (t_item == null) return;
            // Both giving and receiving are gated by mRemainDonateNum, so with 0 left a row in
            // can_donate state only shows a tip.
            if(t_item.friendData.donate_state == e_donate_state.default_donate 
                || t_item.friendData.donate_state == e_donate_state.can_donate)
            {
                //赠送、领取
                if (Proxy<FriendProxy>.Instance.mRemainDonateNum > 0)
                {
                    Proxy<FriendProxy>.Instance.c2s_friend_donate(t_item.friendData.friend_id);
                }
                else
                {
                    GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(103));
                }
            }
            else
            {
                GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(104));
            }
        }

        /// <summary>
        /// Grays or restores both the send and the receive image as well as the icon and the
        /// button's own Image, so whichever of the two is visible matches the state.
        /// </summary>
        public void SetGiveStrengthBtnGray(bool bGray)
        {
            if (bGray)
            {
                GlobalFunction.SetImgToGray(b_send);
                GlobalFunction.SetImgToGray(b_recive);
                GlobalFunction.SetImgToGray(b_give_icon);
                Image t_img = b_btn_give.GetComponent<Image>();
                if(t_img != null)
                {
                    GlobalFunction.SetImgToGray(t_img);
                }
            }
            else
            {
                GlobalFunction.SetImgGrayToNormal(b_send);
                GlobalFunction.SetImgGrayToNormal(b_recive);
                GlobalFunction.SetImgGrayToNormal(b_give_icon);
                Image t_img = b_btn_give.GetComponent<Image>();
                if (t_img != null)
                {
                    GlobalFunction.SetImgGrayToNormal(t_img);
                }
            }
        }
    }
    friend_item b_t_friend_item;
    PoolManager.PoolGroup m_friend_pool_group;
    PoolManager.PrefabPool m_friend_pool;
    #endregion

    /// <summary>
    /// Placeholder shown when the current friend list is empty; b_noadd is the one shown when the
    /// request list is empty.
    /// </summary>
    Transform b_nofreind;
    Transform b_3dimage1;
    Transform b_noadd;
    //好友申请为空
    Transform b_3dimage2;

    /// <summary>
    /// Opens the panel full screen and on the view stack, routed through
    /// LoginProxy.DoNetworkAction; body, if given, reaches OnRefreshPanel as the tab to show.
    /// </summary>
    public static void OpenPanel(Action<GameObject, object> openedHandle = null, object body = null)
    {
        string name = nameof(ui_friend_main);
        var openMsg = new OpenPanelMsg
        {
            Depth = 0,
            IsFullScreen = true,
            ABName = name,
            PanelName = name,
            OpenedHandle = openedHandle,
            Body = body,
            IsInStack = true,
        };
        Proxy<LoginProxy>.Instance.DoNetworkAction(GlobalFunction.OpenPanel, openMsg);
    }

    //注册监听事件
    public override void RegNotifacationAndHandler()
    {
        RegNotifacationAndHandler(ENotificationIDs.ui_friend_refresh, this.OnRefresh);
        RegNotifacationAndHandler(ENotificationIDs.ui_friend_show_hide_lihui, this.OnShowFriendLiHui);
        RegNotifacationAndHandler(ENotificationIDs.ui_red_info, this.OnRefreshRed);
        RegNotifacationAndHandler(ENotificationIDs.ALL_INFO_UPDATE, OnReconnect);
    }

    public override void AddComponentEvents()
    {
        Utility.AddButtonEvent(b_close, OnClose);
        Utility.AddButtonEvent(b_btn_add_friend, OnAddFriend);
        Utility.AddButtonEvent(b_btn_ignore_all, OnIgnoreAllApply);
        Utility.AddButtonEvent(b_btn_agree_all, OnAgreeAllApply);
    }

    //刷新页面
    public override void OnRefreshPanel(object obj)
    {
        // obj must be a PageType when it isn't null, or the cast throws.
        if (obj != null)
        {
            mPageType = (PageType)obj;
        }

        // Pools must exist before UpdatePage and OnRefresh spawn rows into them.
        PoolCreate();

        ShowPage();
        UpdatePage();
        RequestData();

        // The two 3D images are loaded on every refresh, after the tab and data requests.
        Load3DLiHui();
    }

    public void Load3DLiHui()
    {
        // Read before the asynchronous load so the callback uses the canvas order of the moment of
        // the call.
        var canvasOrder = gameObject.GetComponent<Canvas>().sortingOrder;

        ResourceManager.Instance.LoadPrefabGO("c_ui_image_wanglu", (str, obj) =>
        {
            // The model takes the UI layer of b_3dimage1 and draws one sorting step above the
            // canvas; with canvas order 5 both groups get 6.
            ui_story.set_layer(obj, b_3dimage1.gameObject.layer);
            var sortGroup = b_3dimage1.GetComponent<UnityEngine.Rendering.SortingGroup>();
            if (sortGroup)
            {
                sortGroup.sortingOrder = canvasOrder + 1;
            }

            obj.transform.SetParent(b_3dimage1.transform, false);

            sortGroup = b_3dimage2.GetComponent<UnityEngine.Rendering.SortingGroup>();
            if (sortGroup)
            {
                sortGroup.sortingOrder = canvasOrder + 1;
            }

            //重新创建一个//显示时位置不是中心点
            var go = GameObject.Instantiate(obj);
            go.transform.SetParent(b_3dimage2.transform, false);
        });

    }

    /// <summary>
    /// b_nofreind is shown only when the body is true and the current friend tab's list is empty;
    /// on the request tab or with false it stays hidden.
    /// </summary>
    public void OnShowFriendLiHui(INotification noti)
    {
        bool isOpen = false;
        if (!(bool)noti.Body)
        {
            isOpen = false;
        }
        else if (mPageType == PageType.eGameFriend)
        {
            if(Proxy<FriendProxy>.Instance.mGameFriendList.Count > 0)
            {
                isOpen = false;
            }
            else
            {
                isOpen = true;
            }
        }
        else if(mPageType == PageType.ePlatformFriend)
        {
            if (Proxy<FriendProxy>.Instance.mPlatformFriendList.Count > 0)
            {
                isOpen = false;
            }
            else
            {
                isOpen = true;
            }
        }

        b_nofreind.gameObject.SetActive(isOpen);
    }

    private void OnReconnect(INotification notification)
    {
        // Re-asks for the current tab's data after ALL_INFO_UPDATE so the lists match the server
        // again.
        RequestData();
    }

    public override void OnRestoreUI()
    {
        Proxy<LoginProxy>.Instance.NeedNetwork = true;
    }

    private void OnRefreshRed(INotification noti)
    {
        // Only the friend red point redraws the tabs; other red point changes are ignored.
        var rid = (RedPointEnum)noti.Body;
        if (rid != RedPointEnum.e_friend)
            return;

        UpdatePage();
    }

    /// <summary>
    /// Despawns and rebuilds all three tabs each time, which also refreshes the selected styling
    /// and the request tab's red point.
    /// </summary>
    public void UpdatePage()
    {
        m_page_pool_group.DespawnAll();

        for (int i = 0; i < (int)PageType.eMax; i++)
        {
            Transform t_page_item = m_page_pool_group.Spawn(b_t_page_item.transform, b_left_grid.transform);
            page_item t_item = t_page_item.GetComponent<page_item>();
            t_item.pageType = (PageType)i;
            Utility.SetButtonEvent(t_item.b_page_bg, OnPage);
            switch (t_item.pageType)
            {
                case PageType.ePlatformFriend:
                    GlobalFunction.ChangeSprite(t_item.b_page_name, "ui_haoyou_button_pingtaihaoyou");
                    break;
                case PageType.eGameFriend:
                    GlobalFunction.ChangeSprite(t_item.b_page_name, "ui_haoyou_button_youxihaoyou");
                    break;
                case PageType.eFriendApply:
                    GlobalFunction.ChangeSprite(t_item.b_page_name, "ui_haoyou_button_shenqingliebiao");
                    t_item.b_red_point.gameObject.SetActive(Proxy<RedPointProxy>.Instance.IsRed(RedPointEnum.e_friend, 0));
                    break;
            }
            if (t_item.pageType == mPageType)
            {
                // Only the tab equal to mPageType gets the selected background; all others get the
                // plain one in white.
                t_item.b_page_name.color = new Color(0.57f, 0.2f, 0.09f);
                GlobalFunction.ChangeSprite(t_item.b_page_bg.GetComponent<Image>(), "ui_main_button_fenye1");
            }
            else
            {
                t_item.b_page_name.color = Color.white;
                GlobalFunction.ChangeSprite(t_item.b_page_bg.GetComponent<Image>(), "ui_main_button_fenye2");
            }
        }
    }

    public void RequestData()
    {
        // The platform tab asks nothing of the server and only raises ui_friend_refresh at once,
        // so OnRefresh runs on whatever platform list FriendProxy already holds.
        switch (mPageType)
        {
            case PageType.ePlatformFriend:
                GlobalFunction.SendNotification(ENotificationIDs.ui_friend_refresh);
                break;
            case PageType.eGameFriend:
                Proxy<FriendProxy>.Instance.c2s_get_friend_list(false);
                break;
            case PageType.eFriendApply:
                Proxy<FriendProxy>.Instance.c2s_get_friend_apply_list();
                break;
        }
    }

    public void ShowPage()
    {
        switch (mPageType)
        {
            case PageType.ePlatformFriend:
                b_platform_friend_view.gameObject.SetActive(true);
                b_game_friend_view.gameObject.SetActive(false);
                b_friend_apply_view.gameObject.SetActive(false);
                break;
            case PageType.eGameFriend:
                b_platform_friend_view.gameObject.SetActive(false);
                b_game_friend_view.gameObject.SetActive(true);
                b_friend_apply_view.gameObject.SetActive(false);
                break;
            case PageType.eFriendApply:
                b_platform_friend_view.gameObject.SetActive(false);
                b_game_friend_view.gameObject.SetActive(false);
                b_friend_apply_view.gameObject.SetActive(true);
                break;
        }
    }

    public void OnRefresh(INotification notification)
    {
        // Both counters read as current over limit, for example 3 received against a limit of 10
        // gives "3/10".
        b_receive_strength_num.text = string.Format("{0}/{1}", Proxy<FriendProxy>.Instance.mReceiveDonateNum, Singleton<FriendConfig>.instance.GetReceiveStrengthUpLimit());
        b_remain_give_strength_num.text = string.Format("{0}/{1}", Proxy<FriendProxy>.Instance.mRemainDonateNum, Singleton<FriendConfig>.instance.GetGiveStrengthUpLimit());

        switch (mPageType)
        {
            // For platform friends only the count and the empty placeholder are updated; no rows
            // are spawned into b_platform_friend_grid.
            case PageType.ePlatformFriend:
                b_friend_up_limit.text = string.Format("{0}/{1}", Proxy<FriendProxy>.Instance.mPlatformFriendList.Count, Singleton<FriendConfig>.instance.GetFriendNumUpLimit());
                b_friend_up_limit.gameObject.SetActive(true);

                if (Proxy<FriendProxy>.Instance.mPlatformFriendList.Count == 0)
                {
                    b_nofreind.gameObject.SetActive(true);
                    b_noadd.gameObject.SetActive(false);
                }
                else
                {
                    b_nofreind.gameObject.SetActive(false);
                    b_noadd.gameObject.SetActive(false);
                }
                break;
            case PageType.eGameFriend:
                b_friend_up_limit.text = string.Format("{0}/{1}", Proxy<FriendProxy>.Instance.mGameFriendList.Count, Singleton<FriendConfig>.instance.GetFriendNumUpLimit());
                b_friend_up_limit.gameObject.SetActive(true);

                // All old rows go back to the pool before the list is drawn again, so repeated
                // refreshes don't pile up rows.
                m_friend_pool_group.DespawnAll();
                if (Proxy<FriendProxy>.Instance.mGameFriendList.Count == 0)
                {
                    b_nofreind.gameObject.SetActive(true);
                    b_noadd.gameObject.SetActive(false);
                }
                else
                {
                    b_nofreind.gameObject.SetActive(false);
                    b_noadd.gameObject.SetActive(false);
                    for (int i = 0; i < Proxy<FriendProxy>.Instance.mGameFriendList.Count; i++)
                    {
                        var t_data = Proxy<FriendProxy>.Instance.mGameFriendList[i];
                        Transform t_friend_item = m_friend_pool_group.Spawn(b_t_friend_item.transform, b_game_friend_grid.transform);
                        friend_item t_item = t_friend_item.GetComponent<friend_item>();
                        t_item.Init(t_data);
                    }
                }
                break;
            case PageType.eFriendApply:
                b_friend_up_limit.gameObject.SetActive(false);

                // Same despawn and respawn for requests; the friend counter is hidden here because
                // it counts friends, not requests.
                m_apply_pool_group.DespawnAll();
                if (Proxy<FriendProxy>.Instance.mApplyList.Count == 0)
                {
                    b_nofreind.gameObject.SetActive(false);
                    b_noadd.gameObject.SetActive(true);
                }
                else
                {
                    b_nofreind.gameObject.SetActive(false);
                    b_noadd.gameObject.SetActive(false);
                    for (int i = 0; i < Proxy<FriendProxy>.Instance.mApplyList.Count; i++)
                    {
                        var t_data = Proxy<FriendProxy>.Instance.mApplyList[i];
                        Transform t_apply_item = m_apply_pool_group.Spawn(b_t_apply_item.transform, b_friend_apply_grid.transform);
                        apply_item t_item = t_apply_item.GetComponent<apply_item>();
                        t_item.Init(t_data);
                    }
                }
                break;
        }
    }

    public void OnClose()
    {
        // Closes the network panel before going back a view.
        Proxy<LoginProxy>.Instance.CloseNetworkPanel();
        Singleton<ViewControl>.instance.DoBack();
    }

    /// <summary>
    /// Switching to the request tab clears its red point before the tabs are redrawn, so the dot
    /// disappears at once.
    /// </summary>
    public void OnPage(Button btn)
    {
        if (btn == null) return;
        page_item t_item = btn.transform.parent.GetComponent<page_item>();
        if (t_item == null) return;
        mPageType = t_item.pageType;
        if(mPageType == PageType.eFriendApply)
        {
            Proxy<RedPointProxy>.Instance.SubRedPoint(RedPointEnum.e_friend);
        }
        ShowPage();
        UpdatePage();
        RequestData();
    }

    public void OnAddFriend()
    {
        // Hides the empty placeholder while the add panel is on top; the add panel sends true
        // again when it is destroyed.
        SendNotification(ENotificationIDs.ui_friend_show_hide_lihui, false);
        //请求验证
        GlobalFunction.OpenPanel(nameof(ui_friend_add));
    }

    public void OnIgnoreAllApply()
    {
        if (Proxy<FriendProxy>.Instance.mApplyList.Count > 0)
        {
            List<long> IDlist = new List<long>();
            for (int i = 0; i < Proxy<FriendProxy>.Instance.mApplyList.Count; i++)
            {
                var ID = Proxy<FriendProxy>.Instance.mApplyList[i].friend_id;
                IDlist.Add(ID);
            }

            // Rejects every entry in the list, answered or not, passing 2 as the first argument.
            Proxy<FriendProxy>.Instance.c2s_friend_apply_reject_reply(2, IDlist);
        }
    }

    public void OnAgreeAllApply()
    {
        if (Proxy<FriendProxy>.Instance.mApplyList.Count > 0)
        {
            List<long> IDlist = new List<long>();
            for (int i = 0; i < Proxy<FriendProxy>.Instance.mApplyList.Count; i++)
            {
                // Only requests still open (mApplyCode -1) are sent; if every entry is already
                // answered, an empty list is still sent.
                if(Proxy<FriendProxy>.Instance.mApplyList[i].mApplyCode == -1)
                {
                    var ID = Proxy<FriendProxy>.Instance.mApplyList[i].friend_id;
                    IDlist.Add(ID);
                }
            }
            Proxy<FriendProxy>.Instance.c2s_friend_apply_agree_reply(IDlist);
        }
    }

    public override void OnDestroy()
    {
        base.OnDestroy();

        PoolDelete();
    }

    private void PoolCreate()
    {
        // Each group name is the class name plus a suffix, so a second open panel of this type
        // would ask for the same names.
        m_page_pool_group = PoolManager.PoolManager.groups.Create(GetType().ToString() + "m_page_pool_group");
        m_page_pool = new PoolManager.PrefabPool();
        m_page_pool.logMessages = false;
        m_page_pool.prefab = b_t_page_item.transform;
        m_page_pool_group.CreatePool(m_page_pool);

        m_friend_pool_group = PoolManager.PoolManager.groups.Create(GetType().ToString() + "m_friend_pool");
        m_friend_pool = new PoolManager.PrefabPool();
        m_friend_pool.logMessages = false;
        m_friend_pool.prefab = b_t_friend_item.transform;
        m_friend_pool_group.CreatePool(m_friend_pool);

        m_apply_pool_group = PoolManager.PoolManager.groups.Create(GetType().ToString() + "m_apply_pool");
        m_apply_pool = new PoolManager.PrefabPool();
        m_apply_pool.logMessages = false;
        m_apply_pool.prefab = b_t_apply_item.transform;
        m_apply_pool_group.CreatePool(m_apply_pool);
    }

    private void PoolDelete()
    {
        // Each group is checked for null so a panel destroyed before OnRefreshPanel created its
        // pools does not throw.
        if (m_page_pool_group != null)
        {
            m_page_pool_group.Destroy();
        }
        if (m_friend_pool_group != null)
        {
            m_friend_pool_group.Destroy();
        }
        if (m_apply_pool_group != null)
        {
            m_apply_pool_group.Destroy();
        }
    }
}
