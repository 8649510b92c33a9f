/*
 * Runs a full-screen achievement panel with three pages: achievement chapters, collection goals
 * and a partner gallery filtered by quality. OpenPanel asks the server for the achievement list
 * and opens the panel. OnRefreshPanel builds a reward-icon pool, the three page tabs and six
 * filter tabs, then shows the first page. ShowPage turns page sections on and off and rebuilds
 * their lists through warp scroll views. When the list arrives, OnGetAchieveList redraws red
 * points and the current page. Nested components draw each row and read back the panel's current
 * chapter and selected goal, so those must be set before their lists are built.
 */
using UnityEngine;
using DG.Tweening;
using System;
using PoolManager;
using System.Linq;
using UnityEngine.UI;
using TMPro;
using NetProtocal;
using UnityEngine.Events;


/// <summary>
/// The current page, chapter, selected collection goal and quality filter are held as fields so
/// that page switches and server refreshes can redraw the same selection.
/// </summary>
internal class ui_achievement : BaseUIPanel
{
    #region 组件定义

    private YYRawImage b_bg2;
    private GridLayoutGroup b_right_Grid;
    private Button b_back;

    private Transform b_tujian;
    private YYUIWarpContent b_tujian_scroll_view;
    private Transform b_partner_grid;
    private Button b_shaixuan;
    private GridLayoutGroup b_shaixuan_grid;
    private Transform b_left;
    private YYRawImage b_left_bg;
    private TextMeshProUGUI b_left_title;
    private YYUIWarpContent b_left_scroll_view;
    private Transform b_left_grid;
    private Transform b_right;

    private Transform b_shouji;
    private TextMeshProUGUI b_right_title;
    private TextMeshProUGUI b_right_plan;
    private GridLayoutGroup b_shoujireward_grid;
    private Button b_shouji_lingqu;
    private Transform b_chengjiu;
    private YYUIWarpContent b_right_scroll_view;
    private Transform b_chengjiu_grid;

    /// <summary>
    /// Only b_t_reward (the pool prefab), b_t_right_btn and b_t_sx are used as templates here; the
    /// tab templates are cloned with Instantiate.
    /// </summary>
    private chengjiu b_t_chengjiu;
    private reward b_t_reward;
    private right_btn b_t_right_btn;
    private left b_t_left;
    private sx b_t_sx;
    private partner b_t_partner;

    #endregion

    /// <summary>
    /// The numeric values matter: ShowPage uses (int)page - 1 as the child index of a tab in
    /// b_right_Grid, and right_btn indexes its sprite names by (int)page. The value none is 0, so
    /// it maps to the empty first name and to no tab.
    /// </summary>
    public enum achievePage
    {
        none,
        achieve,
        collect,
        illustrate
    }

    /// <summary>
    /// This starts as none, so the first ShowPage call has no previous tab to turn off.
    /// </summary>
    private achievePage curPage;
    private int curChapterId;
    /// <summary>
    /// A value of 0 means all qualities; 1 to 5 keep only partners of that quality. It is also the
    /// child index of the active filter tab in b_shaixuan_grid.
    /// </summary>
    private int curQuality;
    /// <summary>
    /// A value of 0 means no goal is selected. ShowPage resets it when it enters the collect page,
    /// so the first goal in the list is picked.
    /// </summary>
    private int curSelectAchieveId;

    /// <summary>
    /// One pool group supplies reward icons for the collect page and for every chengjiu row. It is
    /// created in OnRefreshPanel and destroyed in OnDestroy.
    /// </summary>
    private PoolGroup itemPoolGroup;
    private PrefabPool itemPool;

    public int CurChapterId { get { return curChapterId; } }
    public int CurSelectAchieveId { get { return curSelectAchieveId; } }

    public static void OpenPanel(Action<GameObject, object> openedHandle = null, object body = null)
    {
        var abAndPanelName = "ui_achievement";
        var param = new OpenPanelMsg
        {
            Depth = 0,
            IsFullScreen = true,
            ABName = abAndPanelName,
            PanelName = abAndPanelName,
            OpenedHandle = openedHandle,
            Body = body,
            BgType = 1,
        };
        
        // The callback sends the list request and then opens the panel. The reply arrives later as
        // ui_achieve_list and is handled by OnGetAchieveList.
        Proxy<LoginProxy>.Instance.DoNetworkAction(o =>
        {
            Proxy<AchievementProxy>.Instance.c2s_achieve_list();
            GlobalFunction.OpenPanel(param);
        });
    }

