/*
 * Shows the bag's normal-type items in a recycled scrolling grid, with a detail pane for the
 * selected item and sell, use and skin-preview actions. RefreshItemGrid filters and sorts the
 * BagProxy list, fills the grid and clicks one cell, which routes through OnClickedBagItem to
 * OnSelectedItem. OnSelectedItem stores _curSelectedId, which the sell, use and preview handlers
 * all read, with 0 meaning nothing is selected. Sell and use either open ui_calculator or call
 * OnCalculatorConfirm directly with a count of 1. The calculator's confirm notification also comes
 * back to OnCalculatorConfirm, which sends the BagProxy request.
 */
using System;
using System.Collections.Generic;
using Assets.Game.Proxy.Bag;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

class ui_bag : BaseUIPanel
{
    Button b_back;
    YYUIWarpContent b_scrollview;
    Transform b_grid;
    Transform b_lihui;
    Transform b_bg2;
    Image b_normalItemShow;
    YYRawImage b_icon;
    Image b_border;
    Image b_recentImg;
    TextMeshProUGUI b_itemNameTxt;
    TextMeshProUGUI b_countTxt;
    TextMeshProUGUI b_timeRemainTxt;
    Button b_showImg;
    TextMeshProUGUI b_detailTxt;
    Button b_sellBtn;
    Button b_useBtn;
    Image b_useTips;
    TextMeshProUGUI b_useTxt;

    Image b_typeicon;
    TextMeshProUGUI b_num;
    Transform b_3dimage;
    YYRawImage b_role_top;
    Transform b_noitem;
    normalItem b_t_normalItem;


    /// <summary>
    /// Zero means no selection, and every action handler returns early on it.
    /// </summary>
    int _curSelectedId = 0;        // 当前物品id
    /// <summary>
    /// Name of the prefab loaded into b_3dimage for the empty bag, kept so a refresh does not load
    /// it again.
    /// </summary>
    string m_cur_lihui_name=string.Empty;
    /// <summary>
    /// Builds a full-screen, stacked open message for this panel and hands it to
    /// LoginProxy.DoNetworkAction.
    /// </summary>
    public static void OpenPanel(Action<GameObject, object> openedHandle = null, object body = null)
    {
        string panelName = "ui_bag";
        OpenPanelMsg msg = new OpenPanelMsg()
        {
            Depth = 0,
            IsFullScreen = true,
            ABName = panelName,
            PanelName = panelName,
            OpenedHandle = openedHandle,
            Body = body,
            BgType = EBGType.e_fullScreen,
            IsInStack = true
        };
        Proxy<LoginProxy>.Instance.DoNetworkAction(GlobalFunction.OpenPanel, msg);
    }

    public override void AddComponentEvents()
    {
        Utility.AddButtonEvent(b_back, OnClickBack);
        Utility.AddButtonEvent(b_sellBtn, OnClickSell);
        Utility.AddButtonEvent(b_useBtn, OnClickUse);
        Utility.AddButtonEvent(b_showImg, OnShowLihui);
    }

    public override void RegNotifacationAndHandler()
    {
        RegNotifacationAndHandler(ENotificationIDs.ui_calculator_confirm, OnCalculatorConfirm);
        // Both bag updates and full info updates rebuild the grid, so the selection and detail
        // pane follow server changes.
        RegNotifacationAndHandler(ENotificationIDs.ui_bag_update_item_list, RefreshItemGrid);
        RegNotifacationAndHandler(ENotificationIDs.ALL_INFO_UPDATE, RefreshItemGrid);
    }

