/*
 * Shows the tasks of one task board. OnRefreshPanel takes a board id, looks up its config into
 * info, loads a 3D model under b_lihui, shows the board dialog and adds one newsItem to the grid
 * for each task that is not_accepted or not_received. Clicking an item can play a story first,
 * then accepts the task, opens the news notification panel and plays the exit animation before the
 * panel closes. Every later step reads info, so OnRefreshPanel must run first.
 */
using System.Linq;
using System.Text;
using UnityEngine.UI;
using UnityEngine;
using System;
using TDStruct;
using NetProtocal;
using UnityEngine.Events;
using TMPro;

internal class ui_story_task : BaseUIPanel {

    private Transform b_lihui;
    private Image b_upArrow;
    private Image b_downArrow;
    private Text b_noNewsTxt;
    private GridLayoutGroup b_grid;
    private TextMeshProUGUI b_nameTxt;
    private TextMeshProUGUI b_dialogTxt;
    private Button b_backBtn;

    private newsItem b_t_newsItem;

    TaskBoard info;
    public override void AddComponentEvents()
    {
        Utility.SetButtonEvent(b_backBtn, onClickBack);
    }
    public override void RegNotifacationAndHandler()
    {

    }
    public override void SetPanlAttribite ()
    {
        IsInStack = true;
        base.SetPanlAttribite();
    }
    public override void OnRefreshPanel(object obj)
    {
        // obj must convert to an int board id; Convert.ToInt32 gives 0 for null and throws for
        // non-numeric text.
        int taskBoardId = Convert.ToInt32(obj);
        info = Singleton<TaskBoardConfig>.instance.Get(taskBoardId);
        Load3DLihui();
        SetTaskList();
        SetDialog();
        this.GetComponent<Canvas>().sortingOrder = 0;
        // Both arrows start hidden, and nothing in this class shows them again.
        b_upArrow.gameObject.SetActive(false);
        b_downArrow.gameObject.SetActive(false);
    }
    void SetTaskList()
    {
        // isShow stays true only when no task passes the filter, and then the empty-list text is
        // shown.
        bool isShow = true;
        int length = info.Task.Length;
        for (int i = 0; i < length; i++)
        {
            // Only tasks whose state is not_accepted or not_received get an item, so tasks in any
            // other state are left out of the grid.
            p_task p = Proxy<TaskProxy>.Instance.ReceiveTask(info.Task[i]);
            if (p.task_state == e_task_state.not_accepted || p.task_state == e_task_state.not_received)
            {
                newsItem newsItem = GameObject.Instantiate<newsItem>(b_t_newsItem);
                newsItem.Init(p);
                newsItem.transform.SetParent(b_grid.transform, false);
                Utility.SetButtonEvent(newsItem.GetComponent<Button>(), OnClickItem);
                isShow = false;
            }
        }
        b_noNewsTxt.gameObject.SetActive(isShow);
    }

    private void OnClickItem(Button tar)
    {
        newsItem item = tar.GetComponent<newsItem>();
        Task taskInfo = item.info.Cfg;
        // A non-zero Juqing1 plays that story first and accepts the task only in its completion
        // callback. A zero value accepts it at once. In both cases the panel object is hidden
        // right away, before any story ends.
        if (taskInfo.Juqing1 != 0)
        {
            Proxy<GameStoryProxy>.Instance.StartStory(taskInfo.Juqing1, () =>
            {
                AcceptTask(taskInfo.Task_id);
            });
        }
        else
        {
            AcceptTask(taskInfo.Task_id);
        }

        base.gameObject.SetActive(false);
    }