    /// <summary>
    /// Ten fixed slots, partner_1 to partner_10, must exist under b_shouji. Each gets a CollectItem
    /// and the shared partner click handler, and ShowCollectIcon later fills these same slots by
    /// name.
    /// </summary>
    public override void AddComponentEvents()
    {
        Utility.SetButtonEvent(b_back, OnClickBackBtn);
        Utility.SetButtonEvent(b_shouji_lingqu, OnClickShoujiBtn);
        for (var i = 1; i <= 10; i++)
        {
            var item = b_shouji.transform.Find("partner_" + i).GetComponent<Button>();
            item.gameObject.AddComponent<CollectItem>();
            Utility.SetButtonEvent(item, OnClickedPartner);
        }
    }

    public override void SetPanlAttribite()
    {
        PanelName = this.GetType().ToString();
        IsInStack = true;
        base.SetPanlAttribite();
    }

    public override void RegNotifacationAndHandler()
    {
        RegNotifacationAndHandler(ENotificationIDs.ui_achieve_list, OnGetAchieveList);
        RegNotifacationAndHandler(ENotificationIDs.ALL_INFO_UPDATE, OnReconnect);
    }

    /// <summary>
    /// After a full data refresh, the list is requested again so that the panel redraws through
    /// OnGetAchieveList.
    /// </summary>
    private void OnReconnect(INotification notification)
    {
        Proxy<AchievementProxy>.Instance.c2s_achieve_list();
    }

    /// <summary>
    /// The pool must exist before ShowPageBtn, because the first page builds chengjiu rows that
    /// spawn reward icons from itemPoolGroup.
    /// </summary>
    public override void OnRefreshPanel(object obj)
    {
        itemPoolGroup = PoolManager.PoolManager.groups.Create("achieveRewardItemIcon");
        itemPool = new PrefabPool();
        itemPool.logMessages = false;
        itemPool.prefab = b_t_reward.transform;
        itemPoolGroup.CreatePool(itemPool);

        ShowPageBtn();

        GlobalFunction.ChangeRawImage(b_bg2, "bg/ui_chengjiu_jiemian_dakuang.png");
        GlobalFunction.ChangeRawImage(b_left_bg, "bg/ui_chengjiu_jiemian_guahua.png");

        // The six filter tabs are created in order, so each tab's child index equals its Quality.
        // OnClickSX relies on this when it finds the old tab by curQuality. With curQuality 0, the
        // first tab ("all") starts highlighted.
        for (var i = 0; i < 6; i++)
        {
            var item = Instantiate(b_t_sx);
            item.Quality = i;
            item.transform.SetParent(b_shaixuan_grid.transform, false);
            Utility.SetButtonEvent(item.GetComponent<Button>(), OnClickSX);
            if (i == curQuality)
            {
                item.IsEnable = true;
            }
        }
    }

    /// <summary>
    /// Clicking the active tab does nothing. Otherwise the old tab is found by child index, turned
    /// off, the new tab is turned on, and the gallery is rebuilt with the new filter.
    /// </summary>
    private void OnClickSX(Button tar)
    {
        var item = tar.GetComponent<sx>();
        int type = item.Quality;
        if (curQuality == type)
        {
            return;
        }
        b_shaixuan_grid.transform.GetChild(curQuality).GetComponent<sx>().IsEnable = false;
        curQuality = type;
        item.IsEnable = true;
        ShowIllustrate();
    }

    /// <summary>
    /// Tabs are created in enum order, so child i belongs to page i + 1. All but the first start
    /// greyed. ShowPage then shows the achieve page, and because curPage is still none it does not
    /// return early.
    /// </summary>
    private void ShowPageBtn()
    {
        var pages = new[] { achievePage.achieve, achievePage.collect, achievePage.illustrate };
        for (var i = 0; i < pages.Length; i++)
        {
            var item = Instantiate(b_t_right_btn);
            item.Init(pages[i]);
            item.transform.SetParent(b_right_Grid.transform, false);
            Utility.SetButtonEvent(item.GetComponent<Button>(), OnClickedPageBtn);
            if (i != 0)
            {
                item.IsEnable = false;
            }
        }

        ShowPage(achievePage.achieve);
    }

    /// <summary>
    /// The red points on the tabs are refreshed first. ShowPage then runs with needRefresh so the
    /// page already shown is rebuilt from the new data instead of being skipped.
    /// </summary>
    private void OnGetAchieveList(INotification notification)
    {
        for (var i = 0; i < b_right_Grid.transform.childCount; i++)
        {
            var child = b_right_Grid.transform.GetChild(i);
            var item = child.GetComponent<right_btn>();
            item.ReSetRed();
        }

        ShowPage(curPage, true);
    }
    
