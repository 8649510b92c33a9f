/*
 * Lists the player's choose-gift history. The static OpenPanel runs inside
 * LoginProxy.DoNetworkAction, requesting history from the server before opening the panel. A
 * refresh creates a pool of row items, then OnRefresh spawns one row per history entry. The
 * ui_recod_refresh notification runs OnRefresh again. The empty-text label shows when the history
 * is null or has no entries.
 */
using System;
using PoolManager;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using NetProtocal;
using TDStruct;

class ui_record : BaseUIPanel
{
    #region UI name
    Transform b_reward;

    Button b_closeBtn;

    public class record : MonoBehaviour
    {
        public Image b_image;

        public TextMeshProUGUI b_date;

        public TextMeshProUGUI b_name;

        public TextMeshProUGUI b_joint;

        public TextMeshProUGUI b_number;
    }

    GridLayoutGroup b_partner_Grid;

    Button b_ensuer;

    TextMeshProUGUI b_text;

    /// <summary>
    /// The @ prefix lets the contextual keyword record be used as the nested class name.
    /// </summary>
    @record b_t_record;
    #endregion

    /// <summary>
    /// Opens with depth 0, not full screen and outside the panel stack, using "ui_record" as both
    /// bundle and panel name. The history request is sent before the panel opens, and data that
    /// arrives later is shown through the ui_recod_refresh handler.
    /// </summary>
    public static void OpenPanel(Action<GameObject, object> openedHandle = null, object body = null)
    {
        string package = "ui_record";
        OpenPanelMsg param = new OpenPanelMsg() { Depth = 0, IsFullScreen = false, ABName = package, PanelName = package, OpenedHandle = openedHandle, Body = body,IsInStack=false };
        Proxy<LoginProxy>.Instance.DoNetworkAction((obj) =>
        {
            Proxy<ChooseGiveProxy>.Instance.c2s_get_choose_get_history();
            GlobalFunction.OpenPanel(param);
        });

    }

    public override void SetPanlAttribite()
    {
        PanelName = GetType().ToString();
        IsHaveBg = true;
    }

    public override void AddComponentEvents()
    {
        Utility.SetButtonEvent(b_ensuer, OnClickClose);
        Utility.SetButtonEvent(b_closeBtn, OnClickClose);
    }

    public override void RegNotifacationAndHandler()
    {
        RegNotifacationAndHandler(ENotificationIDs.ui_recod_refresh, OnRefresh);
    }

    public override void OnRefreshPanel(object obj)
    {
        CreatePool();
        // Hidden first; OnRefresh decides whether it reappears.
        b_text.gameObject.SetActive(false);
        OnRefresh(null);
    }


    PoolManager.PoolGroup choosePoolGroup;

    PoolManager.PrefabPool choosePool;

    public override void OnDestroy()
    {
        DisposePool();
        base.OnDestroy();
    }

    public override void OnClickBg()
    {

    }

    void OnRefresh(INotification noti)
    {
        // No history yet: the empty-text label is shown and existing rows are left as they are.
        if (Proxy<ChooseGiveProxy>.Instance.GetChooseHistory()==null)
        {
            b_text.gameObject.SetActive(true);
            return ;
        }
        NetProtocal.s2c_get_choose_get_history response_data = Proxy<ChooseGiveProxy>.Instance.GetChooseHistory();
        choosePoolGroup.DespawnAll();
        for (int i=0;i<response_data.history.Count;i++)
        {
            record item= choosePoolGroup.Spawn(b_t_record.transform, b_partner_Grid.transform).GetComponent<record>();
            // Year, month and day fill placeholders 0, 1 and 2 of CommonMsgConfig string 1172.
            item.b_date.text = string.Format(Singleton<CommonMsgConfig>.instance.GetString(1172), response_data.history[i].year,response_data.history[i].month, response_data.history[i].day);
            // Alternates the row background: rows 0, 2 and 4 show it, while 1 and 3 do not.
            item.b_image.gameObject.SetActive(i % 2 == 0);
            int goodsID = Singleton<ChooseGiveConfig>.instance.GetDayChoose(response_data.history[i].day_th, response_data.history[i].choose);
            int simple = Singleton<ChooseGiveConfig>.instance.GetDayChooseNum(response_data.history[i].day_th, response_data.history[i].choose);
            // A goods id of 0 means the config has no entry for this day and choice, so the
            // default's Show1 and Show_number1 are used instead.
            if (goodsID==0)
            {
                ActiveChooseGet deflut = Singleton<ChooseGiveConfig>.instance.GetDeflut();
                goodsID = deflut.Show1;
                simple = deflut.Show_number1;
            }
            Goods goods = Singleton<GoodsConfig>.instance.Get(goodsID);
            item.b_name.text = goods.Goods_name;
            item.b_number.text = simple.ToString();
        }
        b_text.gameObject.SetActive(response_data.history.Count==0);
    }

    #region Pool
    void CreatePool()
    {
        // Pool group "record_item" holds clones of the row template; DisposePool destroys it in
        // OnDestroy.
        choosePoolGroup = PoolManager.PoolManager.groups.Create("record_item");

        choosePool = new PrefabPool();
        choosePool.logMessages = false;
        // the prefab you want to pool
        choosePool.prefab = b_t_record.transform;

        choosePoolGroup.CreatePool(choosePool);
    }

    void DisposePool()
    {
        if (choosePoolGroup != null)
        {
            choosePoolGroup.Destroy();
        }
    }
    #endregion

    private void OnClickClose()
    {
        GlobalFunction.ClosePanel(this.PanelName);
    }
}
