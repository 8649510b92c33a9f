/*
 * Shows a horizontally scrolling list of chapter news entries, each with a task progress count, up
 * to three reward icons and a claim button. Opening the panel first requests reward states from
 * the server; ShowPage runs again whenever a ui_task_news_reward_get notification arrives.
 * ShowPage hands each entry to the warp scroll view, which fills newsItem objects. It then scrolls
 * to the first claimable entry, else the first unfinished entry, else a chapter-based choice. The
 * item class shows one reward icon, and holding it opens an item tips panel.
 */
using NetProtocal;
using System;
using System.Collections.Generic;
using TDStruct;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
class ui_progress : BaseUIPanel
{

    TextMeshProUGUI b_maptitle;
    Transform b_awardGrid;
    Button b_closeBtn;
    item b_t_item;
    newsItem b_t_newsItem;
    YYUIWarpContent b_scroll_view;

    int chapterId;
    int curPage;


    /// <summary>
    /// _chapter_id selects the map title and the fallback scroll target; _branch_task_id is not
    /// read in this file.
    /// </summary>
    public class OpenData
    {
        public int _chapter_id;
        public int _branch_task_id;
    }

    public static void OpenPanel(Action<GameObject, object> openedHandle = null, object body = null)
    {
        var panelName = "ui_progress";
        var param = new OpenPanelMsg
        {
            Depth = 0,
            IsFullScreen = false,
            ABName = panelName,
            PanelName = panelName,
            OpenedHandle = openedHandle,
            Body = body,
            BgType = EPanelBgType.BG_OPAQUE,
            IsHaveRayCastBg = true,
            IsBgClickClose = false
        };
        // The reward state request and the panel opening both run inside the login proxy's network
        // action.
        Proxy<LoginProxy>.Instance.DoNetworkAction(
            (obj)=> {
                Proxy<TaskNewsProxy>.Instance.c2s_get_task_secret_reward();
                GlobalFunction.OpenPanel(param);
            }
        );        
    }
    public override void SetPanlAttribite()
    {
        this.PanelName = this.GetType().ToString();
        this.IsInStackAndFullScreen = false;
        this.IsInStack = true;
    }

    public override void AddComponentEvents()
    {
        Utility.SetButtonEvent(b_closeBtn, OnClickClose);
        b_scroll_view.GetComponent<ScrollRect>().onValueChanged.AddListener(OnScrollMoved);
    }

    public override void RegNotifacationAndHandler()
    {
        RegNotifacationAndHandler(ENotificationIDs.ui_task_news_reward_get, OnGetTaskNewsRewardState);
        RegNotifacationAndHandler(ENotificationIDs.ALL_INFO_UPDATE, OnReconnect);
    }

    /// <summary>
    /// Wraps either a main news entry or a branch task, and each constructor nulls the other field.
    /// ShowPage reads only _defult, so the list built here holds main news only.
    /// </summary>
    public class CommonData
    {
        public TaskSecret _defult;
        public BranchTaskStuct.BranchTaskMain _branch;

        public CommonData(TaskSecret p_data)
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
    List<CommonData> newsList = new List<CommonData>();
    
    /// <summary>
    /// Without OpenData nothing is shown. Otherwise every main news entry is appended to newsList,
    /// which persists across refreshes.
    /// </summary>
    public override void OnRefreshPanel(object obj)
    {
        var data = obj as OpenData;
        if(data == null)
        {
            return;
        }
        chapterId = data._chapter_id;
        curPage = 1;//默认第一页

        var datas = Singleton<TaskNewsConfig>.instance.GetAllMainNews();
        for (int i = 0; i < datas.Count;i++)
        {
                newsList.Add(new CommonData(datas[i]));
        }
        ShowPage();       
    }

    public override void OnRestoreUI()
    {
        Proxy<LoginProxy>.Instance.NeedNetwork = true;
    }

    /// <summary>
    /// Maps doing to 1, finished to 3 and every other state to 2.
    /// </summary>
    int GetSortValue(BranchTaskStuct.BranchTaskState p_state)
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
  
