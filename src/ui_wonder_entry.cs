/*
 * Shows the entry screen for one wonderland stage, identified by the id passed as the panel body.
 * The screen holds the title, level requirement, a portrait and its line from WonderlandConfig, a
 * clear badge, and a row of reward chests. Opening requests the wonderland list from the server,
 * and the refresh notification that follows rebuilds the chests from WonderlandProxy. The portrait
 * model is loaded asynchronously into b_lihui_3d and removed when the panel is destroyed. One
 * button opens partner selection for this stage; the other closes the network panel and goes back.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;
using Canvas = UnityEngine.Canvas;
using RawImage = UnityEngine.UI.RawImage;

class ui_wonder_entry : BaseUIPanel
{
    #region UI Components
    private Button b_bg_click;
    private TMPro.TextMeshProUGUI b_title;
    private TMPro.TextMeshProUGUI b_lv;
    private Button b_auto;
    private Button b_auto2;
    private Transform b_lihui;
    private TMPro.TextMeshProUGUI b_name;
    private TMPro.TextMeshProUGUI b_desc;
    private GridLayoutGroup b_reward_grid;
    private Image b_tongguan;
    private Transform b_lihui_3d;

    private reward_item b_t_reward_item;
    #endregion

    private int m_info_id;

    public static void OpenPanel(Action<GameObject, System.Object> openedHandle = null, System.Object body = null)
    {
        var abname = "ui_wonder_entry";
        OpenPanelMsg param = new OpenPanelMsg()
        {
            Depth = 0,
            IsFullScreen = false,
            ABName = abname,
            PanelName = abname,
            OpenedHandle = openedHandle,
            Body = body,
            IsInStack = true,
        };
        // Opening is handed to LoginProxy.DoNetworkAction as a callback rather than done directly.
        Proxy<LoginProxy>.Instance.DoNetworkAction(delegate (System.Object obj) { GlobalFunction.OpenPanel(param); }, null);
    }

    public override void RegNotifacationAndHandler()
    {
        RegNotifacationAndHandler(ENotificationIDs.ui_wonder_entry_refresh, OnRefresh);
    }



    public override void AddComponentEvents()
    {
        Utility.AddButtonEvent(b_auto, OnClickButton1);
        Utility.AddButtonEvent(b_auto2, OnClickButton3);
    }


    public override void OnRefreshPanel(System.Object obj)
    {
        Proxy<PlayerProxy>.Instance.c2s_get_wonderland_list();

        var parentCanvas = transform.GetComponent<Canvas>();
        var childCanvas = transform.GetChild(0).GetComponent<Canvas>();
        var sortingGroup = b_lihui_3d.gameObject.AddComponent<UnityEngine.Rendering.SortingGroup>();
        // Places the 3D portrait between the first child canvas and the panel, so a panel order of
        // 20 gives the child canvas 18 and the model 19.
        sortingGroup.sortingOrder = parentCanvas.sortingOrder - 1;
        childCanvas.sortingOrder = parentCanvas.sortingOrder - 2;

        // If the body is not an integer, TryParse leaves m_info_id at 0.
        int.TryParse(obj.ToString(), out m_info_id);

        SetPanelData();
    }

    public override void OnDestroy()
    {
        DesotryRoleLihui();
        base.OnDestroy();
    }

    private void OnRefresh(INotification notification)
    {
        // Old chests are cleared first so that repeated refresh notifications do not stack
        // duplicates.
        Utility.RemoveAllChild(b_reward_grid.gameObject);

        var list = Proxy<WonderlandProxy>.Instance.GetBoxData(m_info_id);
        for (int i = 0; i < list.Count; i++)
        {
            var item = GameObject.Instantiate(b_t_reward_item);
            item.transform.SetParent(b_reward_grid.transform, false);
            item.Init(list[i]);
        }
    }

    private void SetPanelData()
    {
        TDStruct.Wonderland info = Singleton<WonderlandConfig>.instance.Get(m_info_id);
        if (info == null) return;

        b_title.text = info.Name;
        b_lv.text = info.Partner_limit_lv.ToString();
        // A level limit of 0 hides the whole requirement row.
        b_lv.transform.parent.gameObject.SetActive(info.Partner_limit_lv != 0);

        b_name.text = info.Lihui_name;
        b_desc.text = info.Lihui_talk;
        var isGet = Proxy<WonderlandProxy>.Instance.IsGetPassReward(m_info_id);
        b_tongguan.gameObject.SetActive(isGet);

        Proxy<GameStoryProxy>.Instance.LoadGameObject(info.Lihui, load_call_back);
    }

    private void OnClickButton1()
    {
        // Passes the stage id as the body; ui_wonder_entry_choose casts it back to int.
        GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL, new OpenPanelMsg("ui_wonder_entry_choose", true, null, m_info_id));
    }

    private void OnClickButton3()
    {
        // 断线 重连
        Proxy<LoginProxy>.Instance.CloseNetworkPanel();

        // 回退界面
        Singleton<ViewControl>.instance.DoBack();
    }

    private void load_call_back(string p_name, GameObject p_obj)
    {
        if (b_lihui_3d == null)
        {
            DestroyImmediate(p_obj);
            return;
        }

        // Only one portrait is kept: a load that finishes after the holder is gone, or after a
        // portrait is already attached, destroys its own object.
        if (b_lihui_3d.transform.childCount > 0)
        {
            DestroyImmediate(p_obj);
            return;
        }

        b_lihui_3d.gameObject.SetActive(true);

        ui_story.set_layer(p_obj, b_lihui_3d.gameObject.layer);
        p_obj.transform.SetParent(b_lihui_3d, false);
    }

    private void DesotryRoleLihui()
    {
        if (b_lihui_3d.transform.childCount > 0)
        {
            DestroyImmediate(b_lihui_3d.transform.GetChild(0).gameObject);
        }
    }

    public class reward_item : MonoBehaviour
    {
        public YYRawImage b_icon;

        private TDStruct.WonderlandBox mData;

        public void Init(TDStruct.WonderlandBox data)
        {
            mData = data;

            var isOpend = Proxy<WonderlandProxy>.Instance.IsBoxOpened(mData.Wonderland_id, mData.Box_id);
            // The icon reflects whether WonderlandProxy reports this box as opened.
            var img = isOpend ? "icon_mijing_mijing_baoxiang_open" : "icon_mijing_mijing_baoxiang_close";
            GlobalFunction.ChangeRawImage(b_icon as RawImage, $"item/{img}.png", false, false);

            Utility.SetButtonEvent(b_icon.gameObject, OnClick);
        }
        
        public void OnClick()
        {
            // Builds a reward preview from the box's reward template, using the template name as
            // the title and its reward list as the content.
            var rd = new ui_reward.C_reward();
            var cfg = Singleton<RewardConfig>.instance.Get(mData.Reward_template_id);
            rd.type = nameof(ui_wonder_entry);
            rd._rewardCfgId = mData.Reward_template_id;
            rd._title = cfg.Name;
            rd._list = cfg.GetRewardList();
            Proxy<RewardProxy>.Instance.ShowRewardPanel(rd);
        }
    }
}
