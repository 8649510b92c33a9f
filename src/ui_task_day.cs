/*
 * Daily task panel. OpenPanel runs a network action that requests the daily list and opens the
 * panel. OnRefreshPanel creates two pool groups, one for task rows and one for reward icons, and
 * RefreshTaskList rebuilds the view from TaskProxy: sorted task rows, activity milestone chests
 * placed along the progress bar, and the current activity total. The list, reward and
 * ALL_INFO_UPDATE notifications all lead back to RefreshTaskList. Nested task rows claim rewards
 * or jump elsewhere, itemIcon shows one reward with a long-press tip, and icon claims or previews
 * a milestone reward.
 */
using System;
using System.Collections.Generic;
using NetProtocal;
using TDStruct;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;
/// <summary>
/// 日常任务
/// </summary>
internal class ui_task_day : BaseUIPanel
{

    private Button b_bg;
    private Transform b_reward_zone; //奖励区
    private Image b_yellowBar;  //进度条
    private TextMeshProUGUI b_total_vitality;  //当前活跃值
    private GridLayoutGroup b_grid;  //任务列表
    private Button b_closeBtn;

    //任务item
    private task b_t_task;
    //奖励item
    private itemIcon b_t_itemIcon;
    /// <summary>
    /// Template for the milestone chests. Chests are instantiated directly rather than taken from a
    /// pool.
    /// </summary>
    private icon b_t_icon;

    /// <summary>
    /// 任务对象池
    /// </summary>
    private PoolManager.PoolGroup taskPoolGroup;
    /// <summary>
    /// 任务对象池
    /// </summary>
    private PoolManager.PrefabPool taskPool;
    /// <summary>
    /// 奖励对象池
    /// </summary>
    private PoolManager.PoolGroup itemPoolGroup;
    /// <summary>
    /// 奖励对象池
    /// </summary>
    private PoolManager.PrefabPool itemPool;
    /// <summary>
    /// 任务列表数据
    /// </summary>
    private List<p_daily_task> taskList;

    /// <summary>
    /// Requesting the list and opening the panel both happen inside the DoNetworkAction callback,
    /// so neither runs until that action calls it. IsInStack puts the panel on the view stack that
    /// OnClickClose goes back through.
    /// </summary>
    public static void OpenPanel(Action<GameObject, object> openedHandle = null, object body = null)
    {
        string uiName = "ui_task_day";
        OpenPanelMsg param = new OpenPanelMsg
        {
            Depth = 0,
            IsFullScreen = false,
            ABName = uiName,
            PanelName = uiName,
            OpenedHandle = openedHandle,
            Body = body,
            IsInStack = true,
        };
        Proxy<LoginProxy>.Instance.DoNetworkAction((obj) =>
        {
            Proxy<TaskProxy>.Instance.c2s_get_daily_task_list();
            GlobalFunction.OpenPanel(param);
        }, null);
    }

    public override void AddComponentEvents()
    {
        Utility.SetButtonEvent(b_closeBtn, OnClickClose);
        Utility.SetButtonEvent(b_bg, OnClickClose);
    }

    public override void RegNotifacationAndHandler()
    {
        RegNotifacationAndHandler(ENotificationIDs.ui_task_daily_list, OnGetDailyList);
        RegNotifacationAndHandler(ENotificationIDs.ui_task_daily_get_reward, OnGetReward);
        // ALL_INFO_UPDATE reuses the list handler, so a full data update also redraws the panel.
        RegNotifacationAndHandler(ENotificationIDs.ALL_INFO_UPDATE, OnGetDailyList);
    }

    public override void OnRefreshPanel(object obj)
    {
        // Both groups must exist before RefreshTaskList runs, because it spawns rows from
        // taskPoolGroup and passes itemPoolGroup to each row for its rewards.
        taskPoolGroup = PoolManager.PoolManager.groups.Create("dailyTaskItem");
        taskPool = new PoolManager.PrefabPool();
        taskPool.logMessages = false;
        taskPool.prefab = b_t_task.transform;
        taskPoolGroup.CreatePool(taskPool);

        itemPoolGroup = PoolManager.PoolManager.groups.Create("dailyTaskItemIcon");
        itemPool = new PoolManager.PrefabPool();
        itemPool.logMessages = false;
        itemPool.prefab = b_t_itemIcon.transform;
        itemPoolGroup.CreatePool(itemPool);
        RefreshTaskList();
    }

    /// <summary>
    /// 获取任务列表
    /// </summary>
    /// <param name="notification"></param>
    void OnGetDailyList(INotification notification)
    {
        RefreshTaskList();
    }