    /// <summary>
    /// After a full info update, reward states are requested again, and the resulting reward
    /// notification redraws the page.
    /// </summary>
    void OnReconnect(INotification notification)
    {
        Proxy<TaskNewsProxy>.Instance.c2s_get_task_secret_reward();
    }

    void OnGetTaskNewsRewardState(INotification notification)
    {
        ShowPage();
    }

    /// <summary>
    /// Clears the award grid, binds the warp scroll view, chooses an entry to scroll to, and sets
    /// the chapter title.
    /// </summary>
    void ShowPage()
    {
        Utility.RemoveAllChild(b_awardGrid); 
        int index = -1;
        // Called for each visible slot with its list index; the claim button handler is bound
        // again each time a slot is filled.
        b_scroll_view.Init(newsList.Count, (obj, i) =>
        {
            var item = obj.GetComponent<newsItem>();
                item.Init(newsList[i]._defult, b_t_item);
            item.transform.SetAsLastSibling();
            Utility.SetButtonEvent(item.b_GetRewardBtn, OnClickGetReward);
        });


        int indexDo = -1;
        int indexDoing = -1;
        // A single pass records the first entry whose finishing task is done but whose reward is
        // unclaimed, and the first entry whose finishing task is not done.
        for (int i = 0; i < newsList.Count;i++)
        {
            var task = new p_task();
            task.task_id = newsList[i]._defult.Finish_task_id;
            task.task_state = e_task_state.completed;
            var reward_state = Proxy<TaskNewsProxy>.Instance.GetNewsRewardState(newsList[i]._defult.Id);
            if (Proxy<TaskProxy>.Instance.IsTaskStateFinished(task) && reward_state == e_task_reward_state.finish_not_reward)
            {
                if (indexDo == -1)
                    indexDo = i;
            }
            if (!Proxy<TaskProxy>.Instance.IsTaskStateFinished(task))
            {
                if (indexDoing == -1)
                    indexDoing = i;
            }
        }
        // Priority: claimable entry, then unfinished entry, then, when no chapter was given, the
        // entry of the current main task's chapter; otherwise the first entry.
        if (indexDo != -1)
        {
            index = indexDo;
        }
        else if (indexDoing != -1)
        {
            index = indexDoing;
        }
        else if (this.chapterId == 0)
        {
            var chapterId = Proxy<TaskProxy>.Instance.GetMainTaskInfo().Cfg.Chapter_id;
            // FindIndex gives -1 when no entry has that chapter, and that value feeds the rate
            // below.
            index = newsList.FindIndex((info) => { return info._defult.Chapter_id == chapterId; });
        }
        else
        {
            index = 0;
        }

       // Example: index 2 of 10 gives rate 0.2; a 866-wide view gives scrollWidth 1000, and a
       // 4000-wide content then gives 0.2 + 1000 * 0.2 / 4000 = 0.25.
       float rate = (float)index/(float)newsList.Count;
       float scrollWidth = b_scroll_view.GetComponent<RectTransform>().rect.width + 134;
       float contentWidth = b_scroll_view.content.rect.width;
       // The position is applied one frame later, using the widths captured before the timer was
       // set.
       Singleton<TimerManager>.instance.AddFrameTimerAction(1, (obj) => {
       b_scroll_view.GetComponent<ScrollRect>().horizontalNormalizedPosition = rate + scrollWidth * rate / contentWidth;

       });
   
        // The title changes only when the scene config has this chapter id; otherwise the previous
        // text stays.
        var chapterCgf = Singleton<SceneConfig>.instance.GetSceneCfgById(this.chapterId);
        if(chapterCgf != null)
        {
            b_maptitle.text = chapterCgf.ChapterName;
        }
    }

    public void OnScrollMoved(Vector2 value)
    {

    }

    /// <summary>
    /// Moves the scroll position by 0.001 and clamps it to 0; OnRightPage mirrors this with a clamp
    /// at 1.
    /// </summary>
    void OnLeftPage()
    {
        ScrollRect grid = b_scroll_view.GetComponent<ScrollRect>();
        float offX = grid.horizontalNormalizedPosition - 0.001f;
        if (offX < 0) offX = 0;
        grid.horizontalNormalizedPosition = offX;

    }

