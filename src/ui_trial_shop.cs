/*
 * Shows the trial shop list received from the server and handles purchase clicks. OnRefreshPanel
 * layers the canvases so a 3D portrait draws between them, creates an item pool, fills the grid
 * and starts loading the portrait model. SetPanelData rebuilds the grid from the pool both on open
 * and whenever the trial_refresh_shop_ui notification brings a new list. Clicking an item opens a
 * confirmation box whose confirm path checks is_buy and the player's score before calling
 * CTrialManager.RequestShopBuy. OnDestroy removes the portrait, then runs the base teardown, then
 * destroys the pool group.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// UI试炼_商店
/// </summary>
class ui_trial_shop : BaseUIPanel
{
    /// <summary>
    /// Component on the item prefab. OnClickItem reads data back through the clicked button to
    /// learn which record was clicked.
    /// </summary>
    public class shop_item : MonoBehaviour
    {
        public UnityEngine.UI.Button b_btn_bg;
        public YYRawImage b_item_icon;
        public TextMeshProUGUI b_lv;
        public TextMeshProUGUI b_name;
        public TextMeshProUGUI b_ji_fen;

        /// <summary>
        /// Overwritten on every spawn, so a reused pooled instance always carries the current
        /// record.
        /// </summary>
        public NetProtocal.p_trial_shop data;
    }

    TextMeshProUGUI b_title;
    YYRawImage b_score_icon;
    TextMeshProUGUI b_cost;
    GridLayoutGroup b_shop_Grid;
    TextMeshProUGUI b_desc;
    TextMeshProUGUI b_name;
    UnityEngine.UI.Button b_btn_exit;
    UnityEngine.Transform b_lihui_3d;
    shop_item b_t_shop_item;
    /// <summary>
    /// Created in PoolCreate on each refresh and destroyed in PoolDelete. Items are spawned from
    /// the group, which holds the single prefab pool below.
    /// </summary>
    PoolManager.PoolGroup m_shop_pool_group;
    PoolManager.PrefabPool m_shop_pool;

    public override void SetPanlAttribite()
    {
        PanelName = GetType().ToString();
    }

    public override void RegNotifacationAndHandler()
    {
        // The notification body is a fresh list, so the grid can be redrawn without reopening the
        // panel.
        RegNotifacationAndHandler(ENotificationIDs.trial_refresh_shop_ui, OnRefreshTrialShopUI);
    }

    public override void AddComponentEvents()
    {
        Utility.AddButtonEvent(b_btn_exit, OnClickClose);
    }

    public override void OnRefreshPanel(object obj)
    {
        
        // Example: if this canvas has order 10, the portrait SortingGroup gets 9 and the first
        // child's canvas gets 8. The model therefore draws above that child canvas and below this
        // canvas's own content.
        Canvas thisCanvas = transform.GetComponent<Canvas>();
        Canvas parentCanvas = transform.GetChild(0).GetComponent<Canvas>();
        UnityEngine.Rendering.SortingGroup group = b_lihui_3d.gameObject.AddComponent<UnityEngine.Rendering.SortingGroup>();
        group.sortingOrder = thisCanvas.sortingOrder - 1;
        parentCanvas.sortingOrder = thisCanvas.sortingOrder - 2;
        // A body of another type becomes null through the as cast.
        var shop_list = obj as List<NetProtocal.p_trial_shop >;
        // The pool must exist before SetPanelData, because SetPanelData spawns from it.
        PoolCreate();
        SetPanelData(shop_list);
        // The model arrives asynchronously through load_call_back, which may run after grid setup.
        Proxy<GameStoryProxy>.Instance.LoadGameObject("c_ui_image_wangwu", load_call_back);
    }
    public override void OnDestroy()
    {
        DesotryRoleLihui();
        base.OnDestroy();
        PoolDelete();
    }
    void PoolCreate()
    {
        // The group is registered under the name "shop_item", with the template b_t_shop_item as
        // the prefab of its only pool.
        m_shop_pool_group = PoolManager.PoolManager.groups.Create("shop_item");
        m_shop_pool = new PoolManager.PrefabPool();
        m_shop_pool.logMessages = false;
        m_shop_pool.prefab = b_t_shop_item.transform;

        m_shop_pool_group.CreatePool(m_shop_pool);
    }

    void PoolDelete()
    {
        if(m_shop_pool_group != null)
        {
            m_shop_pool_group.Destroy();
        }
    }
    void OnClickClose() {
        GlobalFunction.ClosePanel(PanelName);
    }

    private void SetPanelData(List<NetProtocal.p_trial_shop> shop_list)
    {
        // Returns every item from the previous fill, so a refresh replaces the grid instead of
        // adding to it.
        m_shop_pool_group.DespawnAll();
        for(int i=0;i<shop_list.Count;i++)
        {
            var item = m_shop_pool_group.Spawn(b_t_shop_item.transform, b_shop_Grid.transform).GetComponent<shop_item>();
            // Passing false for worldPositionStays keeps the spawned item's local transform, so
            // the grid layout positions it.
            item.transform.SetParent(b_shop_Grid.transform, false);
            item.data = shop_list[i];
            // The shop config for the record id supplies Price (shown in b_ji_fen), Num (shown in
            // b_lv) and Type. Type picks the table for reward_id: 1 uses TrialRewardTypeConfig,
            // and 2 and 3 use TrialBuffConfig.
            TDStruct.TrialShop trialShopInfo = Singleton<TrialShopConfig>.instance.GetTrialShopById(item.data.id);
            item.b_ji_fen.text = trialShopInfo.Price.ToString();
            item.b_lv.text = trialShopInfo.Num.ToString();
            // A Type outside 1–3, or a missing reward record, leaves the icon and name from the
            // item's earlier use.
            switch (trialShopInfo.Type)
            {
                case 1:
                    {
                        TDStruct.TrialRewardType rewardInfo = Singleton<TrialRewardTypeConfig>.instance.GetRewardById(item.data.reward_id);
                        if (rewardInfo != null)
                        {
                            string path = string.Format("item/{0}.png", rewardInfo.Icon_shop);
                            // The third argument passes whether the record is marked bought
                            // (is_buy == 1).
                            GlobalFunction.ChangeRawImage(item.b_item_icon, path, item.data.is_buy == 1 ? true : false);
                            item.b_name.text = rewardInfo.Name;
                        }
                    }
                    break;
                case 2:
                    {
                        TDStruct.TrialBuff rewardInfo = Singleton<TrialBuffConfig>.instance.GetTrialBuffById(item.data.reward_id);
                        if (rewardInfo != null)
                        {
                            string path = string.Format("item/{0}.png", rewardInfo.Icon_shop);
                            GlobalFunction.ChangeRawImage(item.b_item_icon, path, item.data.is_buy == 1 ? true : false);
                            item.b_name.text = rewardInfo.Name;
                        }
                    }
                    break;
                case 3:
                    {
                        TDStruct.TrialBuff rewardInfo = Singleton<TrialBuffConfig>.instance.GetTrialBuffById(item.data.reward_id);
                        if (rewardInfo != null)
                        {
                            string path = string.Format("item/{0}.png", rewardInfo.Icon_shop);
                            GlobalFunction.ChangeRawImage(item.b_item_icon, path, item.data.is_buy == 1 ? true : false);
                            item.b_name.text = rewardInfo.Name;
                        }
                    }
                    break;
            }
            // Each button hands itself to OnClickItem, which climbs to its parent to find the
            // shop_item.
            Utility.SetButtonEvent(item.b_btn_bg, OnClickItem);
        }

        // Header texts come from messages 199, 200 and 1328, and b_cost shows the settlement's
        // m_iScoreBase.
        b_name.text = Singleton<CommonMsgConfig>.instance.GetString(199);
        b_title.text = Singleton<CommonMsgConfig>.instance.GetString(200);
        CTrialManager.CSettlementInfo settlement = Singleton<CTrialManager>.instance.GetSettlementInfo();
        b_cost.text = settlement.m_iScoreBase.ToString();
        b_desc.text = Singleton<CommonMsgConfig>.instance.GetString(1328);
        // The score icon comes from the current trial's Score_type. If either lookup returns null,
        // the icon keeps its previous image.
        TDStruct.Trial trialInfo = Singleton<TrialConfig>.instance.GetTrialById(Singleton<CTrialManager>.instance.CurrentTrialID);
        if(trialInfo != null)
        {
            TDStruct.Score socreInfo = Singleton<ScoreConfig>.instance.GetData(trialInfo.Score_type);
            if(socreInfo != null)
            {
                GlobalFunction.ChangeRawImage(b_score_icon, string.Format("item/{0}.png", socreInfo.Score_icon));
            }
        }
    }
   
    private void OnRefreshTrialShopUI(INotification notification)
    {
        // A body that is not a shop list is ignored, so the grid stays as it is.
        var shopInfo = notification.Body as List<NetProtocal.p_trial_shop>;
        if (shopInfo != null)
        {
            SetPanelData(shopInfo);
        }
    }

    /// <summary>
    /// 点击购买
    /// </summary>
    /// <param name="btn"></param>
    private void OnClickItem(Button btn)
    {
        if (btn == null)
        {
            return;
        }
        // The button must be a direct child of the shop_item root, otherwise the click is ignored.
        var script = btn.transform.parent.GetComponent<shop_item>();
        if (script == null)
        {
            return;
        }
        var itemData = script.data;
        if(itemData!=null)
        {
            TDStruct.TrialShop shopConfigData = Singleton<TrialShopConfig>.instance.GetTrialShopById(itemData.id);
            string itemName = string.Empty;
            // Repeats SetPanelData's Type switch to get the display name. An unmatched type or a
            // missing record leaves the name empty in the prompt.
            switch (shopConfigData.Type)
            {
                case 1:
                    {
                        TDStruct.TrialRewardType rewardInfo = Singleton<TrialRewardTypeConfig>.instance.GetRewardById(itemData.reward_id);
                        if (rewardInfo != null)
                        {
                            itemName = rewardInfo.Name;
                        }
                    }
                    break;
                case 2:
                    {
                        TDStruct.TrialBuff rewardInfo = Singleton<TrialBuffConfig>.instance.GetTrialBuffById(itemData.reward_id);
                        if (rewardInfo != null)
                        {
                            itemName = rewardInfo.Name;
                        }
                    }
                    break;
                case 3:
                    {
                        TDStruct.TrialBuff rewardInfo = Singleton<TrialBuffConfig>.instance.GetTrialBuffById(itemData.reward_id);
                        if (rewardInfo != null)
                        {
                            itemName = rewardInfo.Name;
                        }
                    }
                    break;
            }
            // Message 1329 receives the price as {0} and the item name as {1}.
            string msg = string.Format(Singleton<CommonMsgConfig>.instance.GetString(1329), shopConfigData.Price, itemName);
            // The box takes a confirm callback and a cancel callback, with button labels from
            // messages 204 and 205.
            GlobalFunction.ShowBox1(msg, 2, false, (MsgBoxData msgData) =>
            {
                // The already-bought check happens only after the player confirms. It shows
                // message 1330 with a single button labelled by message 201.
                if (itemData.is_buy == 1)
                {
                    string msg1 = Singleton<CommonMsgConfig>.instance.GetString(1330);
                    GlobalFunction.ShowBox1(msg1, 1, false, (MsgBoxData msgData1) =>
                    {
                        GlobalFunction.ClosePanel("ui_common_box");
                    }, null, Singleton<CommonMsgConfig>.instance.GetString(201), string.Empty);
                }
                else
                {
                    // The score is checked locally before the request, and an equal score is
                    // enough: with Score 50 and Price 50 the request is sent.
                    if (Singleton<CTrialManager>.instance.Package.Score >= shopConfigData.Price)
                    {
                        // The request identifies the item by its record index, not by its config
                        // id.
                        Singleton<CTrialManager>.instance.RequestShopBuy(itemData.index);
                        GlobalFunction.ClosePanel("ui_common_box");
                    }
                    else
                    {
                        // If the score is too low, message 202 is shown with a button labelled by
                        // message 203.
                        GlobalFunction.ShowBox1(Singleton<CommonMsgConfig>.instance.GetString(202), 1, false, (MsgBoxData msgData1) =>
                        {
                            GlobalFunction.ClosePanel("ui_common_box");
                        }, null, Singleton<CommonMsgConfig>.instance.GetString(203), string.Empty);
                    }
                }
            }, (MsgBoxData msgData) => {
                // Cancel closes the confirmation box by its panel name.
                GlobalFunction.ClosePanel("ui_common_box");
            }, Singleton<CommonMsgConfig>.instance.GetString(204), Singleton<CommonMsgConfig>.instance.GetString(205));

        }
    }
    /// <summary>
    /// Throws the loaded model away if the portrait anchor is gone or already holds a child, so
    /// repeated loads keep at most one model. Otherwise it activates the anchor, copies the
    /// anchor's layer onto the model and parents it with its local transform kept.
    /// </summary>
    void load_call_back(string p_name, GameObject p_obj)
    {
        if (b_lihui_3d == null)
        {
            GameObject.DestroyImmediate(p_obj);
            return;
        }
        if (b_lihui_3d.transform.childCount > 0)
        {
            GameObject.DestroyImmediate(p_obj);
            return;
        }
        b_lihui_3d.gameObject.SetActive(true);
        ui_story.set_layer(p_obj, b_lihui_3d.gameObject.layer);
        p_obj.transform.SetParent(b_lihui_3d, false);
    }

    private void DesotryRoleLihui()
    {
        // Only the first child is destroyed, which is enough because load_call_back keeps at most
        // one.
        if(b_lihui_3d.transform.childCount>0)
        {
            GameObject.DestroyImmediate(b_lihui_3d.transform.GetChild(0).gameObject);
        }

    }
}
