/*
 * Shows the player's currency and energy counters at the top of the main screen. SetPanelData
 * builds a list of TopUIItem entries from the player proxy, based on the view controller's current
 * top-bar type. On the first pass it creates one top_item per entry from a template. It then hands
 * each entry to the grid child at the same index. Each top_item shows its value at once on init,
 * and on later updates it counts from the old value to the new one with a particle and animation
 * cue. OnRefreshPanel does the first build, the top_update notification drives later updates, and
 * the plus buttons lead to a shop jump, the energy panel or a not-open notice.
 */
using System;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using System.Collections.Generic;
using Assets.Game.Proxy.MainMenu;
using DG.Tweening;

// 主界面公共top界面
class ui_common_top : BaseUIPanel
{
    /// <summary>
    /// Widget for one counter; it keeps the displayed value in curNum so that a later update can
    /// animate from that value to the new one.
    /// </summary>
    public class top_item : MonoBehaviour
    {
        public Image    b_type;
        public TextMeshProUGUI    b_text;
        public Button   b_add;

        public TopUIItem    m_data;
        /// <summary>
        /// Tween driving the counting animation; it is killed in OnDestroy so its setter stops
        /// writing to b_text once the widget is gone.
        /// </summary>
        private Tween tweener;
        /// <summary>
        /// Value currently on screen, kept between calls so an update can compare against incoming
        /// data.
        /// </summary>
        private int curNum;

        private Animation anim;

        private float duration = 1.0f;

        void Start()
        {
            // SetNum may already have fetched anim if it ran before Start, so the lookup happens
            // only while it is still missing.
            if (anim == null)
            {
                anim = GetComponent<Animation>();
            }
        }

		/// <summary>
		/// With isInit true, shows item._num at once and resets the animation. Otherwise, if the
		/// value changed, it plays the highlight effect and tweens curNum to the new value over
		/// duration seconds, rewriting the text on each step. If the value is unchanged, it only
		/// stops the animation.
		/// </summary>
		public void SetNum(TopUIItem item, bool isInit)
		{
            m_data = item;
            if (isInit)
            {
                curNum = item._num;

                // Energy is shown as current/max, and the current part is wrapped in a red
                // rich-text colour tag when it is above the maximum; e.g. 130 with a max of 120
                // shows a red 130 followed by /120.
                if (item._type == TopUIItemType.E_ti_li)
                {
                    var t_nMaxEnergy = Proxy<EnergyProxy>.Instance.GetMaxEnergy();

                    if(curNum > t_nMaxEnergy)
                    {
                        b_text.text = "<color=#ff0000ff>" + curNum + "</color>/" + t_nMaxEnergy;
                    }
                    else
                    {
                        b_text.text = curNum + "/" + t_nMaxEnergy;
                    }
                }
                else
                {
                    b_text.text = curNum.ToString();
                }

                // On a freshly instantiated widget SetNum can run before Start, so the Animation
                // lookup is repeated here.
                if (anim == null)
                {
                    anim = GetComponent<Animation>();
                }
                anim.Stop();
                anim.Rewind();
            }
            else
            {
                // This path uses anim without fetching it, so it depends on an earlier init call
                // or Start having set it.
                if (curNum != item._num)
                {
                    GameObject effect = transform.Find("e_ui_baoshikuang/e_biankuang").gameObject;
                    effect.GetComponent<ParticleSystem>().Play();
                    anim.Rewind();
                    anim.Play();

                    // Each tween step writes curNum, so an update that arrives mid-tween starts
                    // from the partly counted value; e.g. going from 100 to 160 over one second,
                    // the text counts through the integers in between and ends at 160.
                    tweener = DOTween.To(() => { 
                        return curNum; 
                    }, (value) => 
                    {
                        curNum = value;

                        if (item._type == TopUIItemType.E_ti_li)
                        {
                            // The maximum is read again on every step rather than captured when
                            // the tween starts.
                            var t_nMaxEnergy = Proxy<EnergyProxy>.Instance.GetMaxEnergy();

                            if (curNum > t_nMaxEnergy)
                            {
                                b_text.text = "<color=#ff0000ff>" + curNum + "</color>/" + t_nMaxEnergy;
                            }
                            else
                            {
                                b_text.text = curNum + "/" + t_nMaxEnergy;
                            }
                        }
                        else
                        {
                            b_text.text = curNum.ToString();
                        }

                    },
                    item._num, duration);
                }
                else
                {
                    anim.Stop();
                    anim.Rewind();
                }
            }
        }

        void OnDestroy()
        {
            if (tweener != null)
            {
                tweener.Kill();
            }
        }
    }



    private Button  b_quit;
    private Button  b_back;

    /// <summary>
    /// The children of this grid must stay in the same order as t_items, because SetPanelData
    /// matches them by index.
    /// </summary>
    private GridLayoutGroup b_top_Grid;
    /// <summary>
    /// Template copied once per entry when the grid is built.
    /// </summary>
    private top_item  b_t_top_item;

    /// <summary>
    /// Entries from the last SetPanelData call; the list is reused and cleared on each call.
    /// </summary>
    private List<TopUIItem> t_items;
    /// <summary>
    /// Opens the panel full-screen on the top layer at depth -2, with the bundle and the panel both
    /// named ui_common_top.
    /// </summary>
    public static void OpenPanel(Action<GameObject, object> openedHandle = null, object body = null)
    {
        var abName = "ui_common_top";

        var openPanelMsg = new OpenPanelMsg();
        openPanelMsg.Depth = -2;
        openPanelMsg.IsFullScreen = true;
        openPanelMsg.ABName = abName;
        openPanelMsg.PanelName = abName;
        openPanelMsg.OpenedHandle = openedHandle;
        openPanelMsg.Body = body;
        openPanelMsg.BgType = UILayerType.Top;

        GlobalFunction.OpenPanel(abName, openPanelMsg);
    }

