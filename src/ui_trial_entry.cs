/*
 * Runs the trial entry screen. The static OpenPanel call routes an open request through
 * LoginProxy.DoNetworkAction. OnRefreshPanel parses the trial id and then fills the main view from
 * TrialConfig. It also loads a 3D portrait prefab and reorders canvases so the portrait draws
 * between them. Three buttons open the challenge selection panel, switch to the shop view, or go
 * back. Shop rows are normalItem clones whose click starts a purchase through PlatformAPI. A
 * shop-refresh notification updates only the score text.
 */
using System;
using System.Collections.Generic;
using System.Platform;
using PoolManager;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;
using UnityEngine.UI;
using DG.Tweening;
using Newtonsoft.Json;

/// <summary>
/// 秘境入口界面
/// </summary>
class ui_trial_entry : BaseUIPanel
{
	
	#region ComponetAndObj 
    Button              b_bg_click;
    Button              b_back;
    TMPro.TextMeshProUGUI               b_title;
    Transform           b_entrance;
    Button              b_auto;
    Button              b_auto1;
    Button              b_auto2;
    TMPro.TextMeshProUGUI               b_lv;
    Transform           b_shop;
    TMPro.TextMeshProUGUI               b_score;
    YYRawImage          b_score_icon;
    GridLayoutGroup     b_shop_item_grid;
    TMPro.TextMeshProUGUI 				b_name;
	TMPro.TextMeshProUGUI 				b_desc;
    Transform			b_lihui_3d;

    /// <summary>
    /// Template row cloned once for each shop entry.
    /// </summary>
    normalItem          b_t_normalItem;
    #endregion ComponetAndObj 

    /// <summary>
    /// The two sub-views that share this panel. ShowUI toggles between them.
    /// </summary>
    public enum Type
    {
        eMain,
        eShop
    }
    #region Private Members
    /// <summary>
    /// Current sub-view. The back button reads it to decide between returning to the main view and
    /// leaving the panel.
    /// </summary>
    Type                mType;
    /// <summary>
    /// Trial id parsed from the refresh argument. All TrialConfig lookups here use it.
    /// </summary>
    int                 m_info_id;
    #endregion Private Members

    public static void OpenPanel(Action<GameObject, object> openedHandle = null, object body = null)
    {
        string panelName = "ui_trial_entry";
        OpenPanelMsg msg = new OpenPanelMsg
        {
            Depth = 0,
            IsFullScreen =false,
            ABName = panelName,
            PanelName = panelName,
            OpenedHandle = openedHandle,
            Body = body,
            IsInStack = true
        };
        // Opening goes through LoginProxy.DoNetworkAction rather than calling
        // GlobalFunction.OpenPanel directly.
        Proxy<LoginProxy>.Instance.DoNetworkAction(GlobalFunction.OpenPanel, msg);
    }

    public override void AddComponentEvents()
    {
        Utility.AddButtonEvent(b_auto, OnClickButton1);
        Utility.AddButtonEvent(b_auto1, OnClickButton2);
        Utility.AddButtonEvent(b_auto2, OnClickButton3);
        Utility.AddButtonEvent(b_back, OnClickBack);
    }

    public override void RegNotifacationAndHandler()
    {
        RegNotifacationAndHandler(ENotificationIDs.ui_trial_entry_shop_refresh, OnRefreshShop);        //商店刷新
    }

    public override void OnRefreshPanel(object obj)
    {
        // obj must be non-null because its string form is parsed. If the parse fails, m_info_id is
        // 0 and the config lookup decides what is shown.
        int.TryParse(obj.ToString(), out m_info_id);
        SetPanelData();
    }

    public override void OnDestroy()
    {
        if (b_lihui_3d.transform.childCount > 0)
        {
            // Removes only the first child of the portrait root, which is where the loaded
            // portrait prefab is parented.
            DestroyImmediate(b_lihui_3d.transform.GetChild(0).gameObject);
        }
        base.OnDestroy();
    }

    private void SetPanelData()
    {
        //默认显示契约入口
        ShowUI(Type.eMain);

        TDStruct.Trial trial_data = Singleton<TrialConfig>.instance.GetTrialById(m_info_id);
        if (trial_data == null)
        {
            return;
        }
        b_title.text = trial_data.Name;
        b_lv.text = trial_data.Lv_limit;
        b_name.text = trial_data.Lihui_name;
        b_desc.text = trial_data.Lihui_talk;

        // The loaded portrait is parented under b_lihui_3d and moved onto the UI layer so UI
        // cameras render it.
        ResourceManager.Instance.LoadPrefabGO(trial_data.Lihui, trial_data.Lihui, (name, obj) =>
        {
            obj.transform.SetParent(b_lihui_3d, false);
            GlobalFunction.ChangeLayer(obj, LayerMask.NameToLayer("UI"), false);
        }, null);

        Canvas canvas_root = base.transform.GetComponent<Canvas>();

        // 主界面立绘层级设置为小于0的层级
        Canvas canvas_main = base.transform.GetChild(0).GetComponent<Canvas>();

        SortingGroup group = b_lihui_3d.gameObject.AddComponent<SortingGroup>();
        // Example: with a root sorting order of 10, the portrait gets 9 and the main canvas gets
        // 8. The portrait then draws above the main canvas content and below anything at the root
        // order.
        group.sortingOrder = canvas_root.sortingOrder - 1;

        // 由于叶子节点的原因，除支持SortingGroup的UI renderer之外的层级不受SortingGroup的影响
        // 所以将其他的层级都调整到小于0的层级
        canvas_main.sortingOrder = canvas_root.sortingOrder - 2;

        
    }

