/*
 * Shows the daily choose-a-gift panel. A refresh loads a 3D image into b_partner_3d, creates a
 * pool for item entries, and spawns three pooled entries for positions 1 to 3 from
 * ChooseGiveConfig and GoodsConfig. The current choice comes from ChooseGiveProxy, where 0 means
 * nothing chosen yet, and it switches which tip text shows. A one-second loop timer refreshes the
 * countdowns against server time. Clicking an item sends the choice to the server and moves the
 * selection marker, while a 0.5 s press opens ui_item_tips. OnDestroy destroys the pool group and
 * the loop timer.
 */
using System;
using TDStruct;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;
using PoolManager;
using Game.Graph;

class ui_deseno_give : BaseUIPanel
{

    #region UI name
    Transform b_partner_3d;

    Button b_closeBtn;

    /// <summary>
    /// m_pos holds the 1-based position compared with m_cur_pos; m_goods_id is the GoodsConfig id
    /// used for tips.
    /// </summary>
    public class normalItem : MonoBehaviour
    {
        public Image b_selectedImg;

        public YYRawImage b_icon;

        public Image b_border;

        public TextMeshProUGUI b_countTxt;

        public TextMeshProUGUI b_nameTxt;

        public int m_pos;

        public int m_goods_id;
    }

    TextMeshProUGUI b_count_down1;

    TextMeshProUGUI b_choose_tips;

    TextMeshProUGUI b_time_tips;

    TextMeshProUGUI b_count_down2;

    GridLayoutGroup b_grid;

    normalItem b_t_normalItem;

    Button b_record;
    #endregion
    public override void SetPanlAttribite()
    {
        PanelName = GetType().ToString();
        IsInStack = true;
        IsHaveBg = true;
    }

    public override void AddComponentEvents()
    {
        Utility.SetButtonEvent(b_record, OnClickRecord);
        Utility.SetButtonEvent(b_closeBtn, OnClickClose);
    }

    public override void RegNotifacationAndHandler()
    {
    }

    /// <summary>
    /// CreatePool must run before SetPanelData, which spawns entries from choosePoolGroup.
    /// </summary>
    public override void OnRefreshPanel(object obj)
    {
        LoadLiHui();
        
        CreatePool();
        SetPanelData();
    }

    /// <summary>
    /// Loop timer id for the countdown refresh, removed in OnDestroy.
    /// </summary>
    private int m_timer_id;

    PoolManager.PoolGroup choosePoolGroup;

    PoolManager.PrefabPool choosePool;

    public override void OnDestroy()
    {
        DisposePool();
        Singleton<TimerManager>.instance.RemoveTimer(m_timer_id);
        base.OnDestroy();
    }

    /// <summary>
    /// Left empty, so this panel takes no action on a background click.
    /// </summary>
    public override void OnClickBg()
    {

    }

    /// <summary>
    /// Chosen position: 0 before any choice, otherwise 1 to 3.
    /// </summary>
    private int m_cur_pos = 0;

    private float m_press_time = 0;

    /// <summary>
    /// Pending long-press timer id; 0 means none is pending, or the timer has already fired.
    /// </summary>
    private int m_press_timer = 0;

    #region Pool
    /// <summary>
    /// The group "deseno_give" pools clones of the item template; DisposePool destroys the whole
    /// group.
    /// </summary>
    void CreatePool()
    {
        choosePoolGroup = PoolManager.PoolManager.groups.Create("deseno_give");

        choosePool = new PrefabPool();
        choosePool.logMessages = false;
        // the prefab you want to pool
        choosePool.prefab = b_t_normalItem.transform;

        choosePoolGroup.CreatePool(choosePool);
    }

    void DisposePool()
    {
        if (choosePoolGroup != null)
        {
            choosePoolGroup.Destroy();
        }
    }

    private void OnClickRecord()
    {
        ui_record.OpenPanel();
    }
    #endregion