    public override void OnRefreshPanel(object obj)
    {
        GetComponent<Canvas>().sortingOrder = 0;
        b_lihui.gameObject.SetActive(false);
        b_showImg.gameObject.SetActive(false);
        RefreshItemGrid();
        GlobalFunction.ChangeRawImage(
            b_role_top,
            string.Format("bg/{0}.png", "ui_background_linshi"),
            img =>
            {
                img.gameObject.SetActive(true);
            },
            false
        );
        Proxy<RedPointProxy>.Instance.SubRedPoint(RedPointEnum.e_goods, 0);
    }
    /// <summary>
    /// Non-new items come first, because false compares below true. Within the same new state, a
    /// higher Sort_id comes first, then the higher count. For example, (not new, Sort_id 3, count
    /// 10), then (not new, Sort_id 3, count 2), then (new, Sort_id 9).
    /// </summary>
    void SortItemList(List<ItemInfo> itemList)
    {
        // 先统一根据排序权重（Sort_id）进行排序
        // 按照新旧->排序权重->数量多少排序
        itemList.Sort((ItemInfo info1, ItemInfo info2) =>
        {
            if (info1.isNew == info2.isNew)
            {
                if (info1.cfg.Sort_id == info2.cfg.Sort_id)
                    return info2.count.CompareTo(info1.count);
                else
                    return info2.cfg.Sort_id.CompareTo(info1.cfg.Sort_id);
            }
            else
                return info1.isNew.CompareTo(info2.isNew);
        });
    }
    void RefreshItemGrid(INotification notification = null)
    {
        Utility.RemoveAllChild(b_grid);
        // Only items whose config type is e_normal are listed.
        List<ItemInfo> itemList = Proxy<BagProxy>.Instance.GetBagItemList().FindAll(info => { return info.cfg.Type == (int)EGoodsType.e_normal; });
        if (itemList.Count==0)
        {
            // Clears the detail pane and resets _curSelectedId when the bag is empty.
            OnSelectedItem(0);
            string lihui_name = "c_ui_image_wanglu";
            // The same prefab is already under b_3dimage, so it is only shown again.
            if (m_cur_lihui_name == lihui_name)
            {
                b_noitem.gameObject.SetActive(true);
                b_3dimage.transform.gameObject.SetActive(true);
                return;
            }
            // Removes the previous prefab before the new one loads into the same parent.
            DesotryRoleLihui();
            m_cur_lihui_name = lihui_name;
            Proxy<GameStoryProxy>.Instance.LoadGameObject(lihui_name, load_call_back);
            b_noitem.gameObject.SetActive(true);
            b_3dimage.transform.gameObject.SetActive(true);
            return;

        }

        SortItemList(itemList);

        YYUIWarpContent script = b_scrollview.GetComponent<YYUIWarpContent>();
        // Keeps the previous selection across rebuilds when that item still exists.
        int selectIndex = itemList.FindIndex(obj => obj.id == _curSelectedId);
        if (selectIndex == -1)
        {
            // When the item is gone, -1 becomes (0 < Count) ? 0 : 0, so the selection falls back
            // to the first item either way.
            selectIndex = (selectIndex + 1 < itemList.Count) ? selectIndex + 1 : 0;
        }
        // The callback runs per cell as the warp content builds it. Setting item.id refreshes the
        // cell's visuals from BagProxy.
        script.Init(itemList.Count, (GameObject obj, int index) =>
        {
            normalItem item = obj.GetComponent<normalItem>();
            item.id = itemList[index].id;
            Utility.SetButtonEvent(item.GetComponent<Button>(), OnClickedBagItem);
            // The highlight comes from _curSelectedId, so a reused cell does not keep a stale
            // highlight.
            item.b_selectedImg.gameObject.SetActive(item.id == _curSelectedId);
            // Selecting through the click handler also clears the other highlights and fills the
            // detail pane.
            if (index == selectIndex) OnClickedBagItem(item.GetComponent<Button>());
        },
        null, true);
        b_noitem.gameObject.SetActive(false);
        b_3dimage.transform.gameObject.SetActive(false);
    }
    void load_call_back(string p_name,GameObject p_obj)
    {
        // The load can finish after the panel is gone. Unity's overloaded null check then reports
        // the destroyed transform as null, so the orphaned object is destroyed.
        if (b_3dimage ==null)
        {
            UnityEngine.Object.DestroyImmediate(p_obj);
            return;
        }
        b_3dimage.gameObject.SetActive(true);
        ui_story.set_layer(p_obj, b_3dimage.gameObject.layer);
        p_obj.transform.SetParent(b_3dimage, false);
    }

    void DesotryRoleLihui()
    {
        // Only the first child is destroyed, since the load path adds one prefab at a time.
        if (b_3dimage.transform.childCount > 0)
        {
            UnityEngine.Object.DestroyImmediate(b_3dimage.transform.GetChild(0).gameObject);
        }
    }
    void ClearAllSelected()
    {
        // Assumes every grid child carries a normalItem component.
        for (int i = 0; i < b_grid.transform.childCount; i++)
        {
            normalItem item = b_grid.transform.GetChild(i).GetComponent<normalItem>();
            item.b_selectedImg.gameObject.SetActive(false);
        }
    }
    void OnClickedBagItem(Button btn)
    {
        ClearAllSelected();
        normalItem item = btn.GetComponent<normalItem>();
        item.b_selectedImg.gameObject.SetActive(true);
        OnSelectedItem(item.id);
    }

