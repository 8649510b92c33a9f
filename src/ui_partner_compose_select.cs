/*
 * Lets the player pick one owned partner of a given config as compose material. OnRefreshPanel
 * reads a ui_partner_compose.partner and keeps its id as the current selection and its cfgId. It
 * lists the matching owned partners in star order in a warp scroll view of partnerCardBtn items.
 * Card clicks move the highlight and update selectId. Confirm or goto sends a notification and
 * then closes the panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Assets.Game.Proxy.Player;
using DG.Tweening;
using TMPro;

class ui_partner_compose_select : BaseUIPanel
{
    public class partnerCardBtn : MonoBehaviour
    {
        public Image b_quality_bg;
        public YYRawImage b_icon;
        public Image b_quality;
        public Image b_selectImg;
        public TextMeshProUGUI b_hb_lv;
        public Image b_lv_max;
        public Image b_awake;
        public Transform b_gou_yu;

        PartnerInfo mInfo;
        public long id;

        /// <summary>
        /// star is the minimum star the slot requires, and isSelected controls the highlight.
        /// </summary>
        public void Init(PartnerInfo info, int star, bool isSelected)
        {
            mInfo = info;
            id = info.id;
            b_hb_lv.text = info.Level.ToString();
            b_selectImg.gameObject.SetActive(isSelected);
            GlobalFunction.SetPartnerStar(b_gou_yu, info);
            GlobalFunction.ChangeSprite(b_quality_bg, GlobalFunction.GetQualityBg(info.cfg.Quality), null, false, true, null);

            GlobalFunction.ChangeSprite(b_quality, GlobalFunction.GetHeadQualityBg(info.cfg.Quality), null, false, false, null);

            // flag marks partners below the required star. For example, a requirement of 4 against
            // a partner with star 3 gives true, so the icon is drawn with the flag set and the
            // button is non-interactable.
            bool flag = info.star < star;

            int skinId = info.isAwake ? info.cfg.Wake_skin_id : info.cfg.Skin_id;
            TDStruct.PartnerSkin skinCfg = Singleton<PartnerSkinConfig>.instance.Get(skinId);
            GlobalFunction.ChangeRawImage(b_icon, string.Format("lihui/{0}.png", skinCfg.Imagehalf), flag, false);
            b_awake.gameObject.SetActive(info.isAwake);
            GetComponent<Button>().interactable = !flag;

            // Holding for 0.8 seconds opens the partner information panel for this card's partner.
            Utility.AddLongPressEvent(this.gameObject, OnLongPress, 0.8f, true, 1);
        }

        private void OnLongPress()
        {
            ui_arena_partnerinformation.OpenPartnerPanel(mInfo.Partner, null);
        }
    }

    YYUIWarpContent b_scrollview;
    Transform b_content;
    Button b_closeBtn;
    Button b_gotoBtn;
    Button b_confirmBtn;
    partnerCardBtn b_t_partnerCardBtn;

    long selectId;
    int partnerId;
    Scrollbar scrollbar;

    public override void AddComponentEvents()
    {
        Utility.SetButtonEvent(b_confirmBtn, OnClickConfirm);
        Utility.SetButtonEvent(b_gotoBtn, onClickGoto);
        Utility.SetButtonEvent(b_closeBtn, OnClickBackBtn);
    }

    public override void RegNotifacationAndHandler()
    {
    }

    public override void OnRefreshPanel(System.Object obj)
    {
        ui_partner_compose.partner info = obj as ui_partner_compose.partner;
        selectId = info.id;
        partnerId = info.cfgId;
        // The goto button stays visible only if no listed partner meets the required star and a
        // compose formula exists.
        bool flag = true;
        List<PartnerInfo> lst = Proxy<PlayerProxy>.Instance.GetPartnerListByCfgId(info.cfgId, info.isCore);
        // Sorts by star, descending. For example, stars 3, 5, 4 become 5, 4, 3.
        lst.Sort((
            PartnerInfo info1, PartnerInfo info2) => {
                   return info2.star.CompareTo(info1.star);
               });

        // Stops at the first partner whose star is at least the requirement.
        for (int i = 0; i < lst.Count; i++)
        {
            if (info.star <= lst[i].star)
            {
                flag = false;
                break;
            }
        }

        // With an empty list the scroll view is not initialized at all.
        if (lst.Count > 0)
        {
            b_scrollview.Init(lst.Count, (GameObject go, int index) => {
                partnerCardBtn item = go.GetComponent<partnerCardBtn>();
                // The callback captures lst and info, so index maps directly into the sorted list.
                item.Init(lst[index], info.star, selectId == lst[index].id);
                Utility.SetButtonEvent(item.GetComponent<Button>(), OnClickedPartner);
            }, null, true);
        }
        
        // A formula id of 0 means none exists, which hides goto. onClickGoto sends the same lookup
        // result.
        if(Singleton<ComposePartnerConfig>.instance.GetPartnerFormula(partnerId) == 0)
        {
            flag = false;
        }
        b_gotoBtn.gameObject.SetActive(flag);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    private void OnClickConfirm()
    {
        // Only a positive id is sent; otherwise the panel just closes.
        if(selectId > 0)
        {
            GlobalFunction.SendNotification(ENotificationIDs.partner_compose_select_material, selectId);
        }
        OnClickBackBtn();
    }

    private void onClickGoto()
    {
        int composeId = Singleton<ComposePartnerConfig>.instance.GetPartnerFormula(partnerId);
        GlobalFunction.SendNotification(ENotificationIDs.partner_compose_select_goto, composeId);
        OnClickBackBtn();
    }

    private void OnClickedPartner(Button tar)
    {
        var value = tar.GetComponent<partnerCardBtn>();
        // Clicking the already selected card changes nothing.
        if(selectId == value.id)
        {
            return;
        }
            
        // Clears the highlight on the first child in b_content carrying the old selection's id
        // before the new card is highlighted.
        for(int i = 0; i < b_content.transform.childCount; i++ )
        {
            var lv = b_content.transform.GetChild(i).GetComponent<partnerCardBtn>();
            if(selectId == lv.id)
            {
                lv.b_selectImg.gameObject.SetActive(false);
                break;
            }
        }

        value.b_selectImg.gameObject.SetActive(true);
        selectId = value.id;
    }

    private void OnClickBackBtn()
    {
        GlobalFunction.ClosePanel("ui_partner_compose_select");
    }
}