    void ShowUI(Type type)
    {
        // Stored before the views are toggled so OnClickBack sees the new view.
        mType = type;
        switch (type)
        {
            case Type.eMain:
                {
                    b_entrance.gameObject.SetActive(true);
                    b_shop.gameObject.SetActive(false);
                }
                break;
            case Type.eShop:
                {
                    b_entrance.gameObject.SetActive(false);
                    b_shop.gameObject.SetActive(true);
                }
                break;
        }
    }

    //刷新商店界面
    void UpdateShopData()
    {
        // Rebuilds the whole shop view from the trial's score type and shop id. Nothing is shown
        // if the trial id has no config.
        TDStruct.Trial trial_data = Singleton<TrialConfig>.instance.GetTrialById(m_info_id);
        if (trial_data != null)
        {
            b_score.text = Proxy<PlayerProxy>.Instance.PlayerInfo.GetScore(trial_data.Score_type).ToString();
            TDStruct.Score item_score = Singleton<ScoreConfig>.instance.GetData(trial_data.Score_type);
            if (item_score != null)
            {
                GlobalFunction.ChangeRawImage(b_score_icon, string.Format("item/{0}.png", item_score.Score_icon));
            }
            // Existing rows are removed first, so opening the shop again does not stack
            // duplicates.
            Utility.RemoveAllChild(b_shop_item_grid.gameObject);
            List<TDStruct.Shop> dataList = Singleton<ShopConfig>.instance.GetDataByShopID(trial_data.Shop_id);
            for (int i = 0; i < dataList.Count; i++)
            {
                normalItem _item = Instantiate(b_t_normalItem);
                _item.transform.SetParent(b_shop_item_grid.transform, false);
                // Init gives the row its data, visuals and click handler.
                _item.Init(dataList[i]);
            }
        }

    }

    private void OnRefreshShop(INotification noti)
    {
        // Only the score text is refreshed, because a purchase can change the player's score. The
        // item list stays as built.
        TDStruct.Trial trial_data = Singleton<TrialConfig>.instance.GetTrialById(m_info_id);
        if (trial_data != null)
        {
            //积分很有可能被更新了
            b_score.text = Proxy<PlayerProxy>.Instance.PlayerInfo.GetScore(trial_data.Score_type).ToString();
        }
    }

    private void OnClickBack()
    {
        if (mType == Type.eShop)
        {
            ShowUI(Type.eMain);
        }
        else if (mType == Type.eMain)
        {
            // In the main view, back leaves the panel through ViewControl.
            Singleton<ViewControl>.instance.DoBack();
        }
    }

    void OnClickButton1()
    {
        // 秘境挑战选择界面
        GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL, new OpenPanelMsg("ui_trial_entry_choose", true, null, m_info_id));
    }

    void OnClickButton2()
    {
        //打开契约商店界面
        ShowUI(Type.eShop);
        // Switches the view first, then fills the score and item list.
        UpdateShopData();
    }

    void OnClickButton3()
    {
        // Closes the network panel before going back, unlike the back button.
        Proxy<LoginProxy>.Instance.CloseNetworkPanel();
        Singleton<ViewControl>.instance.DoBack();
    }

    public override void OnRestoreUI()
    {
        // Runs when this panel is shown again from the view stack and marks that network is
        // needed.
        Proxy<LoginProxy>.Instance.NeedNetwork = true;
    }

    /// <summary>商店物体</summary>
    public class normalItem : MonoBehaviour
    {

        public YYRawImage      b_icon;
        public Image        b_border;
        public TMPro.TextMeshProUGUI      b_countTxt;
        public TMPro.TextMeshProUGUI      b_nameTxt;
        public TMPro.TextMeshProUGUI      b_cost;
        public Transform    b_click_area;
        private TDStruct.Shop mData;
        /// <summary>
        /// Stores the shop row and sets its icon, quality border, name and price. It then binds the
        /// click area to OnClickItem.
        /// </summary>
        public void Init(TDStruct.Shop data)
        {
            mData = data;
            GlobalFunction.ChangeRawImage(b_icon, string.Format("item/{0}.png", data.Icon));
            GlobalFunction.ChangeSprite(b_border, GlobalFunction.GetHeadQualityBg(data.Quality));
            b_nameTxt.text = data.Name;
            b_cost.text = data.Price.ToString();
            Utility.SetButtonEvent(b_click_area.gameObject, OnClickItem);
        }

        //点击物体
        public void OnClickItem(GameObject obj)
        {
            // The clicked object is the click area, so the normalItem is looked up on its parent.
            // b_click_area must therefore be a direct child of the row's root.
            normalItem a = obj.transform.parent.GetComponent<normalItem>();
            if (a == null)
                return;

            if (a.mData != null)
            {

                //发出购买请求
                PlatformAPI.Instance.Pay(a.mData);
            }
        }
    }
}