    void OnSelectedItem(int itemId)
    {
        _curSelectedId = itemId;
        // An id of 0 blanks the pane and uses quality 0 for the border background.
        if (itemId == 0)
        {
            b_itemNameTxt.text = string.Empty;
            b_countTxt.text = string.Empty;
            b_detailTxt.text = string.Empty;
            GlobalFunction.ChangeSprite(b_border, GlobalFunction.GetHeadQualityBg(0));
            b_icon.gameObject.SetActive(false);
            b_showImg.gameObject.SetActive(false);
            b_bg2.gameObject.SetActive(false);
        }
        else
        {
            ItemInfo curItemInfo = Proxy<BagProxy>.Instance.GetItemInfo(itemId);
            b_itemNameTxt.text = curItemInfo.cfg.Goods_name;
            b_countTxt.text = curItemInfo.count.ToString();
            b_detailTxt.text = curItemInfo.cfg.Detail;
            GlobalFunction.ChangeSprite(b_border, GlobalFunction.GetHeadQualityBg(curItemInfo.cfg.Quaily));
            GlobalFunction.ChangeRawImage(b_icon, string.Format("item/{0}", curItemInfo.cfg.Icon));
            // The preview button appears only when the item config names a skin prefab.
            b_showImg.gameObject.SetActive(!string.IsNullOrEmpty(curItemInfo.cfg.Skin));
            b_bg2.gameObject.SetActive(true);
        }

        b_useTips.gameObject.SetActive(false);

    }