    private void OnClickedPageBtn(Button tar)
    {
        var item = tar.GetComponent<right_btn>();
        ShowPage(item.Page);
    }

    /// <summary>
    /// The old tab is greyed before curPage changes, and the new tab is lit afterwards. Example:
    /// going from collect (2) to illustrate (3) greys child 1 and lights child 2. The left title is
    /// set only for pages that show the left list, because the illustrate page hides it.
    /// </summary>
    private void ShowPage(achievePage page, bool needRefresh = false)
    {
        if (curPage == page && !needRefresh)
        {
            return;
        }

        var lastIndex = (int)curPage - 1;
        if (curPage != achievePage.none && curPage != page)
        {
            var lastItem = b_right_Grid.transform.GetChild(lastIndex).GetComponent<right_btn>();
            lastItem.IsEnable = false;
        }

        curPage = page;

        switch (curPage)
        {
            case achievePage.achieve:
                ShowChapterList();
                b_left_title.text = Singleton<CommonMsgConfig>.instance.GetString(71); //目标
                break;
            case achievePage.collect:
                b_left_title.text = Singleton<CommonMsgConfig>.instance.GetString(72); //分类
                // Because this reset also runs on a needRefresh redraw, the selection on the
                // collect page returns to the first goal after each list update.
                curSelectAchieveId = 0;
                ShowCollect();
                break;
            case achievePage.illustrate:
                ShowIllustrate();
                break;
        }
        var index = (int)curPage - 1;
        var item = b_right_Grid.transform.GetChild(index).GetComponent<right_btn>();
        item.IsEnable = true;
    }

    private void OnClickBackBtn()
    {
        Proxy<LoginProxy>.Instance.CloseNetworkPanel();
        Singleton<ViewControl>.instance.DoBack();
    }

    public override void OnRestoreUI()
    {
        Proxy<LoginProxy>.Instance.NeedNetwork = true;
    }

    /// <summary>
    /// A chapter chosen earlier is kept across page switches; otherwise the first chapter from
    /// config is shown, so the chapter list must not be empty. ShowChapterAchieve runs before the
    /// left list is built so that curChapterId is already set when each left row checks
    /// parent.CurChapterId to mark itself selected.
    /// </summary>
    private void ShowChapterList()
    {
        b_tujian.gameObject.SetActive(false);
        b_left.gameObject.SetActive(true);
        b_right.gameObject.SetActive(true);
        b_shouji.gameObject.SetActive(false);
        b_chengjiu.gameObject.SetActive(true);

        Utility.RemoveAllChild(b_left_grid);
        var allChapterList = Singleton<AchievementChapterConfig>.instance.GetChapterList();
        if (curChapterId > 0)
        {
            ShowChapterAchieve(curChapterId);
        }
        else
        {
            ShowChapterAchieve(allChapterList[0].Id);
        }
        // The callback binds each row object to the chapter at that index and attaches the click
        // handler.
        b_left_scroll_view.Init(allChapterList.Count, (go, index) =>
        {
            var item = go.GetComponent<left>();
            item.Init(achievePage.achieve, allChapterList[index].Id, this);
            Utility.SetButtonEvent(item.GetComponent<Button>(), OnClickedChapter);
        });
    }

    /// <summary>
    /// The left list is not rebuilt. The loop goes over the rows that already exist and moves the
    /// selected mark to the row whose Id matches.
    /// </summary>
    private void OnClickedChapter(Button tar)
    {
        var item = tar.GetComponent<left>();
        var chapterId = item.Id;
        if (curChapterId == chapterId)
        {
            return;
        }
        ShowChapterAchieve(chapterId);
        var count = b_left_grid.transform.childCount;
        for (int i = 0; i < count; i++)
        {
            item = b_left_grid.transform.GetChild(i).GetComponent<left>();
            item.b_selected.gameObject.SetActive(item.Id == chapterId);
        }
    }
    
    /// <summary>
    /// Sets the current chapter and fills the right list with that chapter's achievements. Each row
    /// gets the reward template and the shared pool so it can recycle its icons.
    /// </summary>
    private void ShowChapterAchieve(int chapterId)
    {
        curChapterId = chapterId;
        Utility.RemoveAllChild(b_chengjiu_grid);
        var achieveList = Singleton<AchievementConfig>.instance.GetChapterAchieveList(chapterId);
        b_right_scroll_view.Init(achieveList.Count, (go, index) =>
        {
            var item = go.GetComponent<chengjiu>();
            item.Init(achieveList[index].Id, b_t_reward, itemPoolGroup);
        });
    }