    /// <summary>
    /// 刷新任务列表
    /// </summary>
    void RefreshTaskList()
    {
        taskList = Proxy<TaskProxy>.Instance.GetDailyTaskList();
        // A null list leaves the existing rows, chests and bar as they are.
        if (taskList == null)
            return;
        // Despawning every row before spawning new ones lets the pool reuse them, so repeated
        // refreshes do not pile up rows in the grid.
        taskPoolGroup.DespawnAll();
        SortTaskList();
        for (int i = 0; i < taskList.Count; i++)
        {
            task t = taskPoolGroup.Spawn(b_t_task.transform, b_grid.transform).GetComponent<task>();
            t.Init(taskList[i], b_t_itemIcon, itemPoolGroup);
        }
        // The chests are rebuilt from config on each refresh, so each one reflects the current
        // points and claimed ids.
        Utility.RemoveAllChild(b_reward_zone);
        List<int> list = Singleton<ActivePointConfig>.instance.GetActiveIdList();
        List<int> rewardedList = Proxy<TaskProxy>.Instance.GetActiveRewardedList();
        icon icon;
        // The Need_active of the last id in the config list is the bar maximum. Each chest's x is
        // Need_active / max × bar width, so with max 100 and a width of 500, a chest needing 40
        // sits at x 200.
        int max = Singleton<ActivePointConfig>.instance.GetAcitveInfoByActiveId(list[list.Count - 1]).Need_active;
        float totalwidth = b_yellowBar.rectTransform.rect.width;
        for (int i = 0; i < list.Count; i++)
        {
            DailyTaskActiveReward info = Singleton<ActivePointConfig>.instance.GetAcitveInfoByActiveId(list[i]);
            icon = GameObject.Instantiate<icon>(b_t_icon);
            icon.transform.localPosition = new Vector3((float)info.Need_active / max * totalwidth, 0, 0);
            icon.Init(Proxy<TaskProxy>.Instance.ActivePoint, info, rewardedList.Contains(list[i]));
            icon.transform.SetParent(b_reward_zone, false);
        }
        int activePoint = Proxy<TaskProxy>.Instance.ActivePoint;
        b_total_vitality.text = activePoint.ToString();
        // The fill is points divided by max, so 60 of 100 gives 0.6. Unity's Image clamps the fill
        // to 0–1, so points above max show a full bar.
        b_yellowBar.fillAmount = (float)activePoint / max;
    }

    /// <summary>
    /// 排序
    /// </summary>
    private void SortTaskList()
    {
        // Sorts ascending by SortState (claimable, unfinished, expired, rewarded). Within the same
        // state it sorts descending by config Sort_id, because task2 is compared to task1, so
        // Sort_id 5 comes before 3.
        taskList.Sort((NetProtocal.p_daily_task info1, NetProtocal.p_daily_task info2) => {
            if (info1.SortState == info2.SortState)
            {
                Task task1 = Singleton<TaskConfig>.instance.Get(info1.task_id);
                Task task2 = Singleton<TaskConfig>.instance.Get(info2.task_id);
                return task2.Sort_id.CompareTo(task1.Sort_id);
            }
            return info1.SortState.CompareTo(info2.SortState);
        });
    }
    
    /// <summary>
    /// 领取任务成功
    /// </summary>
    /// <param name="notification"></param>
    void OnGetReward(INotification notification)
    {
        // Body must be the boxed int task id, and that id must be in taskList, or p is null. The
        // entry is marked rewarded and the view is rebuilt.
        int taskId = (int)notification.Body;
        p_daily_task p = taskList.Find((info) => { return info.task_id == taskId; });
        p.state = e_task_reward_state.reward;
        RefreshTaskList();
    }

    void OnClickClose()
    {
        // Closes the network panel first, then steps back through the view stack.
        Proxy<LoginProxy>.Instance.CloseNetworkPanel();
        Singleton<ViewControl>.instance.DoBack();
    }

    public override void OnRestoreUI()
    {
        // When this panel comes back into view, network use is flagged as needed and the list is
        // requested again. Its notification then redraws the panel.
        Proxy<LoginProxy>.Instance.NeedNetwork = true;
        Proxy<TaskProxy>.Instance.c2s_get_daily_task_list();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        // Pool groups are destroyed only if OnRefreshPanel created them.
        if (taskPoolGroup != null)
        {
            taskPoolGroup.Destroy();
        }
        if (itemPoolGroup != null)
        {
            itemPoolGroup.Destroy();
        }
    }

    /// <summary>
    /// daily任务item
    /// </summary>
    public class task : MonoBehaviour
    {
        public TextMeshProUGUI b_newsNameTxt;
        public Button b_taskbutton;
        public TextMeshProUGUI b_confirmTxt;  //完成显示/去完成
        public Image b_finish;                //完成图标
        public Image b_finish_image;                //完成图标
        public GridLayoutGroup b_reward_grid;//奖励grid
        public TextMeshProUGUI b_vitality;    //活跃值奖励
        public Transform b_text;              //活跃度
        public p_daily_task info;