    void OnClickSell()
    {
        if (_curSelectedId == 0)
            return;

        // Selling requires a connected socket. Otherwise it only flags NeedNetwork and does
        // nothing else.
        if (NSocket.GetInstance().GetStatus() != NSocket.EStatus.e_connected)
        {
            Proxy<LoginProxy>.Instance.NeedNetwork = true;
            return;
        }
        ItemInfo curItemInfo = Proxy<BagProxy>.Instance.GetItemInfo(_curSelectedId);
        CalculatorInfo body = new CalculatorInfo()
        {
            operation = CalculatorInfo.Operation.sell,
            max = curItemInfo.count,
            price = curItemInfo.cfg.Sell
        };
        // With more than one item the calculator picks the count, with max set to the stack size.
        // Its result returns through the ui_calculator_confirm notification.
        if (curItemInfo.count > 1)
            GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL, new OpenPanelMsg("ui_calculator", false, null, body));
        else
        {
            // A single item skips the calculator by faking its confirm notification with count 1.
            body.count = 1;
            OnCalculatorConfirm(new Notification() { Body = body });
        }
    }

    void SellItem(int count)
    {
        if (_curSelectedId == 0)
            return;
        Proxy<BagProxy>.Instance.c2s_goods_sell(_curSelectedId, count);
    }

    void UseItem(int count)
    {
        if (_curSelectedId == 0)
            return;
        Proxy<BagProxy>.Instance.c2s_goods_use(_curSelectedId, count);
    }

    void OnClickUse()
    {
        if (_curSelectedId == 0)
            return;

        ItemInfo curItemInfo = Proxy<BagProxy>.Instance.GetItemInfo(_curSelectedId);

        // This check differs from selling: it only tests for a missing socket, and it shows
        // message 75 instead of flagging the network.
        if (NSocket.GetInstance().Socket == null)
        {
            GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(75));
            return;
        }
        else if (curItemInfo.cfg.Reward_id > 0)
        {
            CalculatorInfo body = new CalculatorInfo()
            {
                operation = CalculatorInfo.Operation.use,
                max = curItemInfo.count,
                price = curItemInfo.cfg.Sell
            };
            if (curItemInfo.count > 1)
                GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL, new OpenPanelMsg("ui_calculator", false, null, body));
            else
            {
                body.count = 1;
                OnCalculatorConfirm(new Notification() { Body = body });
            }
        }
    }

    void OnShowLihui()
    {
        if (_curSelectedId == 0)
            return;

        Utility.RemoveAllChild(b_lihui);
        ItemInfo curItemInfo = Proxy<BagProxy>.Instance.GetItemInfo(_curSelectedId);
        // The config's Skin string serves as both the bundle name and the asset name.
        ResourceManager.Instance.LoadPrefabGO(curItemInfo.cfg.Skin, curItemInfo.cfg.Skin, OnLoadFinish, OnLoadError);

        // Disabling raycasts on the preview button stops repeated loads while the preview is open.
        // OnClickBack turns raycasts back on.
        b_showImg.GetComponent<Image>().raycastTarget = false;
        b_scrollview.gameObject.SetActive(false);
        b_lihui.gameObject.SetActive(true);
    }
    void OnLoadFinish(string name, GameObject obj)
    {
        ui_story.set_layer(obj, this.gameObject.layer);
        obj.transform.SetParent(b_lihui, false);
        // Resets the local transform after parenting, so the prefab sits at the preview root
        // whatever values it was saved with.
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
        obj.transform.localScale = Vector3.one;
    }
    void OnLoadError(string err)
    {
        Debug.LogError(err);
    }

    void OnClickTipsConfirmBtn(MsgBoxData obj)
    {
        // A checked toggle turns the prompt off for later sells.
        Proxy<BagProxy>.Instance.isShowSellTips = !obj._toggleState;
        // The count travels through the message box's object payload, passed as the last ShowBox1
        // argument.
        SellItem(Convert.ToInt32(obj._obj));
    }

    void OnCalculatorConfirm(INotification notification)
    {
        ItemInfo curItemInfo = Proxy<BagProxy>.Instance.GetItemInfo(_curSelectedId);
        CalculatorInfo info = notification.Body as CalculatorInfo;
        int count = info.count;
        // A count of 0 from the calculator means nothing is done.
        if (count == 0)
            return;

        if (info.operation == CalculatorInfo.Operation.sell)
        {
            // Selling may ask for confirmation first. The sell request then goes out from
            // OnClickTipsConfirmBtn.
            if (Proxy<BagProxy>.Instance.isShowSellTips)
                GlobalFunction.ShowBox1(string.Format(Singleton<CommonMsgConfig>.instance.GetString(1187), curItemInfo.cfg.Goods_name, count), 2, true, null, OnClickTipsConfirmBtn, Singleton<CommonMsgConfig>.instance.GetString(76), Singleton<CommonMsgConfig>.instance.GetString(77), count);
            else
                SellItem(count);
        }
        else
            UseItem(count);
    }

    void OnClickBack()
    {
        // While the skin preview is open, back only closes the preview and restores the grid.
        if (b_lihui.gameObject.activeSelf)
        {
            b_scrollview.gameObject.SetActive(true);
            b_lihui.gameObject.SetActive(false);
            b_showImg.GetComponent<Image>().raycastTarget = true;
            return;
        }
        Animation ani = GetComponent<Animation>();
        float duration = ani.GetClip("ui_bag_out").length;
        ani.Play("ui_bag_out");

        // Leaving waits the out-animation's clip length, so the panel closes after the clip has
        // played.
        Singleton<TimerManager>.instance.AddTimerAction(duration, (obj) =>
        {
            Proxy<LoginProxy>.Instance.CloseNetworkPanel();
            Singleton<ViewControl>.instance.DoBack();
        });
    }

    public override void OnRestoreUI()
    {
        Proxy<LoginProxy>.Instance.NeedNetwork = true;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        // Runs after the base teardown, asking BagProxy to clear the items' new markers.
        Proxy<BagProxy>.Instance.ClearBagItemIsNewTip();
    }

    /// <summary>
    /// Grid cell view. All of its content is driven by the id setter.
    /// </summary>
    public class normalItem : MonoBehaviour
    {
        public Image b_selectedImg;
        public YYRawImage b_icon;
        public Image b_border;
        public TextMeshProUGUI b_countTxt;
        public TextMeshProUGUI b_nameTxt;
        public Image b_remainTime;
        public Image b_recentImg;

        int _id;
        public int id
        {
            get { return _id; }
            set
            {
                _id = value;
                ItemInfo info = Proxy<BagProxy>.Instance.GetItemInfo(value);

                b_countTxt.text = info.count.ToString();
                b_nameTxt.text = info.cfg.Goods_name;
                b_recentImg.gameObject.SetActive(info.isNew);
                GlobalFunction.ChangeRawImage(b_icon, string.Format("item/{0}", info.cfg.Icon));
                // The border sprite name is built from the quality number, so Quaily 3 gives
                // ui_head_kuang_3.
                GlobalFunction.ChangeSprite(b_border, string.Format("ui_head_kuang_{0}", info.cfg.Quaily));
            }
        }
    }
}