    /// <summary>
    /// Collection goals are the achievements that config returns for chapter id 0, and that list
    /// must not be empty. As in ShowChapterList, the selection is applied before the left list is
    /// built so rows can read CurSelectAchieveId.
    /// </summary>
    private void ShowCollect()
    {
        b_tujian.gameObject.SetActive(false);
        b_left.gameObject.SetActive(true);
        b_right.gameObject.SetActive(true);
        b_shouji.gameObject.SetActive(true);
        b_chengjiu.gameObject.SetActive(false);

        Utility.RemoveAllChild(b_left_grid);
        var achieveList = Singleton<AchievementConfig>.instance.GetChapterAchieveList(0);
        if (curSelectAchieveId > 0)
        {
            ShowCollectItem(curSelectAchieveId);
        }
        else
        {
            ShowCollectItem(achieveList[0].Id);
        }
        b_left_scroll_view.Init(achieveList.Count, (go, index) =>
        {
            var item = go.GetComponent<left>();
            item.Init(achievePage.collect, achieveList[index].Id, this);
            Utility.SetButtonEvent(item.GetComponent<Button>(), OnClickedCollect);
        });
    }

    /// <summary>
    /// Works like OnClickedChapter but keys on the goal id: a repeat click is ignored and only the
    /// selected marks change.
    /// </summary>
    private void OnClickedCollect(Button tar)
    {
        var item = tar.GetComponent<left>();
        var achieveId = item.Id;
        if (curSelectAchieveId == achieveId)
        {
            return;
        }
        ShowCollectItem(achieveId);
        var count = b_left_grid.transform.childCount;
        for (int i = 0; i < count; i++)
        {
            item = b_left_grid.transform.GetChild(i).GetComponent<left>();
            item.b_selected.gameObject.SetActive(item.Id == achieveId);
        }
    }

    /// <summary>
    /// State 2 means the reward can be claimed and enables the claim button. State 3 picks message
    /// 73 for the label, and any other state picks 74.
    /// </summary>
    private void ShowCollectItem(int achieveId)
    {
        curSelectAchieveId = achieveId;
        var cfg = Singleton<AchievementConfig>.instance.Get(achieveId);
        var info = Proxy<AchievementProxy>.Instance.GetAchieveInfo(achieveId);

        b_right_title.text = cfg.Achieve_name;
        b_right_plan.text = $"{info.content}/{cfg.Finish_num}";

        var isCanGet = info.state == 2;
        b_shouji_lingqu.enabled = isCanGet;
        b_shouji_lingqu.transform.Find("e_image_querenkuang").gameObject.SetActive(isCanGet);
        var lingquImage = b_shouji_lingqu.GetComponent<Image>();
        // The button's first material is stored once, before any graying, so it can be restored
        // when a later goal becomes claimable after SetImgToGray has replaced it.
        if (materialCache == null)
        {
            materialCache = lingquImage.material;
        }

        b_shouji_lingqu.GetComponentInChildren<TextMeshProUGUI>().text = info.state == 3
            ? Singleton<CommonMsgConfig>.instance.GetString(73)
            : Singleton<CommonMsgConfig>.instance.GetString(74);

        if (isCanGet)
        {
            lingquImage.material = materialCache;
        }
        else
        {
            GlobalFunction.SetImgToGray(lingquImage);
        }
        ShowCollectIcon(cfg);
        ShowCollectReward(cfg);
    }

    /// <summary>
    /// Slots are numbered from 1 while the config array starts at 0. Example: with 7 partners,
    /// slots 1 to 7 are filled and clickable, and slots 8 to 10 get the quality-1 frame, a hidden
    /// icon and no clicks. The config can list at most ten partners, because slot names only go up
    /// to partner_10.
    /// </summary>
    private void ShowCollectIcon(TDStruct.Achieve cfg)
    {
        for (var i = 1; i <= cfg.Partner_list.Length; i++)
        {
            var partnerId = cfg.Partner_list[i - 1];
            var partnerCfg = Singleton<PartnerConfig>.instance.Get(partnerId);
            var item = b_shouji.transform.Find("partner_" + i).GetComponent<CollectItem>();
            item.Info = partnerCfg;
            item.GetComponent<Button>().interactable = true;
        }

        if (cfg.Partner_list.Length >= 10)
        {
            return;
        }

        for (var i = cfg.Partner_list.Length + 1; i <= 10; i++)
        {
            var item = b_shouji.transform.Find("partner_" + i);
            GlobalFunction.ChangeSprite(item.Find("hb_bg").GetComponent<Image>(), string.Format("ui_head_kuang_{0}", 1));
            item.Find("hb_icon").gameObject.SetActive(false);
            item.GetComponent<Button>().interactable = false;
        }
    }

