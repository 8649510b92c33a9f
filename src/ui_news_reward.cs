/*
 * Lists main-line secret tasks or branch tasks with their rewards in a horizontally scrolling,
 * pooled grid. OnRefreshPanel fills newsList from config or proxies, sorting branch tasks, and
 * ShowPage rebuilds the grid from that list. ShowPage also runs again whenever a reward or
 * full-info notification arrives. Each row is a newsItem that fills its own title, progress,
 * reward slots and sub-targets. Each reward slot is an item that opens item tips on a long press.
 * After a rebuild, a frame timer scrolls to the first row whose reward is claimable.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;
using NetProtocal;
using PoolManager;

/// <summary>
/// 奇遇（限时任务）奖励面板
/// </summary>
class ui_news_reward : BaseUIPanel
{
    /// <summary>
    /// When _branch_task_id is 0, the panel shows the main-line secret tasks. Any other value makes
    /// it show the branch tasks of the current PVE chapter.
    /// </summary>
    public class OpenData
    {
        public int _chapter_id;
        public int _branch_task_id;
    }

    private TextMeshProUGUI b_maptitle;
    private GridLayoutGroup b_awardGrid;
    private Button b_closeBtn;
    private item b_t_item;
    private newsItem b_t_newsItem;

    /// <summary>
    /// The scroll view is found by path in AddComponentEvents. The pool group and prefab pool are
    /// created in OnRefreshPanel and destroyed in OnDestroy.
    /// </summary>
    private ScrollRect scrollRect;
    private PoolGroup rewardPoolGroup;
    private PrefabPool rewardItemPool;

    /// <summary>
    /// Holds the ID of the pending scroll timer, or 0 when no timer is pending. It is cleared
    /// before a new timer starts and on destroy.
    /// </summary>
    private int timer;
    private int chapterId;
    private int curPage;//当前页
    private List<CommonData> newsList = new List<CommonData>();

    /// <summary>
    /// Opens the panel in windowed mode. It has a raycast-blocking background that does not close
    /// the panel on click. The body is passed on to OnRefreshPanel.
    /// </summary>
    public static void OpenPanel(Action<GameObject, object> openedHandle = null, object body = null)
    {
        var file_name = "ui_news_reward";
        GlobalFunction.OpenPanel(file_name, new OpenPanelMsg()
        {
            Depth = 0,
            ABName = file_name,
            PanelName = file_name,
            OpenedHandle = openedHandle,
            Body = body,
            IsFullScreen = false,
            BgType = 0,
            IsHaveRayCastBg = true,
            IsBgClickClose = false,
        });
    }

    public override void AddComponentEvents()
    {
        Utility.SetButtonEvent(b_closeBtn, OnClickClose);

        // The scroll view is looked up by the fixed child path "bg/Scroll View", so renaming that
        // path in the prefab breaks this lookup.
        scrollRect = transform.Find("bg/Scroll View").GetComponent<ScrollRect>();
        scrollRect.onValueChanged.AddListener(OnScrollMoved);
    }

    public override void RegNotifacationAndHandler()
    {
        // Both a reward claim and a full info update rebuild the page from the existing newsList
        // without reloading it.
        RegNotifacationAndHandler(ENotificationIDs.ui_task_news_reward_get, OnGetTaskNewsRewardState);
        RegNotifacationAndHandler(ENotificationIDs.ALL_INFO_UPDATE, OnGetTaskNewsRewardState);
    }

    public override void OnRefreshPanel(object obj)
    {
        OpenData data = obj as OpenData;
        // A body that is not OpenData leaves the panel empty and creates no pool, which ShowPage
        // needs.
        if (data == null)
            return;
        chapterId = data._chapter_id;
        curPage = 1;//默认选中第一个

        // Rows are pooled from the b_t_newsItem template, so ShowPage can despawn and respawn them
        // on each rebuild.
        rewardPoolGroup = PoolManager.PoolManager.groups.Create("b_t_newsRewardItem");
        rewardItemPool = new PrefabPool();
        rewardItemPool.logMessages = false;
        rewardItemPool.prefab = b_t_newsItem.transform;
        rewardPoolGroup.CreatePool(rewardItemPool);

        if (data._branch_task_id == 0)
        {
            // Reward states are requested from the server for main tasks. The rows are built right
            // away from the currently cached states and rebuilt when the reward notification
            // arrives.
            Proxy<TaskNewsProxy>.Instance.c2s_get_task_secret_reward();
            List<TDStruct.TaskSecret> list = Singleton<TaskNewsConfig>.instance.GetAllMainNews();
            for (int i = 0; i < list.Count; i++)
                newsList.Add(new CommonData(list[i]));
            b_maptitle.text = Singleton<CommonMsgConfig>.instance.GetString(1242);
        }
        else
        {
            // The branch list comes from the current PVE loader's chapter, not from _chapter_id.
            // Tasks the proxy has no data for are skipped.
            List<TDStruct.BranchTask> list = Singleton<BranchTaskConfig>.instance.GetBranchTaskByMapId(Game.PVE.PVEManager.Instance.PVELoaderParam.ChapterId);
            for (int i = 0; i < list.Count; i++)
            {
                BranchTaskStuct.BranchTaskMain _info = Proxy<BranchTaskProxy>.Instance.GetBranchTaskMain(list[i].Task_id);
                if (_info != null)
                    newsList.Add(new CommonData(_info));
            }
            // Rows are sorted by state rank, then by task ID. For example, a finished task with ID
            // 5 (rank 3) comes after a doing task with ID 9 (rank 1). Two doing tasks with IDs 9
            // and 4 are ordered 4, then 9.
            newsList.Sort((CommonData a, CommonData b) => {
                if (a._branch.State == b._branch.State)
                    return a._branch.Task_id - b._branch.Task_id;
                else
                    return GetSortValue(a._branch.State) - GetSortValue(b._branch.State);
            });
        }
        ShowPage();
    }

    /// <summary>
    /// Doing tasks sort first, finished tasks last, and every other state, including not-taken
    /// tasks, sorts in between.
    /// </summary>
    private int GetSortValue(BranchTaskStuct.BranchTaskState p_state)
    {
        switch (p_state)
        {
            case BranchTaskStuct.BranchTaskState.e_doing:
                return 1;
            case BranchTaskStuct.BranchTaskState.e_finished:
                return 3;
        }
        return 2;

    }

    void OnGetTaskNewsRewardState(INotification notification)
    {
        ShowPage();
    }

    private void ShowPage()
    {
        // All rows from the previous pass return to the pool before the list is spawned again, so
        // rows are not duplicated.
        rewardPoolGroup.DespawnAll();
        int scrollIndex = -1;
        for (int i = 0; i < newsList.Count; i++)
        {
            newsItem item = rewardPoolGroup.Spawn(b_t_newsItem.transform, b_awardGrid.transform).GetComponent<newsItem>();
            // Each entry fills only one of its two fields, so a non-null _defult means a main task
            // and a null one means a branch task.
            if (newsList[i]._defult != null)
            {
                item.Init(newsList[i]._defult, b_t_item);
            }
            else
            {
                item.BranchInit(newsList[i]._branch, b_t_item);
            }
            // Moving each row to the last sibling keeps the grid order the same as newsList order,
            // even when pooled rows are reused.
            item.transform.SetAsLastSibling();
            Utility.SetButtonEvent(item.b_GetRewardBtn, OnClickGetReward);

            //newsList中没有领取的数据第一个数据为默认刷新值
            if (item.finish_not_reward && scrollIndex == -1)
                scrollIndex = i;
        }
        // If no row is claimable, the scroll target depends on the chapter. Chapter 0 scrolls to
        // the main news entry whose chapter matches the current main task. Any other chapter
        // scrolls to the first row.
        if (scrollIndex == -1)
        {
            if (chapterId == 0)
            {
                int main_chapter = Proxy<TaskProxy>.Instance.GetMainTaskInfo().Cfg.Chapter_id;
                scrollIndex = newsList.FindIndex(info => info._defult.Chapter_id == main_chapter);
            }
            else
                scrollIndex = 0;
        }
        // Any pending scroll is cancelled before a new one starts, so only the latest rebuild
        // moves the view. The 30-frame delay lets the grid lay out its rows first.
        if (timer > 0) Singleton<TimerManager>.instance.RemoveTimer(timer);
        timer = Singleton<TimerManager>.instance.AddFrameTimerAction(30, delegate(object obj)
            {
                // The row index is mapped linearly onto the scroll range. For example, index 3 of
                // 10 rows gives 0.3.
                scrollRect.horizontalNormalizedPosition = scrollIndex / (float)newsList.Count;
                timer = 0;
            });
        // A scene config matching chapterId replaces the title, including the fixed title set for
        // main tasks.
        TDStruct.SceneCfg mapCfg = Singleton<SceneConfig>.instance.GetSceneCfgById(chapterId);
        if (mapCfg != null)
            b_maptitle.text = mapCfg.ChapterName;
    }

    public void OnScrollMoved(Vector2 value) { }

    private void OnClickGetReward(Button tar)
    {
        // The button's parent holds the newsItem, so the claim request uses that row's TaskSecret
        // ID.
        newsItem newsItem = tar.transform.parent.GetComponent<newsItem>();
        Proxy<TaskNewsProxy>.Instance.c2s_task_secret_reward(newsItem.info.Id);
    }

    void OnClickClose()
    {
        GlobalFunction.ClosePanel("ui_news_reward");
    }

    public override void OnDestroy()
    {
        // The pending scroll timer is removed and the pool group destroyed so that neither
        // outlives the panel.
        if (timer > 0) Singleton<TimerManager>.instance.RemoveTimer(timer);
        if (rewardPoolGroup != null)
            rewardPoolGroup.Destroy();
        base.OnDestroy();
    }

    #region 内部类

    /// <summary>
    /// Each constructor sets one field and nulls the other, so exactly one source of row data is
    /// kept per entry.
    /// </summary>
    public class CommonData
    {
        public TDStruct.TaskSecret _defult;
        public BranchTaskStuct.BranchTaskMain _branch;
        public CommonData(TDStruct.TaskSecret p_data)
        {
            _defult = p_data;
            _branch = null;
        }
        public CommonData(BranchTaskStuct.BranchTaskMain p_data)
        {
            _defult = null;
            _branch = p_data;
        }
    }

    #region item
    /// <summary>
    /// 奇遇面板的单个任务的item
    /// </summary>
    public class newsItem : MonoBehaviour
    {
        public TextMeshProUGUI b_titleTxt; //任务标题
        public TextMeshProUGUI b_questdesc;     //任务描述
        public GridLayoutGroup b_itemGrid;   //奖励所在的GridLayoutGroup
        public GridLayoutGroup b_mubiaoGrid;   //支线任务同级列表GridLayoutGroup
        public Transform b_mubiao;          //支线任务同级列表prefab
        public TextMeshProUGUI b_wancehngshu;  //完成条件数量 
        public Button b_GetRewardBtn;      //有奖励领取按钮
        public Image b_completeIcon;     //已完成图标

        private item b_t_item;

        public TDStruct.TaskSecret info;
        public bool finish_not_reward;//完成未领取奖励
        public BranchTaskStuct.BranchTaskMain info_branch;

        #region 赋值获取
        /// <summary>
        /// Sets up a main-line row. Progress is computed before the rewards are shown, and it sets
        /// finish_not_reward, which ShowPage reads to choose the scroll target.
        /// </summary>
        public void Init(TDStruct.TaskSecret val, item obj)
        {
            info = val;
            b_titleTxt.text = info.Dungeon_name;
            b_questdesc.text = info.Section_detail;
            b_t_item = obj;
            SetProgress(val);
            ShowReward(info.Reward_template_id);
        }
        /// <summary>
        /// Clears the reward grid and instantiates at most three reward slots from the item
        /// template. For example, a template with 5 rewards shows only the first 3.
        /// </summary>
        private void ShowReward(int rewardId)
        {
            Utility.RemoveAllChild(b_itemGrid);
            TDStruct.RewardTemplate rewardTemplate = Singleton<RewardConfig>.instance.Get(rewardId);
            List<TDStruct.RewardInfo> rewardList = rewardTemplate.GetRewardList();

            int count = rewardList.Count > 3 ? 3 : rewardList.Count;
            item Item;
            for (int i = 0; i < count; i++)
            {
                Item = UnityEngine.Object.Instantiate(b_t_item);
                Item.rewardInfo = rewardList[i];
                Item.transform.SetParent(b_itemGrid.transform, false);
            }
        }
        private void SetProgress(TDStruct.TaskSecret val)
        {
            // The finishing task is checked in its completed state. Only that check, together with
            // the reward state finish_not_reward, makes the row count as claimable.
            p_task curTask = new p_task() { task_id = val.Finish_task_id, task_state = e_task_state.completed };
            int[] secTaskNewNews = info.Section_task_new;
            Image btnImg = b_GetRewardBtn.GetComponent<Image>();
            btnImg.gameObject.SetActive(true);


            e_task_reward_state state = Proxy<TaskNewsProxy>.Instance.GetNewsRewardState(info.Id);

            //任务己完成
            if (Proxy<TaskProxy>.Instance.IsTaskStateFinished(curTask) && state == e_task_reward_state.finish_not_reward)
            {
                b_wancehngshu.text = string.Format("{0}/{1}", secTaskNewNews.Length, secTaskNewNews.Length);

                b_completeIcon.gameObject.SetActive(true);
                GlobalFunction.SetImgGrayToNormal(btnImg);
                btnImg.GetComponent<Button>().enabled = true;
                finish_not_reward = true;
            }
            else
            {
                p_task task = new p_task();
                int curCount = 0;
                // Otherwise, each section task counts toward progress if it is finished. For
                // example, 2 finished out of 4 shows "2/4", with the button greyed and disabled.
                for (int i = 0; i < secTaskNewNews.Length; i++)
                {
                    task.task_id = secTaskNewNews[i];
                    task.task_state = e_task_state.not_completed;
                    if (Proxy<TaskProxy>.Instance.IsTaskStateFinished(task))
                        curCount++;
                }
                b_wancehngshu.text = string.Format("{0}/{1}", curCount, secTaskNewNews.Length);

                b_completeIcon.gameObject.SetActive(false);
                GlobalFunction.SetImgToGray(btnImg);
                btnImg.GetComponent<Button>().enabled = false;
            }


            // The button label uses message 111 when the state is reward and message 112 in every
            // other case.
            btnImg.GetComponentInChildren<TextMeshProUGUI>().text = state == e_task_reward_state.reward ? Singleton<CommonMsgConfig>.instance.GetString(111) : Singleton<CommonMsgConfig>.instance.GetString(112);
        }

        /// <summary>
        /// Sets up a branch-task row. The claim button is always hidden, the complete icon appears
        /// only for finished tasks, and each sub-task adds one target row.
        /// </summary>
        public void BranchInit(BranchTaskStuct.BranchTaskMain val, item obj)
        {
            info_branch = val;

            // Branch tasks not yet taken hide their title, reward and buttons and keep no item
            // template.
            if (val.State == BranchTaskStuct.BranchTaskState.e_not_get)
            {
                b_titleTxt.text = "???";
                b_questdesc.text = "???";
                Utility.RemoveAllChild(b_itemGrid);
                Utility.RemoveAllChild(b_itemGrid.gameObject);

                b_GetRewardBtn.gameObject.SetActive(false);
                b_completeIcon.gameObject.SetActive(false);
                return;
            }

            b_titleTxt.text = info_branch._cfg.Name;
            b_questdesc.text = info_branch._cfg.Desc;
            b_t_item = obj;
            ShowReward(info_branch._cfg.Reward);

            b_GetRewardBtn.gameObject.SetActive(false);
            b_completeIcon.gameObject.SetActive(info_branch.State == BranchTaskStuct.BranchTaskState.e_finished);
            Utility.RemoveAllChild(b_mubiaoGrid.gameObject);
            Transform item;
            for (int i = 0; i < info_branch._sub_list.Count; i++)
            {
                item = UnityEngine.Object.Instantiate(b_mubiao);
                item.gameObject.SetActive(true);
                item.SetParent(b_mubiaoGrid.transform, false);
                // In each target row clone, child 0 shows the target description and child 1 shows
                // the config description, so the prefab's child order matters here.
                item.GetChild(0).GetComponent<TextMeshProUGUI>().text = info_branch._sub_list[i].GetTargetDesc();
                item.GetChild(1).GetComponent<TextMeshProUGUI>().text = info_branch._sub_list[i]._cfg.Desc;
            }
        }
        #endregion
    }
    #endregion

    /// <summary>
    /// 单个奖励格子
    /// </summary>
    public class item : MonoBehaviour
    {
        /// <summary>
        /// b_icon and b_quality show the item icon and a quality frame; the press timer ID is 0
        /// when no long press is pending.
        /// </summary>
        public YYRawImage b_icon;
        public Image b_quality;
        private TDStruct.RewardInfo _rewardInfo;
        private float m_press_time;
        private int m_press_timer;

        public TDStruct.RewardInfo rewardInfo
        {
            get { return _rewardInfo; }
            // Partner rewards store their data but return before any icon, frame or long-press
            // handler is set.
            set
            {
                _rewardInfo = value;
                if (_rewardInfo.type == NetProtocal.e_reward_type.partner1)
                {
                    return;
                }
                TDStruct.Goods goods = Singleton<GoodsConfig>.instance.Get(_rewardInfo.id);
                GlobalFunction.ChangeRawImage(b_icon, string.Format("item/{0}", goods.Icon), false, false);
                GlobalFunction.ChangeSprite(b_quality, string.Format("ui_head_kuang_{0}", goods.Quaily), null, false, false);

                GlobalFunction.AddLongPress(gameObject, this.OnPressItem);
            }
        }

        private void OnPressItem(GameObject obj, bool isDown) {
            // On press, a 0.5 second timer starts that opens the item tips at the slot's screen
            // position and clears the timer ID.
            if (isDown) {
                m_press_time = Time.fixedTime;
                m_press_timer = Singleton<TimerManager>.instance.AddTimerAction(0.5f, delegate(object id) {
                    m_press_timer = 0;
                    ui_item_tips.TipsInfo info = new ui_item_tips.TipsInfo();
                    info._id = _rewardInfo.id;
                    info._pos = Main.UIRootCamera().WorldToScreenPoint(obj.transform.position);
                    GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL, new OpenPanelMsg("ui_item_tips", true, null, info));
                }, _rewardInfo.id);
            } else {
                // On release, if the timer has not fired yet, the press was short and is
                // cancelled. Otherwise, the open tips panel is closed.
                if (m_press_timer > 0) {
                    Singleton<TimerManager>.instance.RemoveTimer(m_press_timer);
                    m_press_timer = 0;
                } else {
                    GlobalFunction.ClosePanel("ui_item_tips");
                }
            }
        }
    }
    #endregion
}