    private void OnClickClose()
    {
        GlobalFunction.ClosePanel(this.PanelName);
    }

    void SetPanelData()
    {
        Proxy<ChooseGiveProxy>.Instance.CheckTips();
        Proxy<RedPointProxy>.Instance.SubRedPoint(RedPointEnum.e_choose_give, 0);
        m_cur_pos = Proxy<ChooseGiveProxy>.Instance.GetCurectChoose();
        #region 显示三个物品
        // Called once before the loop starts so the countdowns are filled immediately rather than
        // after one second.
        TimeLogic();
        m_timer_id = Singleton<TimerManager>.instance.AddLoopTimerAction(1, (obj) =>
          {
              TimeLogic();
          }, null);

        b_choose_tips.gameObject.SetActive(m_cur_pos == 0);
        b_time_tips.gameObject.SetActive(m_cur_pos != 0);

        // Returns any earlier entries to the pool so a repeated refresh still shows exactly three.
        choosePoolGroup.DespawnAll();
        for (int i = 0; i < 3; i++)
        {
            int index = i + 1;
            normalItem item = choosePoolGroup.Spawn(b_t_normalItem.transform, b_grid.transform).GetComponent<normalItem>();
            //物品表ID
            int id = Singleton<ChooseGiveConfig>.instance.GetDayChoose(1, index);
            int num = Singleton<ChooseGiveConfig>.instance.GetDayChooseNum(1, index);
            TDStruct.Goods config = Singleton<GoodsConfig>.instance.Get(id);
            item.b_selectedImg.gameObject.SetActive(index == m_cur_pos);
            GlobalFunction.ChangeRawImage(item.b_icon, string.Format("item/{0}", config.Icon));
            GlobalFunction.ChangeSprite(item.b_border, GlobalFunction.GetHeadQualityBg(config.Quaily));
            item.b_countTxt.text = num.ToString();
            // A quantity of 1 or less shows no number; 5 shows "5".
            if (num <= 1)
            {
                item.b_countTxt.text = string.Empty;
            }
            item.b_nameTxt.text = config.Goods_name;
            item.m_pos = index;
            item.m_goods_id = id;
            Utility.SetButtonEvent(item.GetComponent<Button>(), OnClickChooseItem);
            GlobalFunction.AddLongPress(item.gameObject, OnPressItem);
        }
        #endregion
    }

    /// <summary>
    /// The null check stops work when the loop timer ticks after destruction. Remaining time is the
    /// proxy's end time minus server time, clamped at 0; an end of 1000 against a server time of
    /// 940 shows 60 seconds. The second countdown updates only once a choice exists.
    /// </summary>
    void TimeLogic()
    {
        if (this == null)
        {
            return;
        }
        int remainSec = Proxy<ChooseGiveProxy>.Instance.GetActiveReaminTime() - Singleton<TimerManager>.instance.GetServerTime();
        if (remainSec < 0)
        {
            remainSec = 0;
        }
        b_count_down1.text = GlobalFunction.GetSecondString(remainSec);
        if (m_cur_pos != 0)
        {
            int remainSec2 = Proxy<ChooseGiveProxy>.Instance.GetTodayReaminTime() - Singleton<TimerManager>.instance.GetServerTime();
            if (remainSec2 < 0)
            {
                remainSec2 = 0;
            }
            b_count_down2.text = GlobalFunction.GetSecondString(remainSec2);
        }

    }