    /// <summary>
    /// The child count is read once, and only children that this pool spawned are despawned. Then
    /// one icon is spawned into the grid for each reward entry, so the grid ends up holding exactly
    /// the rewards of the selected goal.
    /// </summary>
    private void ShowCollectReward(TDStruct.Achieve cfg)
    {
        var rewardCfg = Singleton<RewardConfig>.instance.Get(cfg.Reward);
        var list = rewardCfg.GetRewardList();

        var count = b_shoujireward_grid.transform.childCount;
        for (int i = 0; i < count; i++)
        {
            var child3 = b_shoujireward_grid.transform.GetChild(i).GetComponent<reward>();
            if (itemPoolGroup.IsSpawned(child3.transform) ==true)
            {
                itemPoolGroup.Despawn(child3.transform);
            }
      }


      for (int i = 0; i < list.Count; i++)
        {
            var item = itemPoolGroup.Spawn(b_t_reward.transform,b_shoujireward_grid.transform).GetComponent<reward>();
            item.Info = list[i];
        }
    }

    /// <summary>
    /// A claim request is sent only when a goal is selected.
    /// </summary>
    private void OnClickShoujiBtn()
    {
        if (curSelectAchieveId > 0)
        {
            Proxy<AchievementProxy>.Instance.c2s_get_achieve_reward(curSelectAchieveId);
        }
    }

    /// <summary>
    /// Hides the left and right sections and fills the gallery with illustrated partners. When
    /// curQuality is above 0, only partners of that exact quality are kept; 0 keeps all of them.
    /// </summary>
    private void ShowIllustrate()
    {
        b_tujian.gameObject.SetActive(true);
        b_left.gameObject.SetActive(false);
        b_right.gameObject.SetActive(false);

        Utility.RemoveAllChild(b_partner_grid);
        var partnerList = Singleton<PartnerConfig>.instance.GetAllIllustratePartner();
        if (curQuality > 0)
        {
            partnerList = partnerList.FindAll(info => { return info.Quality == curQuality; });
        }
        b_tujian_scroll_view.Init(partnerList.Count, (go, index) =>
        {
            var item = go.GetComponent<partner>();
            item.Info = partnerList[index];
            Utility.SetButtonEvent(item.GetComponent<Button>(), OnClickedPartner);
        });
    }

    /// <summary>
    /// One handler serves both gallery cells (partner) and collect slots (CollectItem). It reads
    /// the partner data from whichever component the clicked button has and opens the partner info
    /// panel with it.
    /// </summary>
    private void OnClickedPartner(Button tar)
    {
        TDStruct.Partner info;
        var partner = tar.GetComponent<partner>();
        if (partner != null)
        {
            info = partner.Info;
        }
        else
        {
            var collectPartner = tar.GetComponent<CollectItem>();
            info = collectPartner.Info;
        }
        ui_partnerinfor.OpenPanel(null, info);
    }