    /// <summary>
    /// Accepts the task through TaskProxy, writes the task id and accept state into the TaskSecret
    /// that GetTaskNews returns, and passes that object to ui_task_news_notifiy. It then starts
    /// closing this panel and refreshes the news task list and the task-state triggers.
    /// </summary>
    private void AcceptTask(int taskId)
    {
        p_task p = Proxy<TaskProxy>.Instance.AcceptTask(taskId);
        TaskSecret taskSecret = Singleton<TaskNewsConfig>.instance.GetTaskNews(p.Cfg.Secret_id);
        taskSecret.taskId = taskId;
        taskSecret.state = TaskSecret.TaskNewsState.accept;
        GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL, new OpenPanelMsg("ui_task_news_notifiy", true, null, taskSecret));
        onClickBack();
        Proxy<TaskProxy>.Instance.ReceiveNewsTaskList(p.Cfg.Secret_id);
        Proxy<TriggerProxy>.Instance.CheckTrigger(TriggerType.TaskState);
    }

    void Load3DLihui()
    {
        // The model name serves as both arguments. OnLoadFinish attaches the result when it is
        // ready, and OnLoadError only logs the error.
        ResourceManager.Instance.LoadPrefabGO(info.Image, info.Image, OnLoadFinish, OnLoadError);
    }

    void SetDialog()
    {
        b_dialogTxt.text = info.Dialog;
    }

    void OnLoadFinish(string name, GameObject obj)
    {
        // The loaded object takes this panel's layer and is then reset to the origin of b_lihui,
        // with zero rotation and unit scale.
        ui_story.set_layer(obj, base.gameObject.layer);
        obj.transform.SetParent(b_lihui, false);
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localRotation = Quaternion.Euler(0, 0, 0);
        obj.transform.localScale = Vector3.one;
    }
    void OnLoadError(string err)
    {
        Debug.LogError(err);
    }

    /// <summary>
    /// Plays the bg exit clip and schedules the close on a timer that lasts as long as the clip, so
    /// the panel stays open until the animation ends.
    /// </summary>
    void onClickBack()
    {
        Animation amim = transform.Find("bg").GetComponent<Animation>();
        amim.Play("ui_story_task_out");
        float length = amim.GetClip("ui_story_task_out").length;
        Singleton<TimerManager>.instance.AddTimerAction(length, (obj) =>
        {

            GlobalFunction.ClosePanel("ui_story_task");
        });

    }

    void SetOtherShowHide(bool isShow)
    {

        Transform root = Main.GetUIRoot();
        for (int i = 0; i < root.childCount; i++)
        {
            Transform child = root.GetChild(i);
            if (child.gameObject.name.Contains("ui_story"))
                continue;
            child.gameObject.SetActive(isShow);
        }
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }


    /// <summary>
    /// One grid entry for a task. It keeps the p_task so OnClickItem can reach its config.
    /// </summary>
    public class newsItem: MonoBehaviour
    {

        public TextMeshProUGUI b_newsNameTxt;
        public TextMeshProUGUI b_conditionTxt;
        public p_task info;

        public void Init(p_task taskInfo)
        {
            info = taskInfo;
            Task task = Singleton<TaskConfig>.instance.Get(taskInfo.task_id);
            TaskSecret taskSecret = Singleton<TaskNewsConfig>.instance.GetTaskNews(task.Secret_id);
            b_newsNameTxt.text = taskSecret.Name;
            // not_received entries are greyed out and stop taking raycasts. They show the minimum
            // accept level followed by a config string, or a fixed message when the limit is 0 or
            // less. All other entries show a third message.
            if (info.task_state == e_task_state.not_received)
            {
                Image img = GetComponent<Image>();
                img.raycastTarget = false;
                GlobalFunction.SetImgToGray(img);
                int minLevel = info.GetAcceptLevelLimit();
                if (minLevel > 0)
                {
                    b_conditionTxt.text = minLevel + Singleton<CommonMsgConfig>.instance.GetString(CommonConfigEnum.Common_info_0300073);

                }
                else
                {
                    b_conditionTxt.text = Singleton<CommonMsgConfig>.instance.GetString(CommonConfigEnum.Common_info_0300074);
                }
            }
            else
            {
                b_conditionTxt.text = Singleton<CommonMsgConfig>.instance.GetString(CommonConfigEnum.Common_info_0300075);
            }
            // Sets the width of the condition text's parent background to the text's preferred
            // width plus 20 and keeps its height. For example, text 130 wide gives a background
            // 150 wide.
            RectTransform rect = b_conditionTxt.transform.parent.GetComponent<Image>().rectTransform;
            Vector2 size = rect.sizeDelta;
            size.x = b_conditionTxt.preferredWidth + 20;
            rect.sizeDelta = size;
        }
    }
}
