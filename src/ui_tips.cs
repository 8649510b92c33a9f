/*
 * Equipment tips panel, placed beside the click on the opposite half of the screen, showing an
 * item's icon, name and level, main and sub attributes, and its 2-piece and 4-piece suit effects.
 * An EquipTipsInfo passed to OnRefreshPanel drives everything. The buttons and the close each send
 * a notification with that same object. Attribute rows and suit rows come from two pool groups
 * created on refresh and destroyed on destroy.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using TDStruct;
using Assets.Game.Proxy.Player;
using Assets.Game.Proxy.Bag;
using TMPro;


/// <summary>
/// Tips panel for one equipment item.
/// </summary>
internal class ui_tips : BaseUIPanel
{
    Transform b_item;
    public class attr_item : MonoBehaviour {
        public TextMeshProUGUI b_desc;
        public TextMeshProUGUI b_value;
    }
    public class desc_item : MonoBehaviour {
        public TextMeshProUGUI b_decv_lv;
        public TextMeshProUGUI b_desc_text;
    }
    Image b_bg1;
    Image b_bg2;
    YYRawImage b_icon;
    Transform b_iconContainer;
    Image b_iconBg;
    Transform b_gou_yu;
    TextMeshProUGUI b_name;
    GridLayoutGroup b_attr_Grid;
    GridLayoutGroup b_desc_Grid;
    Button b_button1;
    TextMeshProUGUI b_image_1;
    Button b_button2;
    TextMeshProUGUI b_image_2;
    attr_item b_t_attr_item;
    desc_item b_t_desc_item;

    EquipTipsInfo equipTipsInfo;

    PoolManager.PoolGroup m_partner_pool_group;
    PoolManager.PrefabPool m_partner_pool;

    PoolManager.PoolGroup m_fb_desc_pool_group;
    PoolManager.PrefabPool m_fb_desc_pool;

    public override void SetPanlAttribite()
    {
        PanelName = GetType().ToString();
        IsHaveBg = true;
    }

    public override void AddComponentEvents()
    {
        Utility.AddButtonEvent(b_button1, OnLevelUp);
        Utility.AddButtonEvent(b_button2, OnEquip);
    }

    /// <summary>
    /// Places the panel away from the click: a click in the right half puts it at x = -450,
    /// otherwise at x = 0, and y is -100 either way.
    /// </summary>
    public override void OnRefreshPanel(object obj)
    {
        Vector2 clickPos = Singleton<ViewControl>.instance.GetClickScreenPos();
        RectTransform rect = b_item.GetComponent<RectTransform>();
        if (clickPos.x > Screen.width / 2)
        {
            rect.anchoredPosition = new Vector3(-450, -100, 0);
        }
        else {
            rect.anchoredPosition = new Vector3(0, -100, 0);
        }

        equipTipsInfo = obj as EquipTipsInfo;

        EquipmentInfo srcEquip = equipTipsInfo.srcEquip;
        // For an unworn item (PartnerId 0), it looks up what the partner already wears in the same
        // part. A worn item gets no comparison.
        EquipmentInfo desEquip = (srcEquip.PartnerId == 0) ? Proxy<BagProxy>.Instance.GetPartnerEquipByPart(equipTipsInfo.partnerId, srcEquip.cfg.Part) : null;

        // With buttons enabled, the level up button is hidden for a top level item. Without
        // buttons, the whole btnGrid child is destroyed.
        if (equipTipsInfo.isShowBtn)
        {
            b_button1.gameObject.SetActive(!srcEquip.isTopLevel);            
        }
        else
        {
            UnityEngine.Object.Destroy(b_item.transform.Find("btnGrid").gameObject);
        }
      
        // The second button's label depends on the case: no item in that part and this item worn,
        // no item in that part and this item unworn, or an item already there to replace.
        if (desEquip == null)
        {
            if (srcEquip.PartnerId > 0)
            {
                b_image_2.text = "卸下";
            }
            else
            {
                b_image_2.text = "穿戴";
            }
        }
        else
        {
            b_image_2.text = "替换";
        }


        m_partner_pool_group = PoolManager.PoolManager.groups.Create("fabao_tips_attr");
        m_partner_pool = new PoolManager.PrefabPool();
        m_partner_pool.logMessages = false;
        m_partner_pool.prefab = b_t_attr_item.transform;
        m_partner_pool_group.CreatePool(m_partner_pool);

        m_fb_desc_pool_group = PoolManager.PoolManager.groups.Create("fabao_tips_suit");
        m_fb_desc_pool = new PoolManager.PrefabPool();
        m_fb_desc_pool.logMessages = false;
        m_fb_desc_pool.prefab = b_t_desc_item.transform;
        m_fb_desc_pool_group.CreatePool(m_fb_desc_pool);

        if (srcEquip != null)
        {
            GlobalFunction.ChangeSprite(b_iconBg, string.Format("ui_huoban_fabao_button_suipian0{0}", srcEquip.cfg.Quaily), null, false, false);
            GlobalFunction.ChangeRawImage(b_icon, string.Format("item/{0}", srcEquip.cfg.Icon));
            GlobalFunction.SetPartnerStar(b_gou_yu, srcEquip.cfg.Star, false);
            b_name.text = srcEquip.cfg.Goods_name + "+" + srcEquip.Level;

            // Rotates the icon container by part: part 1 gives -60 degrees, part 2 gives 0 and
            // part 3 gives 60.
            b_iconContainer.localEulerAngles = new Vector3(0, 0, -60 + (srcEquip.cfg.Part-1) * 60);

            // Rows are despawned first, then the main attributes at the current level are added in
            // order, followed by the sub attributes.
            m_partner_pool_group.DespawnAll();
            List<NetProtocal.c_attr> attrList = srcEquip.GetMainc_attrList(srcEquip.Level);
            for (int i = 0; i < attrList.Count; i++)
            {
                attr_item item = m_partner_pool_group.Spawn(b_t_attr_item.transform, b_attr_Grid.transform).GetComponent<attr_item>();
                item.transform.SetParent(b_attr_Grid.transform, false);
                item.transform.SetAsLastSibling();
                item.b_desc.text = BaseAttribInfo.typeNameDic[attrList[i].attr_type];
                item.b_value.text = ui_role.GetAttrPercentage(attrList[i].attr_type, attrList[i].attr_value);
            }
            List<NetProtocal.c_attr> subattrList = srcEquip.GetSubc_attrList();
            for (int i = 0; i < subattrList.Count; i++)
            {
                attr_item item = m_partner_pool_group.Spawn(b_t_attr_item.transform, b_attr_Grid.transform).GetComponent<attr_item>();
                item.transform.SetParent(b_attr_Grid.transform, false);
                item.transform.SetAsLastSibling();
                item.b_desc.text = BaseAttribInfo.typeNameDic[subattrList[i].attr_type];
                item.b_value.text = ui_role.GetAttrPercentage(subattrList[i].attr_type, subattrList[i].attr_value);
            }

            // Suit pieces worn, left at 0 when the item has no suit info.
            int count = 0;
            TrumpSuit sInfo = Singleton<EquipSuitConfig>.instance.Get(srcEquip.cfg.Suit_id);
            SuitInfo suitInfo = srcEquip.GetSuitInfo();
            if (suitInfo != null)
            {
                count = suitInfo.count;
            }
            string normalColorTag = "<color=#55402A>{0}</color>";
            string grayColorTag = "<color=#9C9393>{0}</color>";
            // Always adds two suit rows, for 2 and 4 pieces, each in the normal color once count
            // reaches its threshold and gray otherwise. A count of 3 gives a normal 2-piece row
            // and a gray 4-piece row.
            m_fb_desc_pool_group.DespawnAll();
            desc_item desc = m_fb_desc_pool_group.Spawn(b_t_desc_item.transform, b_desc_Grid.transform).GetComponent<desc_item>();
            desc.transform.SetParent(b_desc_Grid.transform, false);
            desc.transform.SetAsLastSibling();
            desc.b_decv_lv.text = string.Format(count >= 2 ? normalColorTag : grayColorTag, Singleton<CommonMsgConfig>.instance.GetString(184));
            desc.b_desc_text.text = string.Format(count >= 2 ? normalColorTag : grayColorTag, sInfo.Suit_2);

            desc = m_fb_desc_pool_group.Spawn(b_t_desc_item.transform, b_desc_Grid.transform).GetComponent<desc_item>();
            desc.transform.SetParent(b_desc_Grid.transform, false);
            desc.transform.SetAsLastSibling();
            desc.b_decv_lv.text = string.Format(count >= 4 ? normalColorTag : grayColorTag, Singleton<CommonMsgConfig>.instance.GetString(185));
            desc.b_desc_text.text = string.Format(count >= 4 ? normalColorTag : grayColorTag, sInfo.Suit_4);
        }
    }

    /// <summary>
    /// Destroys only the pool groups that were created, then tells listeners the tips closed, with
    /// the same info object.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();

        if (m_partner_pool_group != null)
        {
            m_partner_pool_group.Destroy();
        }
        if (m_fb_desc_pool_group != null) { 
            m_fb_desc_pool_group.Destroy();
        }

        GlobalFunction.SendNotification(ENotificationIDs.ui_tips_equip_item_close, equipTipsInfo);
    }

    /// <summary>
    /// Each button sends its notification with the info object, then closes the panel.
    /// </summary>
    void OnLevelUp() {
        GlobalFunction.SendNotification(ENotificationIDs.ui_tips_equip_level_up, equipTipsInfo);   
        GlobalFunction.ClosePanel("ui_tips");
    }

    void OnEquip() {
        GlobalFunction.SendNotification(ENotificationIDs.ui_tips_equip_item, equipTipsInfo);        
        GlobalFunction.ClosePanel("ui_tips");
    }

    /// <summary>
    /// Input for the panel. partnerId selects whose worn item is compared, and isShowBtn defaults
    /// to true.
    /// </summary>
    public class EquipTipsInfo {
        public long partnerId;
        public EquipmentInfo srcEquip;
        public EquipmentInfo desEquip;
        public bool isShowBtn = true;
    }
}