        private Material _mat;
        /// <summary>
        /// Read once when the row is created. OnClickConfirmBtn compares the button label with it
        /// to detect the jump state.
        /// </summary>
        private string t_jump_str = Singleton<CommonMsgConfig>.instance.GetString(CommonConfigEnum.Common_info_0300135); //前往

        public void Init(p_daily_task taskInfo, itemIcon itemIconTemplate, PoolManager.PoolGroup itemPoolGroup)
        {
            // Stores the button's material on the first Init so it can be restored after an
            // earlier Init set it to null.
            if (_mat == null)
            {
                _mat = b_taskbutton.GetComponent<Image>().material;
            }
            info = taskInfo;
            Task task = Singleton<TaskConfig>.instance.Get(taskInfo.task_id);
            // Tasks 70009 and 70010 show only their detail. Other tasks append progress and need,
            // so progress 1 of 3 appends "(1/3)".
            if (taskInfo.task_id == 70009 || taskInfo.task_id == 70010)
            {
                b_newsNameTxt.text = string.Format("{0}", task.Detail);
            }
            else
            {
                b_newsNameTxt.text = string.Format("{0}({1}/{2})", task.Detail, info.progress, task.Need_progress);
            }
            
            // Only claimable rows show the e_image_querenkuang child and keep the stored material.
            // All other rows hide that child and clear the material.
            if (info.state == e_task_reward_state.finish_not_reward)
            {
                b_taskbutton.transform.Find("e_image_querenkuang").gameObject.SetActive(true);
                b_taskbutton.GetComponent<Image>().material = _mat;
            }
            else
            {
                b_taskbutton.transform.Find("e_image_querenkuang").gameObject.SetActive(false);
                b_taskbutton.GetComponent<Image>().material= null;
            }
            switch (info.state)
            {
                case e_task_reward_state.not_finish:
                    // An unfinished task with Jump 0 shows the go-to-finish label but cannot be
                    // clicked. With a jump target it shows t_jump_str and can be clicked.
                    if (task.Jump == 0)
                    {
                        b_confirmTxt.text = Singleton<CommonMsgConfig>.instance.GetString(CommonConfigEnum.Common_info_0300134);//去完成
                        b_taskbutton.interactable = false;
                    }
                    else
                    {
                        b_confirmTxt.text = t_jump_str;
                        b_taskbutton.interactable = true;
                    }
                    b_finish.gameObject.SetActive(false);
                    break;
                case e_task_reward_state.finish_not_reward:
                    b_confirmTxt.text = Singleton<CommonMsgConfig>.instance.GetString(CommonConfigEnum.Common_info_0300133);//确认
                    b_taskbutton.interactable = true;
                    b_finish.gameObject.SetActive(false);
                    break;
                case e_task_reward_state.reward:
                    b_taskbutton.interactable = false;
                    GlobalFunction.ChangeSprite(b_finish_image, "ui_richangrenwu_jiemian_yiwancheng");
                    b_finish.gameObject.SetActive(true);
                    break;
                case e_task_reward_state.expired:
                    b_taskbutton.interactable = false;
                    GlobalFunction.ChangeSprite(b_finish_image, "ui_richangrenwu_jiemian_yichaoshi");
                    b_finish.gameObject.SetActive(true);
                    break;
            }
            //新建奖励
            for (int i = 0; i < b_reward_grid.transform.childCount; i++)
            {
                itemPoolGroup.Despawn(b_reward_grid.transform.GetChild(i));
            }
            RewardTemplate rTemplate = Singleton<RewardConfig>.instance.Get(task.Reward_template_id);
            List<RewardInfo> lst = rTemplate.GetRewardList();
            int count = lst.Count;
            for (int i = 0; i < count; i++)
            {
                // Assigning rewardInfo runs its setter, which fills in the icon.
                itemIcon icon = itemPoolGroup.Spawn(itemIconTemplate.transform, b_reward_grid.transform).GetComponent<itemIcon>();
                icon.rewardInfo = lst[i];
            }
            //活跃值
            b_text.gameObject.SetActive(task.Active > 0);
            b_vitality.text = task.Active.ToString();
            Utility.SetButtonEvent(b_taskbutton, OnClickConfirmBtn);
        }
        private void OnClickConfirmBtn()
        {
            // A label equal to t_jump_str and a non-zero Jump open that jump target and stop here.
            // Otherwise, a claimable task sends the daily reward request for its id.
            if (b_confirmTxt.text == t_jump_str)
            {
                Task task = Singleton<TaskConfig>.instance.Get(info.task_id);
                if (task.Jump != 0)
                {
                    Singleton<UIJumpManager>.instance.UIJump((UIJumpType)task.Jump);
                    return;
                }
            }
            if (info.state == e_task_reward_state.finish_not_reward)
            {
                Proxy<TaskProxy>.Instance.c2s_task_daily_reward(info.task_id);
            }
        }
    }
    /// <summary>
    /// 任务奖励icon显示
    /// </summary>
    public class itemIcon : MonoBehaviour
    {
        public YYRawImage b_Icon;
        public Image b_quality;
        public TextMeshProUGUI b_num;

