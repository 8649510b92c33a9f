/*
 * Shows the task news screen: a row of chapter buttons, the chosen chapter's main news text with
 * up to three reward icons, and a pooled list of sub news cards. A second panel shows a short
 * timed notice for one news entry. OnRefreshPanel starts on the chapter of the player's current
 * main task and builds the card pool, the placeholder objects and the chapter buttons. ShowChapter
 * then redraws everything that depends on the chapter, and clicking another chapter only changes
 * _curChapter and calls ShowChapter again. GetSectionDetail is shared by the main text and every
 * sub card. It turns an entry's sections into text, masks the sections whose tasks are not
 * finished, and returns a scroll position for the latest finished section.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using UnityEngine.EventSystems;
using System;
using UnityEngine.UI;
using TDStruct;
using Assets.Game.Proxy.Player;
using Newtonsoft.Json;
using DG.Tweening;
using TMPro;


internal class ui_task_news : BaseUIPanel
{

    /// <summary>
    /// One pooled sub news card, spawned and filled by SetSubTaskNews.
    /// </summary>
    public class subNewsItem : MonoBehaviour
    {
        public Text b_titleTxt;

        public ScrollRect b_subitem;

        public Text b_sectionText;

        TaskSecret info;
        /// <summary>
        /// Fills the title and the masked section text, then scrolls the card to the position
        /// GetSectionDetail returned.
        /// </summary>
        public void Init(TaskSecret val)
        {
            info = val;
            b_titleTxt.text = info.Name;
            float pos;

            b_sectionText.text = GetSectionDetail(info, out pos);
            Vector2 size = b_sectionText.rectTransform.sizeDelta;
            // Resizes the text to its preferred height before scrolling, so the content the scroll
            // rect moves over covers the whole text.
            b_sectionText.rectTransform.sizeDelta = new Vector2(size.x, b_sectionText.preferredHeight);
            b_subitem.normalizedPosition = new Vector2(0, pos);
        }
    }


    /// <summary>
    /// One chapter button. The chapter number is drawn with digit images, and chapters beyond the
    /// player's current one are shown locked.
    /// </summary>
    public class chapterItem : MonoBehaviour
    {
        public Image b_isCurrent;
        public Image b_chapterImg;
        public GridLayoutGroup b_numGrid;
        public TextMeshProUGUI b_txt1;
        public TextMeshProUGUI b_txt2;

        /// <summary>
        /// Chapter id, read back by ShowChapter to mark the current button and by OnChapterItem to
        /// pick the chapter.
        /// </summary>
        public int id;

        public void Init(int chapterId, string name, numImg b_t_numImg)
        {
            id = chapterId;
            char[] nums = id.ToString().ToCharArray();
            numImg item;
            int num;
            int currentChapterId = Proxy<TaskProxy>.Instance.GetMainTaskInfo().Cfg.Chapter_id;

            // Chapters after the current main task's chapter are locked. The button is grayed, its
            // raycasts and interaction are turned off, and both texts come from the message config
            // instead of the name.
            if (id > currentChapterId)
            {
                    Image image = GetComponent<Image>();
                    image.raycastTarget = false;
                    GlobalFunction.SetImgToGray(image);
                    GlobalFunction.ChangeSprite(b_chapterImg, "ui_history_button_weikaiqizhangjie");
                    b_txt1.text = Singleton<CommonMsgConfig>.instance.GetString(181);
                    b_txt2.text = Singleton<CommonMsgConfig>.instance.GetString(182);
                    GetComponent<Button>().interactable = false;
            }
            else
            {
                // For an unlocked chapter the name is split into its first two characters and the
                // rest, one per text field.
                b_txt1.text = name.Substring(0, 2);
                b_txt2.text = name.Substring(2);
            }
         
            for (int i = 0; i < nums.Length; i++)
            {
                // Subtracting 48 (the character code of '0') turns each digit character into its
                // value, so chapter 12 adds two digit images with sprites ui_history_1 and
                // ui_history_2.
                num = Convert.ToInt32(nums[i]) - 48;
                item = GameObject.Instantiate(b_t_numImg);
                GlobalFunction.ChangeSprite(item.GetComponent<Image>(), "ui_history_" + num);
                item.transform.SetParent(b_numGrid.transform, false);
            }
        }
    }


    /// <summary>
    /// Reward icon in the award grid. Holding it down opens the item tips panel for that reward.
    /// </summary>
    public class itemIcon : MonoBehaviour
    {
        public YYRawImage b_Icon;
        public Image b_quality;

        private RewardInfo _rewardInfo;

        private float m_press_time;
        private int m_press_timer;

        public RewardInfo rewardInfo
        {
            get
            {
                return _rewardInfo;
            }
            set
            {
                _rewardInfo = value;
                // Partner rewards stop here, so they get no icon, no quality frame and no press
                // handler.
                if (_rewardInfo.type == NetProtocal.e_reward_type.partner1)
                {
                    return;
                }
                TDStruct.Goods Info = Singleton<GoodsConfig>.instance.Get(_rewardInfo.id);
                GlobalFunction.ChangeRawImage(b_Icon, string.Format("item/{0}", Info.Icon));
                GlobalFunction.ChangeSprite(b_quality, string.Format("ui_head_kuang_{0}", Info.Quaily), null, false, false);
                GlobalFunction.AddLongPress(this.gameObject, OnPressItem);
            }
        }



        /// <summary>
        /// On press it starts a 0.5 timer that opens ui_item_tips at the icon's screen position. On
        /// release before that timer fires, it cancels the timer and returns. On release after it
        /// fired, it closes the tips panel.
        /// </summary>
        void OnPressItem(GameObject obj, bool isDown)
        {
            if (isDown) {
                m_press_time = Time.fixedTime;
                m_press_timer = Singleton<TimerManager>.instance.AddTimerAction(0.5f, (id) =>
                {
                    // Clearing the id marks the timer as already fired, so the later release takes
                    // the close-panel path.
                    m_press_timer = 0;
                    ui_item_tips.TipsInfo tip = new ui_item_tips.TipsInfo();
                    tip._id = _rewardInfo.id;
                    tip._pos = (Vector2)Main.UIRootCamera().WorldToScreenPoint(obj.transform.position);
                    GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL, new OpenPanelMsg("ui_item_tips", true, null, tip));
                }, _rewardInfo.id);
            } else {
                if (m_press_timer > 0) {
                    Singleton<TimerManager>.instance.RemoveTimer(m_press_timer);
                    m_press_timer = 0;
                    return;
                }
                GlobalFunction.ClosePanel("ui_item_tips");
            }
        }

    }

    /// <summary>
    /// Marker component for the digit image template that chapterItem clones.
    /// </summary>
    public class numImg : MonoBehaviour
    {

    }


    YYRawImage b_bg;
    GridLayoutGroup b_chapterGrid;
    Button b_chapterRightArrow;
    Button b_chapterLeftArrow;

    Transform b_container;
    Button b_subNewsLeftArrow;
    Button b_subNewsRightArrow;

    Image b_mainNewsPanel;

    TextMeshProUGUI b_manNewsTitle;

    GridLayoutGroup b_awardGrid;

    ScrollRect b_mainNews;

    Text b_mainNewListTxt;

    Button b_mainNewsArrow;

    Button b_backBtn;
    Button b_awardBtn;

    /// <summary>
    /// Templates cloned for each sub news card, chapter button, digit image and reward icon.
    /// </summary>
    subNewsItem b_t_subNewsItem;
    chapterItem b_t_chapterItem;
    numImg b_t_numImg;
    itemIcon b_t_itemIcon;

    /// <summary>
    /// item 池
    /// </summary>
    PoolManager.PoolGroup subNewsItemPoolGroup;
    /// <summary>
    /// 池子管理单元
    /// </summary>
    PoolManager.PrefabPool subNewsItemPool;

   
    /// <summary>
    /// Chapter currently shown. It is set to the main task's chapter on refresh and changed by
    /// OnChapterItem.
    /// </summary>
    int _curChapter;
    int _subNewsCurPage = 1;
    /// <summary>
    /// Opens this panel full screen, using ui_task_news as both the asset bundle and panel name,
    /// and passes the caller's handler and body along.
    /// </summary>
    public static void OpenPanel(Action<GameObject, object> openedHandle = null, object body = null)
    {
        string panelname = "ui_task_news";
        GlobalFunction.OpenPanel(panelname, new OpenPanelMsg
        {
            Depth = 0,
            IsFullScreen = true,
            ABName = panelname,
            PanelName = panelname,
            OpenedHandle = openedHandle,  
            Body = body,
            BgType = 1,
            IsInStack = true
        });
    }

    public override void AddComponentEvents()
    {
        Utility.SetButtonEvent(b_backBtn, OnClickBack);
        Utility.SetButtonEvent(b_awardBtn, OnClickAwardBtn);
        Utility.SetButtonEvent(b_mainNewsArrow, OnClickMainNewsArrow);
    }

    public override void RegNotifacationAndHandler()
    {
    }

    /// <summary>
    /// Sets up the screen for the player's current main task chapter.
    /// </summary>
    public override void OnRefreshPanel(object obj)
    {
        _curChapter = Proxy<TaskProxy>.Instance.GetMainTaskInfo().Cfg.Chapter_id;   

        // A pool group for sub news cards, with the card template as its prefab, so SetSubTaskNews
        // can spawn and despawn cards instead of creating new ones.
        subNewsItemPoolGroup = PoolManager.PoolManager.groups.Create("b_t_subNewsItem");
        subNewsItemPool = new PoolManager.PrefabPool();
        subNewsItemPool.logMessages = false;
        subNewsItemPool.prefab = b_t_subNewsItem.transform;
        subNewsItemPoolGroup.CreatePool(subNewsItemPool);
        // The placeholders must exist before ShowChapter, because SetSubTaskNews indexes all three
        // of them. The chapter buttons must also exist before ShowChapter marks the current one.
        CreateEmptyGO();
        SetChapter();  
        ShowChapter();
        // The chapter arrows are hidden and have no handlers here.
        b_chapterLeftArrow.gameObject.SetActive(false);
        b_chapterRightArrow.gameObject.SetActive(false);
        GlobalFunction.ChangeRawImage(b_bg, "bg/ui_background_1.png");
    }

    /// <summary>
    /// Three empty RectTransform objects under the card container, used to pad the list when a
    /// chapter has fewer than three sub news entries.
    /// </summary>
    List<GameObject> emptyGoList = new List<GameObject>(3);

    /// <summary>
    /// Creates the placeholders only while the list is empty, so calling it again adds none.
    /// </summary>
    void CreateEmptyGO()
    {
        if (emptyGoList.Count == 0)
        {
            GameObject tmp;
            for (int i = 0; i < 3; i++)
            {
                tmp = new GameObject();
                tmp.AddComponent<RectTransform>();
                tmp.transform.SetParent(b_container, false);
                emptyGoList.Add(tmp);
            }
        }

    }

    /// <summary>
    /// 添加章节
    /// </summary>
    protected void SetChapter()
    {
        // Adds one button per main news entry, wired to OnChapterItem.
        List<TaskSecret> mainList = Singleton<TaskNewsConfig>.instance.GetAllMainNews();
        
        for (int i = 0; i < mainList.Count; i++ )
        {
            chapterItem item = Instantiate(b_t_chapterItem);
            item.Init(mainList[i].Chapter_id,mainList[i].Dungeon_name, b_t_numImg);
            item.transform.SetParent(b_chapterGrid.transform, false);
            Utility.SetButtonEvent(item.GetComponent<Button>(), OnChapterItem);
           
        }
    }

    /// <summary>
    /// Marks the button whose id equals _curChapter, then redraws the main news and the sub news
    /// for that chapter.
    /// </summary>
    protected void ShowChapter()
    {
        chapterItem item;
        for (int i = 0; i < b_chapterGrid.transform.childCount; i++)
        {
            item = b_chapterGrid.transform.GetChild(i).GetComponent<chapterItem>();
            item.b_isCurrent.gameObject.SetActive(item.id == _curChapter);
         
        }

        SetMainTaskNews();
        SetSubTaskNews();
    }

    /// <summary>
    /// The title is the player's main task detail, or empty when there is no main task. The body
    /// and rewards come from the current chapter's main news entry.
    /// </summary>
    protected void SetMainTaskNews()
    {
        NetProtocal.p_task mainTask = Proxy<TaskProxy>.Instance.GetMainTaskInfo();
        if (mainTask == null)
        {
            b_manNewsTitle.text = string.Empty;
        }
        else
        {
            b_manNewsTitle.text = mainTask.Cfg.Detail;
        }
        TaskSecret info = Singleton<TaskNewsConfig>.instance.GetMainNews(_curChapter);

        RewardTemplate rewardTemplate = Singleton<RewardConfig>.instance.Get(info.Reward_template_id);
        float pos;
        b_mainNewListTxt.text = GetSectionDetail(info, out pos);
        RectTransform rt = b_mainNewListTxt.rectTransform;
      
        // Grows or shrinks the text rect to its preferred height, keeping its width.
        setSize(rt, new Vector2(rt.rect.width, b_mainNewListTxt.preferredHeight));//设置大小

        ShowReward(info.Reward_template_id);
    }

    /// <summary>
    /// Resizes a rect through its offsets while keeping the pivot point fixed. The size change is
    /// split by the pivot: with pivot y = 1 and a height change of +100, offsetMin.y drops by 100
    /// and offsetMax.y stays, so the rect grows downward.
    /// </summary>
    void setSize(RectTransform rt, Vector2 newSize)
    {
        Vector2 oldSize = rt.rect.size;
        Vector2 deltaSize = newSize - oldSize;
        rt.offsetMin = rt.offsetMin - new Vector2(deltaSize.x * rt.pivot.x, deltaSize.y * rt.pivot.y);
        rt.offsetMax = rt.offsetMax + new Vector2(deltaSize.x * (1f - rt.pivot.x), deltaSize.y * (1f - rt.pivot.y));
    }

    /// <summary>
    /// Clears the award grid and shows the first rewards of the template.
    /// </summary>
    protected void ShowReward(int rewardId)
    {
        Utility.RemoveAllChild(b_awardGrid);
     
        RewardTemplate Info = Singleton<RewardConfig>.instance.Get(rewardId);

        List<RewardInfo> dataList = Info.GetRewardList();
        // At most three icons: a five-reward template shows the first three, and a two-reward
        // template shows two.
        int total = dataList.Count > 3 ? 3 : dataList.Count;
        for (int i = 0; i < total; i++)
        {
            itemIcon item = Instantiate(b_t_itemIcon);
            item.rewardInfo = dataList[i];
            item.transform.SetParent(b_awardGrid.transform, false);
        }
    }

    /// <summary>
    /// Respawns one card per sub news entry of the current chapter.
    /// </summary>
    protected void SetSubTaskNews()
    {
        List<TaskSecret> secretList = Singleton<TaskNewsConfig>.instance.GetSubNewsList(_curChapter);
        // With no list, it logs a configured message and leaves the cards from the previous
        // chapter in place.
        if (secretList == null)
        {
            Debug.LogError(Singleton<CommonMsgConfig>.instance.GetString(183));
            return;
        }

        /// 清空item池
        subNewsItemPoolGroup.DespawnAll();
        for (int i = 0; i < secretList.Count; i++)
        {
            // Each card is spawned under b_container, after the pool was emptied above, so cards
            // from the previous chapter do not build up.
            subNewsItem item = subNewsItemPoolGroup.Spawn(b_t_subNewsItem.transform, b_container).GetComponent<subNewsItem>();
            item.Init(secretList[i]);
        }

        // Placeholders fill the free slots up to three and are moved after the cards. With one
        // entry, placeholders 1 and 2 are active. With three or more, none are.
        for (int i = 0; i < 3; i++)
        {
            emptyGoList[i].gameObject.SetActive(i >= secretList.Count);
            emptyGoList[i].transform.SetAsLastSibling();
        }
        
    }

    /// <summary>
    /// Ignores a click on the chapter already shown. Otherwise it switches chapters and redraws.
    /// </summary>
    void OnChapterItem(Button tar)
    {
        int chapterId = tar.GetComponent<chapterItem>().id;
        if (chapterId == _curChapter)
        {
            //防止重复点击
            return;
        }
        _curChapter = chapterId;

        ShowChapter();
    }

    /// <summary>
    /// Toggles the main news panel between y = -165 and y = -25 over 0.6, flipping the arrow
    /// vertically when the panel is up. The -164 threshold treats -165 as the lowered state.
    /// </summary>
    void OnClickMainNewsArrow()
    {
        if (b_mainNews.transform.localPosition.y > -164f)
        {
            b_mainNews.GetComponent<RectTransform>().DOAnchorPosY(-165, 0.6f);
            b_mainNewsArrow.transform.localScale = Vector3.one;
        }
        else
        {
            b_mainNews.GetComponent<RectTransform>().DOAnchorPosY(-25, 0.6f);
            b_mainNewsArrow.transform.localScale = new Vector3(1, -1, 1);
        }
    }

    /// <summary>
    /// Opens the news reward panel for the chapter being shown.
    /// </summary>
    void OnClickAwardBtn()
    {
        ui_news_reward.OpenData Info = new ui_news_reward.OpenData();
        Info._chapter_id = _curChapter;
        ui_news_reward.OpenPanel(null, Info);
    }

    void OnClickBack()
    {
        GlobalFunction.ClosePanel("ui_task_news");
    }

    /// <summary>
    /// Destroys the sub news card pool group before the base cleanup.
    /// </summary>
    public override void OnDestroy()
    {
        subNewsItemPoolGroup.Destroy();
        base.OnDestroy();
    }

    /// <summary>
    /// Section_task and Section_detail are '$'-separated lists read by the same index, so
    /// Section_detail needs at least as many parts as Section_task. Each task part is
    /// "state:taskId": state 1 builds a not_received task and any other value a completed one, and
    /// TaskProxy decides whether that counts as finished. Finished sections are shown as written
    /// and the others are masked.
    /// </summary>
    static string GetSectionDetail(TaskSecret info, out float pos)
    {
        var details = info.Section_detail.Split('$');
        var statuss = info.Section_task.Split('$');
        NetProtocal.p_task tmpTask = new NetProtocal.p_task();
        string[] tmpArr;

        StringBuilder result = new StringBuilder();
        int curPos = -1;

        List<string> resuleList = new List<string>();
        for (int i = 0; i < statuss.Length; i++)
        {
            tmpArr = statuss[i].Split(':');
            tmpTask.task_id = Convert.ToInt32(tmpArr[1]);
            tmpTask.task_state = (Convert.ToInt32(tmpArr[0]) == 1) ? NetProtocal.e_task_state.not_received : NetProtocal.e_task_state.completed;         
            if (Proxy<TaskProxy>.Instance.IsTaskStateFinished(tmpTask))
            {
                resuleList.Add(details[i]);
                // curPos is overwritten for each finished section, so it ends as the index of the
                // last finished one.
                curPos = i;
            }

            else
                resuleList.Add(StringToXXX(details[i]));
        }
        //设置位置
        pos = (curPos > 0) ? (float)curPos / (float)statuss.Length : 0;

        //玉清章或者是隐藏剧情,强置到首位
        NetProtocal.p_task curTask = Proxy<TaskProxy>.Instance.GetTaskInfo(info.Finish_task_id);
        // When the entry's Finish_task_id task is completed, nothing is highlighted and the
        // position resets to the top.
        if (curTask != null && curTask.task_state == NetProtocal.e_task_state.completed)
        {
            curPos = -1;
            pos = 0;
        }


        // pos was curPos divided by the section count, or 0 when curPos is 0 or less. It is
        // inverted here because a ScrollRect's vertical normalized position is 1 at the top. With
        // 4 sections and the last finished at index 2, pos = 2/4 = 0.5, which becomes 0.5. With
        // only index 0 finished, it becomes 1.
        pos = 1 - pos;

        //当前显示
        for (int i = 0; i < resuleList.Count; i++)
        {
            // Each section goes on its own line, and the last finished one is wrapped in a rich
            // text color tag. An extra newline follows the whole block.
            result.Append((i == curPos) ? string.Format("<color=#436abb>{0}</color>", resuleList[i]) : resuleList[i]);
            result.Append("\n");
        }
        result.Append("\n");
        return result.ToString();
    }

    /// <summary>
    /// Masks a section by replacing each character with a full-width question mark. Newlines and
    /// the circled numbers in specialChars are kept, so the line layout and numbering stay visible.
    /// </summary>
    private static string StringToXXX(string str)
    {
        char[] chars = str.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            if (chars[i] == '\n')
            {
                continue;
            }
            if (specialChars.IndexOf(chars[i]) != -1)
            {
                continue;
            }
            else
            {
                chars[i] = '？';
            }
        }
        return new string(chars);
    }

    private static readonly string specialChars = "①②③④⑤⑥⑦⑧⑨⑩";
}

/// <summary>
/// Notice panel for one news entry, closed by clicking its background or by its own timer.
/// </summary>
internal class ui_task_news_notifiy : BaseUIPanel
{
    Button b_bg;
    Image b_popTitleImg;
    TextMeshProUGUI b_popNewsTxt;

    int timer;

    public override void AddComponentEvents()
    {
        Utility.SetButtonEvent(b_bg, OnClosePanel);
    }

    public override void OnRefreshPanel(object obj)
    {
        TaskSecret info = obj as TaskSecret;

        string tail = string.Empty;
        // The state picks the text suffix and title sprite. Any other state leaves the suffix
        // empty and the sprite unchanged.
        switch (info.state)
        {
            case TaskSecret.TaskNewsState.accept:
                tail = Singleton<CommonMsgConfig>.instance.GetString(1307);
                GlobalFunction.ChangeSprite(b_popTitleImg, "ui_questnotice_miwenhuoqu");
                break;
            case TaskSecret.TaskNewsState.update:
                tail = Singleton<CommonMsgConfig>.instance.GetString(1308);
                GlobalFunction.ChangeSprite(b_popTitleImg, "ui_questnotice_miwengengxin");
                break;
            case TaskSecret.TaskNewsState.complete:
                tail = Singleton<CommonMsgConfig>.instance.GetString(1309);
                GlobalFunction.ChangeSprite(b_popTitleImg, "ui_questnotice_miwenwanjie");
                break;
        }

        b_popNewsTxt.text = string.Format("{0}{1}", info.Name, tail);

        // Closes itself through the timer with delay 3. The id is kept so OnDestroy can cancel it.
        timer = Singleton<TimerManager>.instance.AddTimerAction(3, OnClosePanel, null);
    }

    void OnClosePanel(object obj = null)
    {
        GlobalFunction.ClosePanel("ui_task_news_notifiy");
    }

    /// <summary>
    /// Removes a pending close timer when the panel is destroyed some other way.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
        if (timer != 0)
        {
            Singleton<TimerManager>.instance.RemoveTimer(timer);
        }
    }
}