    // 设置面板属性
    public override void SetPanlAttribite()
    {
        mPanelType = PanelType.e_main;
    }

    // 注册通知及用于监听通知的回调
    public override void RegNotifacationAndHandler()
    {
        RegNotifacationAndHandler(ENotificationIDs.top_update, OnTopUpdate);
    }

    // 添加组件相应的响应事件
    public override void AddComponentEvents()
    {
        Utility.AddButtonEvent(b_quit, OnClickQuit);
        Utility.AddButtonEvent(b_back, OnClickBack);
    }

    // 当此ui上一步骤是其它ui时，响应此函数刷新界面
    public override void OnRefreshPanel(object obj)
    {
        // A refresh rebuilds the grid widgets from scratch.
        SetPanelData(true);
    }

    public override void OnDestroy()
    {
        if(t_items != null)
        {
            t_items.Clear();
        }
        t_items = null;

        base.OnDestroy();
    }
    void OnTopUpdate(INotification notification)
    {
        // Notifications only update numbers on widgets that already exist, so OnRefreshPanel must
        // have built the grid first.
        SetPanelData(false);
    }

    void OnClickQuit()
    {
    }

    void OnClickBack()
    {
        Singleton<ViewControl>.instance.DoBack();
    }

    /// <summary>
    /// Handles a counter's plus button. Xuan jing jumps to the gold shop and ti li opens the energy
    /// panel; ling shi and any other type fall through to the not-open notice.
    /// </summary>
    void OnClickTopItem(Button p_bt)
    {

        if(p_bt == null)
        {
            return;
        }

        // The button is a child of the widget, so the component is on its parent.
        top_item t_item = p_bt.transform.parent.GetComponent<top_item>();
        if(t_item == null)
        {
            return;
        }

        if(t_item.m_data == null)
        {
            return;
        }

        Debug.Log("OnClickTopItem " + t_item.m_data._type);
        switch (t_item.m_data._type)
        {
            case TopUIItemType.E_ling_shi:
                break;
            case TopUIItemType.E_xuan_jing:
                Singleton<UIJumpManager>.instance.UIJump(UIJumpType.e_shop_gold);
                return;
            case TopUIItemType.E_ti_li:
                ui_energy.OpenPanel(true);
                return;
            default:
                break;
        }

        GlobalFunction.ShowUnOpen();
    }

    /// <summary>
    /// E_None returns without touching the grid. E_Common_1 lists ling shi, xuan jing and ti li in
    /// that order, which also becomes the child order of the grid.
    /// </summary>
    void SetPanelData(bool isInit = false)
    {

        switch (Singleton<ViewControl>.instance.m_cur_top_ui_type)
        {
            case CommonTopUIType.E_None:
                return;
            case CommonTopUIType.E_Common_1:
                if (t_items == null)
                {
                    t_items = new List<TopUIItem>();
                }
                else
                {
                    t_items.Clear();
                }

                t_items.Add(GetLingShi());
                t_items.Add(GetXuanJing());
                t_items.Add(GetTiLi());
                break;
        }



        if (isInit)
        {
            // Old children are removed, and each new widget gets its icon; the plus button is
            // shown and wired only when _show_add is set.
            Utility.RemoveAllChild(b_top_Grid.gameObject);
            for (int i = 0; i < t_items.Count; i++)
            {
                var t_item = Instantiate(b_t_top_item);

                t_item.transform.SetParent(b_top_Grid.transform, false);
                t_item.transform.SetAsLastSibling();

                GlobalFunction.ChangeSprite(t_item.b_type, t_items[i]._icon);

                t_item.b_add.gameObject.SetActive(t_items[i]._show_add);
                if(t_items[i]._show_add)
                {
                    Utility.SetButtonEvent(t_item.b_add, OnClickTopItem);
                }
            }
        }

        // GetChild(i) requires the grid to have at least t_items.Count children.
        for (int i = 0; i < t_items.Count; i++)
        {
            var t_item = b_top_Grid.transform.GetChild(i).GetComponent<top_item>();

            t_item.SetNum(t_items[i], isInit);
        }
    }

    /// <summary>
    /// Each Get method builds a fresh entry from current player info; only ling shi hides the plus
    /// button.
    /// </summary>
    public TopUIItem GetLingShi()
    {
        TopUIItem item = new TopUIItem();
        item._type = TopUIItemType.E_ling_shi;
        item._icon = "ui_mainmenu_jiemian_lingshi";
        item._num = Proxy<PlayerProxy>.Instance.PlayerInfo.Lingshi;
        item._show_add = false;
        return item;
    }

    public TopUIItem GetXuanJing()
    {
        TopUIItem item = new TopUIItem();
        item._type = TopUIItemType.E_xuan_jing;
        item._icon = "ui_mainmenu_jiemian_xuantianjing";
        item._num = Proxy<PlayerProxy>.Instance.PlayerInfo.Gold;
        item._show_add = true;
        return item;
    }

    public TopUIItem GetTiLi()
    {
        TopUIItem item = new TopUIItem();
        item._type = TopUIItemType.E_ti_li;
        item._icon = "ui_mainmenu_jiemian_tili";
        item._num = Proxy<PlayerProxy>.Instance.PlayerInfo.Energy;
        item._show_add = true;
        return item;
    }
}