    void OnRightPage()
    {
        ScrollRect grid = b_scroll_view.GetComponent<ScrollRect>();
        float offX = grid.horizontalNormalizedPosition + 0.001f;
        if (offX > 1) offX = 1;
        grid.horizontalNormalizedPosition = offX;
    }

    /// <summary>
    /// 点击领取任务奖励
    /// </summary>
    void OnClickGetReward(Button tar)
    {
        // The claim button sits directly under its newsItem, so the parent's info.Id identifies
        // which entry to claim.
        var btn = tar.transform.parent.GetComponent<newsItem>();
        Proxy<TaskNewsProxy>.Instance.c2s_task_secret_reward(btn.info.Id);
    }

    /// <summary>
    /// Clears the network flag that OnRestoreUI sets, then goes back one panel.
    /// </summary>
    void OnClickClose()
    {
        Proxy<LoginProxy>.Instance.NeedNetwork = false;
        Singleton<ViewControl>.instance.DoBack();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    public class newsItem : MonoBehaviour
    {
        public Image b_progressBarImg;
        public TextMeshProUGUI b_titleTxt;
        public TextMeshProUGUI b_questdes;
        public TextMeshProUGUI b_questdesc;
        public GridLayoutGroup b_itemGrid;
        public GridLayoutGroup b_mubiaoGrid;
        public Button b_GetRewardBtn;
        public Transform b_mubiao;
        public TextMeshProUGUI b_wancehngshu;
        public Image b_completeIcon;

        item b_t_item;

        public TaskSecret info;
        public bool finish_not_reward;

        public BranchTaskStuct.BranchTaskMain info_branch;
        /// <summary>
        /// The template item must be stored before ShowReward, which clones it into the reward
        /// grid.
        /// </summary>
        public void Init(TaskSecret val, item obj)
        {
            info = val;
            b_titleTxt.text = info.Dungeon_name;
            b_questdesc.text = info.Section_detail;
            b_t_item = obj;

            SetProgress(val);
            ShowReward(info.Reward_template_id);
        }

        void ShowReward(int rewardId)
        {
            Utility.RemoveAllChild(b_itemGrid);
            var template = Singleton<RewardConfig>.instance.Get(rewardId);
            var rewardInfos = template.GetRewardList();
            // Shows at most three rewards; a template with five rewards displays the first three.
            int count = rewardInfos.Count > 3 ? 3:rewardInfos.Count;
            for (int i = 0; i < count; i++)
            {
                var item = GameObject.Instantiate(b_t_item);
                item.rewardInfo = rewardInfos[i];
                item.transform.SetParent(b_itemGrid.transform, false);
            }
        }

        /// <summary>
        /// 设置任务奖励进度
        /// </summary>
        /// <param name="val"></param>
        void SetProgress(TaskSecret val)
        {
            // The entry counts as done when its Finish_task_id is completed; SetProgress reuses
            // the same p_task object for each section task below.
            var task = new p_task();
            task.task_id = val.Finish_task_id;
            task.task_state = e_task_state.completed;
            var finishTaskIds = info.Section_task_new;
            var _rewardBtnImg = b_GetRewardBtn.GetComponent<Image>();
            _rewardBtnImg.gameObject.SetActive(true);
            b_mubiao.gameObject.SetActive(true);
            var reward_state = Proxy<TaskNewsProxy>.Instance.GetNewsRewardState(info.Id);
            // 判断是否完成
            if (Proxy<TaskProxy>.Instance.IsTaskStateFinished(task) && reward_state == e_task_reward_state.finish_not_reward)
            {
                // Claimable entries show full progress, for example "4/4", with the button in
                // normal colour and enabled.
                b_wancehngshu.text = string.Format("{0}/{1}", finishTaskIds.Length, finishTaskIds.Length);
                GlobalFunction.SetImgGrayToNormal(_rewardBtnImg);
                _rewardBtnImg.GetComponent<Button>().enabled = true;
                finish_not_reward = true;
            }
            else
            {
                // Otherwise it counts completed section tasks; two of five done shows "2/5", with
                // the button grey and disabled.
                int count = 0;
                for (int i = 0; i < finishTaskIds.Length; i++)
                {
                    task.task_id = finishTaskIds[i];
                    task.task_state = e_task_state.completed;
                    if (Proxy<TaskProxy>.Instance.IsTaskStateFinished(task))
                    {
                        count++;
                    }
                }
                b_wancehngshu.text = string.Format("{0}/{1}", count, finishTaskIds.Length);
                GlobalFunction.SetImgToGray(_rewardBtnImg);
                _rewardBtnImg.GetComponent<Button>().enabled = false;
            }

            // After the reward is claimed, the completion icon shows and the button takes common
            // message 111; in every other state it takes 112.
            b_completeIcon.gameObject.SetActive(reward_state == e_task_reward_state.reward);
            _rewardBtnImg.GetComponentInChildren<TextMeshProUGUI>().text = reward_state == e_task_reward_state.reward ? Singleton<CommonMsgConfig>.instance.GetString(111) : Singleton<CommonMsgConfig>.instance.GetString(112);
        }
        public void BranchInit(BranchTaskStuct.BranchTaskMain val, item obj)
        {
            info_branch = val;

            // Branch tasks not yet taken show "???" with no rewards or button, and stop here.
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

            // Branch entries never show the claim button; only the completion icon reflects a
            // finished state.
            b_GetRewardBtn.gameObject.SetActive(false);
            b_completeIcon.gameObject.SetActive(info_branch.State == BranchTaskStuct.BranchTaskState.e_finished);
            
            // Rebuilds the objective rows from clones of b_mubiao: child 0 gets the target text
            // and child 1 the sub-task description.
            Utility.RemoveAllChild(b_mubiaoGrid.gameObject);

            for (int i = 0; i < info_branch._sub_list.Count; i++)
            {
                var mubiao = GameObject.Instantiate(b_mubiao);
                mubiao.gameObject.SetActive(true);
                mubiao.SetParent(b_mubiaoGrid.transform, false);
                mubiao.GetChild(0).GetComponent<TextMeshProUGUI>().text = info_branch._sub_list[i].GetTargetDesc();
                mubiao.GetChild(1).GetComponent<TextMeshProUGUI>().text = info_branch._sub_list[i]._cfg.Desc;
            }
        }
    }
    /// <summary>
    /// Shows one reward's icon and quality frame, with a long press that opens item tips.
    /// </summary>
    public class item : MonoBehaviour
    {
        public YYRawImage b_icon;
        public Image b_quality;

        float m_press_time;
        int m_press_timer;
        TDStruct.RewardInfo _rewardInfo;
        public TDStruct.RewardInfo rewardInfo
        {
            get { return _rewardInfo; }
            set
            {
                _rewardInfo = value;
                // Rewards of type partner1 leave the icon untouched and get no long-press handler.
                if (_rewardInfo.type == NetProtocal.e_reward_type.partner1)
                {
                }
                else
                {
                    var cfg = Singleton<GoodsConfig>.instance.Get(_rewardInfo.id);
                    GlobalFunction.ChangeRawImage(b_icon, string.Format("item/{0}", cfg.Icon));
                    GlobalFunction.ChangeSprite(b_quality, string.Format("ui_head_kuang_{0}", cfg.Quaily));
                    GlobalFunction.AddLongPress(this.gameObject, OnPressItem);
                }

            }
        }

        /// <summary>
        /// Pressing starts a 0.5s timer. If it fires, it opens ui_item_tips at the item's screen
        /// position and zeroes m_press_timer. On release, a non-zero timer means a short tap, so
        /// the timer is cancelled. Zero means the tips were opened, so they are closed.
        /// </summary>
        void OnPressItem(GameObject obj, bool isDown)
        {
            if (isDown)
            {
                m_press_time = Time.fixedTime;
                m_press_timer = Singleton<TimerManager>.instance.AddTimerAction(0.5f, (id) =>
                {
                    m_press_timer = 0;
                    var tipsInfo = new ui_item_tips.TipsInfo();
                    tipsInfo._id = _rewardInfo.id;
                    tipsInfo._pos = Main.UIRootCamera().WorldToScreenPoint(obj.transform.position);
                    GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL,new OpenPanelMsg("ui_item_tips", true, null, tipsInfo));

                },_rewardInfo.id,false);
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
    
}