        private RewardInfo _rewardInfo;
        private float m_press_time;
        private int m_press_timer;

        /// <summary>
        /// The setter fills in the count, icon and quality frame from GoodsConfig and adds the
        /// long-press handler. A partner1 reward returns right after it is stored, so nothing
        /// visual is updated.
        /// </summary>
        public RewardInfo rewardInfo
        {
            get { return _rewardInfo; }
            set
            {
                _rewardInfo = value;
                if (_rewardInfo.type == e_reward_type.partner1) //不支持英雄类型
                    return;
                Goods goods = Singleton<GoodsConfig>.instance.Get(_rewardInfo.id);
                b_num.text = _rewardInfo.num.ToString();
                GlobalFunction.ChangeRawImage(b_Icon, string.Format("item/{0}", goods.Icon));
                GlobalFunction.ChangeSprite(b_quality, string.Format("ui_head_kuang_{0}", goods.Quaily));
                GlobalFunction.AddLongPress(gameObject, OnPressItem);
            }
        }

        /// <summary>
        /// On press, a 0.5 second timer opens ui_item_tips at the item's screen position and resets
        /// m_press_timer to 0. On release, a non-zero timer id means a short tap, so the timer is
        /// cancelled. A zero id means the tip has opened, so the tip is closed.
        /// </summary>
        private void OnPressItem(GameObject obj, bool isDown)
        {
            if (isDown)
            {
                m_press_time = Time.fixedTime;
                m_press_timer = Singleton<TimerManager>.instance.AddTimerAction(0.5f, (id) =>
                {
                    m_press_timer = 0;
                    ui_item_tips.TipsInfo body = new ui_item_tips.TipsInfo();
                    body._id = _rewardInfo.id;
                    // The item's world position goes through the UI root camera to give the screen
                    // point the tip panel is placed at.
                    body._pos = (Vector2)(Main.UIRootCamera().WorldToScreenPoint(obj.transform.position));
                    GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL, new OpenPanelMsg("ui_item_tips", true, null, body));
                }, _rewardInfo.id);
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
    /// 活跃度标记
    /// </summary>
    public class icon : MonoBehaviour
    {
        public TextMeshProUGUI b_value1;
        public Image b_special;
        public YYRawImage b_image;
        public Image b_image_wan;

        private int playerPoint;
        private DailyTaskActiveReward info;
        private bool isOpened;

        public void Init(int playerPoint, DailyTaskActiveReward info, bool isOpened)
        {
            this.playerPoint = playerPoint;
            this.isOpened = isOpened;
            this.info = info;
            b_value1.text = info.Need_active.ToString();
            // The highlight shows only when points reach Need_active and the chest is not yet
            // opened, for example 60 points against Need_active 50. Opened chests use the Open_box
            // art and show the done mark.
            b_special.gameObject.SetActive(playerPoint >= info.Need_active && !isOpened);
            GlobalFunction.ChangeRawImage(b_image, "item/" + (isOpened ? info.Open_box : info.Close_box), null, isOpened);
            b_image_wan.gameObject.SetActive(isOpened);
            Utility.SetButtonEvent(b_image.GetComponent<Button>(), OnClickedReward);
        }
        private void OnClickedReward()
        {
            // A claimable chest sends the active reward request with its milestone Id. Any other
            // chest, whether locked or already claimed, shows its reward list in the reward panel
            // instead.
            if (playerPoint >= info.Need_active && !isOpened)
            {
                Proxy<TaskProxy>.Instance.c2s_task_daily_active_reward(info.Id);
            }
            else
            {
                ui_reward.C_reward reward = new ui_reward.C_reward();
                RewardTemplate rTemplate = Singleton<RewardConfig>.instance.Get(info.Reward_id);
                reward.type = "ui_task_day";
                reward._rewardCfgId = info.Reward_id;
                reward._title = rTemplate.Name;
                reward._list = rTemplate.GetRewardList();
                Proxy<RewardProxy>.Instance.ShowRewardPanel(reward);
            }
        }
    }
}
