/*
 * Shows a tooltip for an equipment suit. OnRefreshPanel takes a SuitInfo, looks up the suit config
 * by its id, and sets the icon and name. It then fills a grid with two description rows, one for
 * the 2-piece bonus and one for the 4-piece bonus. Each row is colored by whether the owned piece
 * count reaches that threshold. Rows come from a pool group that OnRefreshPanel creates and
 * OnDestroy destroys.
 */
using PoolManager;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 通用套装Tips界面
/// </summary>
class ui_tips_suit : BaseUIPanel
{
    /// <summary>
    /// One description row: a threshold label and its bonus text. The b_t_desc_item instance serves
    /// as the prefab that the pool clones.
    /// </summary>
    public class desc_item : MonoBehaviour
    {
        public TMPro.TextMeshProUGUI	b_decv_lv;
        public TMPro.TextMeshProUGUI	b_desc_text;
    }

    #region Define


    #endregion Define


    #region ComponetAndObj
    Transform       b_item;

    Image           b_bg1;
    YYRawImage      b_icon;
    TMPro.TextMeshProUGUI           b_name;
    GridLayoutGroup b_desc_Grid;
    desc_item       b_t_desc_item;
    #endregion ComponetAndObj

    #region Private Members
    PoolGroup           m_fb_desc_pool_group;
    PrefabPool          m_fb_desc_pool;
    #endregion Private Members

    public ui_tips_suit() : base()
    {
    }


    public override void SetPanlAttribite()
    {
        PanelName = this.GetType().ToString();
        IsHaveBg = true;
    }

    public override void AddComponentEvents()
    {
        
    }

    public override void OnRefreshPanel(object obj)
    {
        // A null or non-SuitInfo argument returns before anything is changed, and so does a suit
        // id with no config entry.
        Assets.Game.Proxy.Bag.SuitInfo suitInfo = obj as Assets.Game.Proxy.Bag.SuitInfo;
        if (suitInfo == null)
            return;

        TDStruct.TrumpSuit suit = Singleton<EquipSuitConfig>.instance.Get(suitInfo.id);
        if (suit == null)
            return;

        GlobalFunction.ChangeRawImage(b_icon, string.Format("item/{0}.png", suit.Suit_icon));
        b_name.text = suit.Suit_name;

        // The pool group is only created once both lookups succeed, so it can still be null when
        // OnDestroy runs.
        m_fb_desc_pool_group = PoolManager.PoolManager.groups.Create("ui_tips_suit_item");
        m_fb_desc_pool = new PrefabPool();
        m_fb_desc_pool.logMessages = false;
        m_fb_desc_pool.prefab = b_t_desc_item.transform;
        m_fb_desc_pool_group.CreatePool(m_fb_desc_pool);
        // Each template wraps a piece of text in a rich-text color tag through string.Format. One
        // color is for bonuses that are reached and the other for bonuses that are not.
        string strWhite = "<color=#55402A>{0}</color>";
        string strGray =  "<color=#9C9393>{0}</color>";

        int cnt = suitInfo.count;
        // Clears any spawned rows before the two rows are added again.
        m_fb_desc_pool_group.DespawnAll();
        desc_item item1 = m_fb_desc_pool_group.Spawn(b_t_desc_item.transform, b_desc_Grid.transform).GetComponent<desc_item>();
        // Reparenting with worldPositionStays false keeps the row's local layout values. Moving it
        // to last sibling keeps the 2-piece row above the 4-piece row in the grid.
        item1.transform.SetParent(b_desc_Grid.transform, false);
        item1.transform.SetAsLastSibling();
        // For example, with cnt 3 the 2-piece row uses the first color and the 4-piece row uses
        // the gray one.
        item1.b_decv_lv.text = string.Format(cnt >= 2 ? strWhite : strGray, Singleton<CommonMsgConfig>.instance.GetString(211));
        item1.b_desc_text.text = string.Format(cnt >= 2 ? strWhite : strGray, suit.Suit_2);
        desc_item item2 = m_fb_desc_pool_group.Spawn(b_t_desc_item.transform, b_desc_Grid.transform).GetComponent<desc_item>();
        item2.transform.SetParent(b_desc_Grid.transform, false);
        item2.transform.SetAsLastSibling();
        item2.b_decv_lv.text = string.Format(cnt >= 4 ? strWhite : strGray, Singleton<CommonMsgConfig>.instance.GetString(212));
        item2.b_desc_text.text = string.Format(cnt >= 4 ? strWhite : strGray, suit.Suit_4);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        // Guarded because the group is only assigned when a refresh got past both lookups.
        if (m_fb_desc_pool_group != null)
        {
            m_fb_desc_pool_group.Destroy();
        }
    }

}