    /// <summary>
    /// Builds the same ui_item_tips request as the timer in OnPressItem, taking the item's
    /// GameObject as a boxed object.
    /// </summary>
    void OnLongPressItem(System.Object obj)
    {
        GameObject go = obj as GameObject;
        normalItem item = go.GetComponent<normalItem>();
        ui_item_tips.TipsInfo window_data = new ui_item_tips.TipsInfo();
        window_data._id = item.m_goods_id;
        // Converts the item's world position through the UI camera so the tip opens at the item's
        // screen location.
        window_data._pos = Main.UIRootCamera().WorldToScreenPoint(go.transform.position);
        GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL, new OpenPanelMsg("ui_item_tips", true, null, window_data));
    }

    /// <summary>
    /// The timer zeroes m_press_timer when it fires. So on release, a nonzero id means the press
    /// was short and the timer is cancelled, and zero means the tip opened and is closed.
    /// </summary>
    void OnPressItem(GameObject obj, bool isDown)
    {
        normalItem t_item = obj.transform.GetComponent<normalItem>();
        if (t_item == null)
        {
            return;
        }
        if (isDown)
        {
            m_press_time = Time.fixedTime;
            m_press_timer = Singleton<TimerManager>.instance.AddTimerAction(0.5f, (id) =>
            {
                m_press_timer = 0;
                ui_item_tips.TipsInfo window_data = new ui_item_tips.TipsInfo();
                window_data._id = t_item.m_goods_id;
                window_data._pos = Main.UIRootCamera().WorldToScreenPoint(t_item.transform.position);
                GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL, new OpenPanelMsg("ui_item_tips", true, null, window_data));

            }, t_item, false);
        }
        else
        {
            //如果不够长时间我们也什么都不做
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

    /// <summary>
    /// A repeat click on the current choice is ignored. Otherwise the old marker is cleared,
    /// m_cur_pos and the tips are updated, the choice is sent to the server, and the new marker is
    /// shown.
    /// </summary>
    void OnClickChooseItem(Button p_bt)
    {
        if (p_bt == null)
        {
            return;
        }

        normalItem p_item = p_bt.transform.GetComponent<normalItem>();
        if (p_item == null)
        {
            return;
        }

        if (m_cur_pos == p_item.m_pos)
        {
            return;
        }

        // Finds the entry holding the old position; when m_cur_pos is 0, no entry matches and
        // nothing is cleared.
        for (int i = 0; i < b_grid.transform.childCount; i++)
        {
            normalItem item = b_grid.transform.GetChild(i).GetComponent<normalItem>();
            if (item.m_pos == m_cur_pos)
            {
                item.b_selectedImg.gameObject.SetActive(false);
                break;
            }
        }
        m_cur_pos = p_item.m_pos;
        b_choose_tips.gameObject.SetActive(m_cur_pos == 0);
        b_time_tips.gameObject.SetActive(m_cur_pos != 0);

        Proxy<ChooseGiveProxy>.Instance.c2s_choose_get_choose(m_cur_pos);
        p_item.b_selectedImg.gameObject.SetActive(true);
    }

    /// <summary>
    /// Bumps the shared panel depth, then puts the 3D holder's sorting group one order above this
    /// panel's canvas so the model draws over it before loading "c_ui_image_liangqiu".
    /// </summary>
    private void LoadLiHui()
    {

        Singleton<ViewControl>.instance.PanelDepth++;
        b_partner_3d.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = gameObject.GetComponent<UnityEngine.Canvas>().sortingOrder + 1;
        Proxy<GameStoryProxy>.Instance.LoadGameObject("c_ui_image_liangqiu", load_call_back, null);
    }

    /// <summary>
    /// The loaded object is discarded if the holder is gone or already has a child, so repeated
    /// refreshes keep a single model.
    /// </summary>
    private void load_call_back(string p_name, GameObject p_obj)
    {
        if (this.b_partner_3d == null)
        {
            UnityEngine.Object.DestroyImmediate(p_obj);
            return;
        }
        if (this.b_partner_3d.transform.childCount > 0)
        {
            UnityEngine.Object.DestroyImmediate(p_obj);
            return;
        }

        b_partner_3d.gameObject.SetActive(true);

        ui_story.set_layer(p_obj, b_partner_3d.gameObject.layer);
        p_obj.transform.SetParent(b_partner_3d.transform, false);
    }
}