    /// <summary>
    /// The pool group is destroyed with the panel. The achievement red point is cleared only when
    /// neither the achieve check nor the collect check at id 0 reports a pending item; these are
    /// the same checks the tabs use.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
        if (itemPoolGroup != null)
        {
            itemPoolGroup.Destroy();
        }
        if (!Proxy<AchievementProxy>.Instance.IsRedAchievement(0) && !Proxy<AchievementProxy>.Instance.IsRedCollect(0))
        {
            Proxy<RedPointProxy>.Instance.SubRedPoint(RedPointEnum.e_achievement, 0);
        }
    }

    /// <summary>
    /// One row of the chapter list. It shows the achievement name, a description, reward icons
    /// taken from the shared pool, and a claim button whose look follows the achievement state.
    /// </summary>
    public class chengjiu : MonoBehaviour
    {
        public TextMeshProUGUI b_chengjiu_title;
        public TextMeshProUGUI b_chengjiu_des;
        public GridLayoutGroup b_chengjiureward_grid;
        public Button b_lingqu;

        public Image b_yilingqu;

        int id;
        Material materialCache;

        public int Id
        {
            get { return id; }
        }

        public void Init(int achieveId, reward b_t_reward, PoolGroup itemPoolGroup)
        {
            id = achieveId;
            var cfg = Singleton<AchievementConfig>.instance.Get(id);
            var rewardCfg = Singleton<RewardConfig>.instance.Get(cfg.Reward);
            var list = rewardCfg.GetRewardList();
            var info = Proxy<AchievementProxy>.Instance.GetAchieveInfo(achieveId);

            b_chengjiu_title.text = cfg.Achieve_name;
            // Message 1182 is filled with the detail text plus a status. The status is message
            // 1183 only when content exactly equals Finish_num; otherwise it is 1184 filled with
            // progress. Example: content 3 of 5 gives 1184 formatted with 3 and 5.
            b_chengjiu_des.text = string.Format(Singleton<CommonMsgConfig>.instance.GetString(1182), cfg.Achieve_detail,info.content == cfg.Finish_num
                ? Singleton<CommonMsgConfig>.instance.GetString(1183)
                : string.Format(Singleton<CommonMsgConfig>.instance.GetString(1184), info.content, cfg.Finish_num));
            
            
            // Icons left over from the row's previous achievement are despawned before new ones
            // are spawned, so each row always shows only its current rewards.
            var count = b_chengjiureward_grid.transform.childCount;
            for (int i = 0; i < count; i++)
            {
                var child3 = b_chengjiureward_grid.transform.GetChild(i).GetComponent<reward>();
                if (itemPoolGroup.IsSpawned(child3.transform) ==true)
                {
                    itemPoolGroup.Despawn(child3.transform);
                }
            }
            
            for (int i = 0; i < list.Count; i++)
            {
                var item = itemPoolGroup.Spawn(b_t_reward.transform,b_chengjiureward_grid.transform).GetComponent<reward>();
                item.Info = list[i];
            }
            
            
    //领取按钮
            var isCanGet = info.state == 2;
            b_lingqu.interactable = isCanGet;
            b_lingqu.transform.Find("e_image_querenkuang").gameObject.SetActive(isCanGet);
            // The original material is saved on the first Init. Claimable rows get it back; all
            // other rows have their material set to null.
            var Image = b_lingqu.GetComponent<Image>();
            if (materialCache == null)
            {
                materialCache = Image.material;
            }
            Image.material = isCanGet ? materialCache : null;
            // In state 3 the button is hidden and the claimed image is shown. In every other state
            // the button is shown and labelled with 1185 if it can be claimed, or 1186 if not.
            if (info.state == 3)
            {
                b_lingqu.gameObject.SetActive(false);
                b_yilingqu.gameObject.SetActive(true);
            }
            else
            {
                b_lingqu.GetComponentInChildren<TextMeshProUGUI>().text = isCanGet
                    ? Singleton<CommonMsgConfig>.instance.GetString(1185)
                    : Singleton<CommonMsgConfig>.instance.GetString(1186);
                b_lingqu.gameObject.SetActive(true);
                b_yilingqu.gameObject.SetActive(false);
                Utility.SetButtonEvent(b_lingqu, OnGetAchieveReward);
            }
        }

        private void OnGetAchieveReward()
        {
            Proxy<AchievementProxy>.Instance.c2s_get_achieve_reward(id);
        }
    }

    /// <summary>
    /// A reward icon. Setting Info draws the icon, quality frame and count, and attaches a
    /// long-press handler that opens the item tips.
    /// </summary>
    public class reward : MonoBehaviour
    {
        public YYRawImage b_Icon;
        public Image b_quality;
        public TextMeshProUGUI b_item_num;

        TDStruct.RewardInfo info;

        private float m_press_time;
        private int m_press_timer;

        public TDStruct.RewardInfo Info
        {
            get { return info; }
            set
            {
                info = value;
                // Rewards of type partner1 skip all drawing and the long-press setup.
                if (info.type == e_reward_type.partner1)
                    return;
                var cfg = Singleton<GoodsConfig>.instance.Get(info.id);
                b_item_num.text = info.num.ToString();
                // The count is shown only for amounts above 1.
                b_item_num.gameObject.SetActive(info.num > 1);
                GlobalFunction.ChangeRawImage(b_Icon, string.Format("item/{0}", cfg.Icon));
                GlobalFunction.ChangeSprite(b_quality, string.Format("ui_head_kuang_{0}", cfg.Quaily));
                GlobalFunction.AddLongPress(gameObject, OnPressItem);
            }
        }

        /// <summary>
        /// Pressing starts a 0.5-second timer. When it fires, it clears m_press_timer and opens the
        /// tips at the item's screen position. On release, a pending timer id (above 0) means the
        /// press was short, so the timer is cancelled and no tip appears. Otherwise the tip was
        /// opened, so it is closed.
        /// </summary>
        private void OnPressItem(GameObject obj, bool isDown)
        {
            if (isDown)
            {
                m_press_time = Time.fixedTime;
                m_press_timer = Singleton<TimerManager>.instance.AddTimerAction(0.5f, (id) =>
                {
                    m_press_timer = 0;
                    var tipsInfo = new ui_item_tips.TipsInfo();
                    tipsInfo._id = info.id;
                    tipsInfo._pos = Main.UIRootCamera().WorldToScreenPoint(obj.transform.position);
                    GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL,
                        new OpenPanelMsg("ui_item_tips", true, null, tipsInfo));
                }, info.id);
            }
            else
            {
                if (m_press_timer > 0)
                {
                    Singleton<TimerManager>.instance.RemoveTimer(m_press_timer);
                    m_press_timer = 0;
                }
                else
                {
                    GlobalFunction.ClosePanel("ui_item_tips");
                }
            }
        }
    }

    /// <summary>
    /// A quality filter tab. Quality indexes btnNames, so it must be between 0 and 5; 0 is the
    /// "all" label.
    /// </summary>
    public class sx : MonoBehaviour
    {
        public Image b_normal;
        public TextMeshProUGUI b_sxtext;
        public Image b_choose;
        public TextMeshProUGUI b_sxchoosetext;

        int quality;
        private bool isEnable;

        public int Quality
        {
            get { return quality; }
            set {
                quality = value;
                b_sxtext.text = btnNames[quality];
                b_sxchoosetext.text = btnNames[quality];
            }
        }

        /// <summary>
        /// Field initializers run before any setter call, so the label table is ready when
        /// OnRefreshPanel sets Quality.
        /// </summary>
        readonly string[] btnNames = new string[] {
            Singleton<CommonMsgConfig>.instance.GetString(70), //全部
            Singleton<CommonMsgConfig>.instance.GetString(1196),
            Singleton<CommonMsgConfig>.instance.GetString(1197),
            Singleton<CommonMsgConfig>.instance.GetString(1198),
            Singleton<CommonMsgConfig>.instance.GetString(1199),
            Singleton<CommonMsgConfig>.instance.GetString(1200),
        };

        /// <summary>
        /// Shows either the normal image or the chosen image, never both.
        /// </summary>
        public bool IsEnable
        {
            get { return isEnable; }
            set
            {
                isEnable = value;
                if (isEnable)
                {
                    b_normal.gameObject.SetActive(false);
                    b_choose.gameObject.SetActive(true);
                }
                else
                {
                    b_normal.gameObject.SetActive(true);
                    b_choose.gameObject.SetActive(false);
                }
            }
        }
    }
    
    /// <summary>
    /// A page tab. It keeps its page, shows a red point for the achieve and collect pages, and
    /// swaps its sprite when it is selected.
    /// </summary>
    public class right_btn : MonoBehaviour
    {
        public Image b_red_point;
        achievePage page;

        readonly string[] btnNames = new string[]
        {
            string.Empty, "ui_chengjiu_button_chengjiu", "ui_chengjiu_button_shouji", "ui_chengjiu_button_tujian"
        };

        bool isEnable = false;

        public void Init(achievePage val)
        {
            page = val;
            ReSetRed();
        }

        /// <summary>
        /// Only the achieve and collect pages have a red-point check here; the illustrate tab's red
        /// point is left as it is.
        /// </summary>
        public void ReSetRed()
        {
            if (page == achievePage.achieve)
            {
                var red = Proxy<AchievementProxy>.Instance.IsRedAchievement(0);
                b_red_point.gameObject.SetActive(red);
            }
            else if (page == achievePage.collect)
            {
                var red = Proxy<AchievementProxy>.Instance.IsRedCollect(0);
                b_red_point.gameObject.SetActive(red);
            }
        }

        public achievePage Page
        {
            get { return page;  }
        }

        public bool IsEnable
        {
            get { return isEnable; }
            set
            {
                isEnable = value;
                // A selected tab uses the base sprite name, and an unselected one adds "2".
                // Example: an unselected collect tab loads ui_chengjiu_button_shouji2.
                GlobalFunction.ChangeSprite(GetComponent<Image>(), string.Format("{0}{1}", btnNames[(int)page], isEnable ? string.Empty : "2"), null, false, true);
            }
        }
    }

    /// <summary>
    /// A gallery cell. Setting Info draws the name, quality frame and skin head icon, and passes
    /// whether the partner is missing from the player's partner history as the last argument of
    /// ChangeRawImage.
    /// </summary>
    public class partner : MonoBehaviour
    {
        public Image b_quality;
        public YYRawImage b_icon;
        public TextMeshProUGUI b_name;

        TDStruct.Partner info;

        public TDStruct.Partner Info { get { return info; }
            set {
                info = value;
                b_name.text = info.Name;
                GlobalFunction.ChangeSprite(b_quality, string.Format("ui_head_kuang_{0}", info.Quality));
                var skinCfg = Singleton<PartnerSkinConfig>.instance.Get(info.Skin_id);
                var collectionHistory = Proxy<PlayerProxy>.Instance.PlayerInfo.PartnerHistory;
                GlobalFunction.ChangeRawImage(
                    b_icon,
                    string.Format("headicon/{0}.png", skinCfg.Icon),
                    !collectionHistory.Contains(info.Partner_id));
            }
        }
    }

    /// <summary>
    /// One row type serves both the chapter list and the collect list, and the page given to Init
    /// picks which config it reads. The selected mark compares the row's id with the parent's
    /// current chapter or goal, so the parent must set that id before the list is built.
    /// </summary>
    public class left : MonoBehaviour
    {
        public YYRawImage b_leftgrid_bg;
        public TextMeshProUGUI b_leftgrid_text;
        public TextMeshProUGUI b_leftgrid_plan;
        public Image b_selected;
        public Image b_red_point;

        achievePage type;
        int id;
        public int Id { get { return id; } }

        ui_achievement parent;

        public void Init(achievePage itemType, int itemId, ui_achievement parentObj)
        {
            type = itemType;
            id = itemId;
            parent = parentObj;

            if (itemType == achievePage.achieve)
            {
                TDStruct.AchieveChapter cfg = Singleton<AchievementChapterConfig>.instance.Get(id);
                b_leftgrid_text.text = cfg.Name;
                // Shows progress as finished over total for the chapter. Example: 4 of 12
                // achievements done shows "4/12".
                var finishedNum = Proxy<AchievementProxy>.Instance.GetChapterProgress(id);
                var totalNum = Singleton<AchievementConfig>.instance.GetChapterAchieveCount(id);
                b_leftgrid_plan.text = $"{finishedNum}/{totalNum}";
                GlobalFunction.ChangeRawImage(b_leftgrid_bg, string.Format("achieve/{0}", cfg.Pic));
                b_selected.gameObject.SetActive(id == parent.CurChapterId);
                var red = Proxy<AchievementProxy>.Instance.IsRedAchievement(id);
                b_red_point.gameObject.SetActive(red);
            }
            else
            {
                TDStruct.Achieve cfg = Singleton<AchievementConfig>.instance.Get(id);
                var info = Proxy<AchievementProxy>.Instance.GetAchieveInfo(id);
                b_leftgrid_text.text = cfg.Achieve_name;
                b_leftgrid_plan.text = $"{info.content}/{cfg.Finish_num}";
                GlobalFunction.ChangeRawImage(b_leftgrid_bg, string.Format("achieve/{0}", cfg.Pic));
                b_selected.gameObject.SetActive(id == parent.CurSelectAchieveId);
                var red = Proxy<AchievementProxy>.Instance.IsRedCollect(id);
                b_red_point.gameObject.SetActive(red);
            }
        }
    }
    
    
/// <summary>
/// Fills one fixed collect slot. The icon is turned back on because ShowCollectIcon hides it in
/// empty slots, and the frame is reset from the default quality-1 frame to the partner's quality.
/// </summary>
public class CollectItem : MonoBehaviour
{
    private TDStruct.Partner info;

    public TDStruct.Partner Info
    {
        get { return info; }
        set
        {
            info = value;
            var icon = transform.Find("hb_icon").GetComponent<RawImage>();
            icon.gameObject.SetActive(true);
            var icon_name = Singleton<PartnerSkinConfig>.instance.Get(info.Skin_id).Icon;
            var collectionHistory = Proxy<PlayerProxy>.Instance.PlayerInfo.PartnerHistory;
            GlobalFunction.ChangeSprite(transform.Find("hb_bg").GetComponent<Image>(),
                string.Format("ui_head_kuang_{0}", info.Quality));
            GlobalFunction.ChangeRawImage(
                icon,
                string.Format("headicon/{0}.png", icon_name),
                !collectionHistory.Contains(info.Partner_id));
        }
    }
    
    
}


    #region 材料
    /// <summary>
    /// Used only by ShowCollectItem to keep the claim button's first material; each chengjiu row
    /// keeps its own copy.
    /// </summary>
    Material materialCache;
    #endregion
}
