/*
 * Shows the player's partners as a sorted, scrollable list, with a detail area for the chosen
 * partner: its 3D model, name image, star display, six equipment slots, lock icon and red-point
 * markers. OnRefreshPanel plays the intro clip and calls SetData. SetData sorts the shared
 * partnerList in place, picks the first partner if nothing is chosen yet, and refreshes each
 * section. The selection is held in m_choose_partner_id and changes when a list item is clicked or
 * when a partner-update notification carries a non-zero id. Models load asynchronously, and
 * m_cur_lihui_name drops results that are no longer current. The back and detail buttons wait for
 * an animation clip's length through TimerManager before leaving the panel.
 */
using System;
using Assets.Scripts.Component;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Assets.Game.Proxy.Bag;
using Assets.Game.Proxy.Player;
using Assets.Scripts;
using UnityEngine.Events;
using TDStruct;

class ui_partner : BaseUIPanel
{
    /// <summary>
    /// One row of the partner list. SetItemInfo fills the visuals from a PartnerInfo. _id is
    /// assigned by the list's init callback after SetItemInfo runs. OnClickItem and OnClickItemLock
    /// read _id and _new_partner back.
    /// </summary>
    public class partner_item : MonoBehaviour
    {
        public Image b_hb_bg;
        public YYRawImage b_hb_icon;
        public Image b_hb_biankuang;
        public Button b_click;
        public Button b_lock_partner;
        public Image b_lock;
        public Image b_hb_choose;
        public Transform b_gou_yu;
        public TMPro.TextMeshProUGUI b_hb_lv;
        public Image b_lv_max;
        public Image b_wake;
        public Image b_red_point;

        public long _id;
        public bool _new_partner;
        public bool _new_partner_skin;
        public void SetItemInfo(PartnerInfo p_info)
        {
            GlobalFunction.ChangeSprite(b_hb_bg, GlobalFunction.GetQualityBg(p_info.cfg.Quality));
            GlobalFunction.ChangeSprite(b_hb_biankuang, GlobalFunction.GetHeadQualityBg(p_info.cfg.Quality));
            b_hb_lv.text = p_info.Level.ToString();
            // The level cap depends on the partner's star. Once Level reaches the cap, the number
            // is hidden and the max badge is shown instead; with a cap of 40, level 40 shows the
            // badge.
            int max_level = Singleton<PartnerStarLimitLvConfig>.instance.Get(p_info.star);
            b_hb_lv.gameObject.SetActive(p_info.Level < max_level);
            b_lv_max.gameObject.SetActive(p_info.Level >= max_level);

            PartnerSkin skin = Singleton<PartnerSkinConfig>.instance.Get(p_info._curSkin);
            GlobalFunction.ChangeRawImage(b_hb_icon, "lihui/{0}.png".F(skin.Imagehalf));
            // A locked item has its sprite swapped and b_lock shown. An unlocked item only has
            // b_lock hidden.
            if (p_info.isLock)
            {
                b_lock.gameObject.SetActive(true);
                GlobalFunction.ChangeSprite(b_lock, GetLockSprite());
            }
            else
            {
                b_lock.gameObject.SetActive(false);
            }

            GlobalFunction.SetPartnerStar(b_gou_yu, p_info);
            b_wake.gameObject.SetActive(p_info.isAwake);


            // The partner's own red point takes priority. Only when it is off are the skin red
            // points checked, and that branch is the only place _new_partner_skin is written.
            bool flag = Proxy<RedPointProxy>.Instance.IsRed(RedPointEnum.e_partner, p_info.id);
            b_red_point.gameObject.SetActive(flag);
            _new_partner = flag;

            if (!b_red_point.gameObject.activeSelf)
            {
                bool red = false;
                List<PartnerSkin> p_skins = Singleton<PartnerSkinConfig>.instance.GetPartnerSkinList(p_info.cfg.Partner_id);
                // Walks every skin of this partner and stops at the first one that is red, so red
                // ends true if any skin is marked.
                for (int i = 0; i < p_skins.Count; i++)
                {
                    red = Proxy<RedPointProxy>.Instance.IsRed(RedPointEnum.e_partner_skin, p_skins[i].Skin_id);
                    if (red)
                    {
                        break;
                    }
                }
                b_red_point.gameObject.SetActive(red);
                _new_partner_skin = red;
            }

        }
    }

    Button b_back;
    TMPro.TextMeshProUGUI b_partner_num;
    YYUIWarpContent b_ScrollView;
    GridLayoutGroup b_partner_Grid;
    Transform b_partner_lihui;
    YYRawImage b_partner;
    Transform b_partner_3d;
    YYRawImage b_partner_name;
    Button b_lihui_lock;
    Image b_partner_lock;
    Image b_fabao;
    Button b_train;
    Button b_detail;
    Button b_detail2;
    Image b_red_point;
    Transform b_gou_yu;
    YYRawImage b_role_top;
    Button b_compose;
    partner_item b_t_partner_item;
    long m_choose_partner_id;
    int timer;

    string m_cur_lihui_name = string.Empty;

    /// <summary>
    /// The panel name serves as both the asset bundle name and the panel name. The optional handle
    /// and body are passed through unchanged in the open message.
    /// </summary>
    public static void OpenPanel(Action<GameObject, object> openedHandle = null, object body = null)
    {
        var panelName = "ui_partner";
        var msg = new OpenPanelMsg()
        {
            Depth = 0,
            IsFullScreen = true,
            ABName = panelName,
            PanelName = panelName,
            OpenedHandle = openedHandle,
            Body = body,
            BgType = 1,
        };
        GlobalFunction.OpenPanel(panelName, msg);
    }

    public override void SetPanlAttribite()
    {
        // PanelName comes from the runtime type name. IsInStack puts the panel on the view stack
        // that ViewControl.DoBack returns through.
        PanelName = (GetType().ToString());
        IsInStack = true;
    }

    public override void AddComponentEvents()
    {
        Utility.AddButtonEvent(b_back, OnClickBack);
        Utility.AddButtonEvent(b_train, OnClickTrain);
        Utility.AddButtonEvent(b_detail, OnClickDetail);
        Utility.AddButtonEvent(b_detail2, OnClickDetail);
        Utility.AddButtonEvent(b_lihui_lock, OnClickLiHuiLock);
        Utility.AddButtonEvent(b_compose, OnClickCompose);
    }

    public override void RegNotifacationAndHandler()
    {
        // Both the partner-specific update and the full info update go through the same handler.
        RegNotifacationAndHandler(ENotificationIDs.patrner_update, OnPartnerUpdate);
        RegNotifacationAndHandler(ENotificationIDs.ALL_INFO_UPDATE, OnPartnerUpdate);
        RegNotifacationAndHandler(ENotificationIDs.ui_red_info, OnRedInfo);
    }

    void Awake()
    {
        Animation anim = GetComponent<Animation>();
        // Autoplay is turned off so that OnEnable and OnRefreshPanel decide which clip plays.
        anim.playAutomatically = false;
    }

    void OnEnable()
    {
        Animation anim = GetComponent<Animation>();
        anim.Play("ui_partner_qiehuan2");
    }

    public override void OnRefreshPanel(object obj)
    {
        Animation anim = GetComponent<Animation>();
        anim.Play("ui_partner_in");
        // The guide system is told to wait for the intro clip before it continues.
        GuideProxy.Instance.WaitAnimationFinish(anim, "ui_partner_in");
        gameObject.GetComponent<Canvas>().sortingOrder = 0;
        //解决材料合成系统不开放案例
        SystemType sys = SystemType.e_compose;
        // The compose entry is shown only while that system is active for the player.
        b_compose.gameObject.SetActive(SystemActiveProxy.Instance.IsSystemActive(sys));

        SystemActiveProxy.Instance.TryAddAnimaCom(b_compose.gameObject, sys);


        LoadBg();
        SetData();
    }


    /// <summary>
    /// Removes the attached model and cancels a pending detail-transition timer if one was started.
    /// It also clears the partner red point for id 0 before base cleanup.
    /// </summary>
    public override void OnDestroy()
    {
        DesotryRoleLihui();

        if (timer != 0)
        {
            Singleton<TimerManager>.instance.RemoveTimer(timer);
        }

        RedPointProxy.Instance.SubRedPoint(RedPointEnum.e_partner, 0);
        base.OnDestroy();
    }

    /// <summary>
    /// A non-null Body must be a boxed long partner id. A value of 0 keeps the current selection.
    /// Unlike SetData, this refreshes the model, list, lock, equipment and stars, but does not
    /// touch the name image, the audio or the top red point.
    /// </summary>
    void OnPartnerUpdate(INotification notification)
    {
        if (notification.Body != null)
        {
            long id = (long)notification.Body;
            m_choose_partner_id = id == 0 ? m_choose_partner_id : id;
        }
        PartnerInfo p_info = PlayerProxy.Instance.GetPartnerInfo(m_choose_partner_id);
        LoadLiHui(p_info);
        SetLeftListNew();
        SetLock();
        SetFaBao();
        SetGouYu(p_info);
    }

    /// <summary>
    /// Only the equipment and skin red-point kinds are handled. The skin kind also rebuilds the
    /// list so that the item markers follow. Any other value is ignored.
    /// </summary>
    void OnRedInfo(INotification noti)
    {
        if (noti == null)
        {
            return;
        }
        if (noti.Body == null)
        {
            return;
        }
        RedPointEnum check_red = (RedPointEnum)noti.Body;
        if (check_red == RedPointEnum.e_partner_equip)
        {
            b_red_point.gameObject.SetActive(RedPointProxy.Instance.IsRed(RedPointEnum.e_partner_equip, 0));
        }
        else if (check_red == RedPointEnum.e_partner_skin)
        {
            b_red_point.gameObject.SetActive(RedPointProxy.Instance.IsRed(RedPointEnum.e_partner_skin, 0));
            SetLeftListNew();
        }
    }

    void OnClickBack()
    {
        Animation anim = GetComponent<Animation>();
        // The clip length is read before playing so that DoBack runs only after the exit animation
        // has finished. The audio stops immediately.
        float play_time = anim.GetClip("ui_partner_out").length;
        anim.Play("ui_partner_out");
        if (b_partner_3d.childCount > 0)
        {
            (b_partner_3d.GetChild(0).GetComponent<LihuiAlphaAnimation>()).Hide();
        }
        Singleton<TimerManager>.instance.AddTimerAction(play_time, (obj) =>
        {
            Singleton<ViewControl>.instance.DoBack();
        });
        AudioManager.Instance.StopAndDisposeAudio(AudioManager.AudioType.eCommon);
    }

    void OnClickTrain()
    {
        PartnerInfo p_partner = PlayerProxy.Instance.GetPartnerInfo(m_choose_partner_id);
        if (p_partner == null)
        {
            return;
        }
        ui_partner_upgrade.CPartnerUpgrade body = new ui_partner_upgrade.CPartnerUpgrade();
        body._id = p_partner.id;
        int max_level = Singleton<PartnerStarLimitLvConfig>.instance.Get(p_partner.star);
        // At or above the star's level cap, the upgrade panel opens on the star tab; otherwise it
        // opens on level-up. With a cap of 60, a level-60 partner opens E_Star.
        if (p_partner.Level >= max_level)
        {
            body._type = RolePanelChildType.E_Star;
        }
        else
        {
            body._type = RolePanelChildType.E_LvUp;
        }
        GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL, new OpenPanelMsg("ui_partner_upgrade", true, null, body));
    }

    void OnClickDetail()
    {
        Animation anim = GetComponent<Animation>();
        float play_time = anim.GetClip("ui_partner_qiehuan1").length;
        anim.Play("ui_partner_qiehuan1");
        // The timer id is kept so OnDestroy can cancel the transition if the panel goes away
        // first.
        timer = Singleton<TimerManager>.instance.AddTimerAction(play_time, (obj) =>
        {
            ui_role.OpenPanel((a, b) =>
            {
                // Runs once the role panel has opened, and tells it which partner to show, using
                // the selection at that moment.
                PartnerInfo p_info = PlayerProxy.Instance.GetPartnerInfo(m_choose_partner_id);
                if (p_info == null)
                {
                    return;
                }
                GlobalFunction.SendNotification(ENotificationIDs.role_partner_info, p_info.id);
            }, RolePanelType.E_Partner);
        // This is registered only when the timer fires, which is after the transition clip's
        // length has passed.
        GuideProxy.Instance.WaitAnimationFinish(anim, "ui_partner_qiehuan1");
        });
    }

    void OnClickItem(Button p_bt)
    {
        if (p_bt == null)
        {
            return;
        }
        // The clicked button's parent carries the partner_item, so the button must sit directly
        // under the item object.
        partner_item item = p_bt.transform.parent.GetComponent<partner_item>();
        if (item == null)
        {
            return;
        }
        m_choose_partner_id = item._id;
        if (item._new_partner)
        {
            // Clearing the new-partner mark happens before SetData, so the rebuilt list no longer
            // shows it.
            Proxy<RedPointProxy>.Instance.SubRedPoint(RedPointEnum.e_partner, item._id);
        }
        SetData();
    }

    void OnClickLiHuiLock()
    {
        PartnerInfo p_partner = PlayerProxy.Instance.GetPartnerInfo(m_choose_partner_id);
        if (p_partner == null)
        {
            return;
        }
        // Sends the inverted lock state. This method changes no UI itself.
        PlayerProxy.Instance.c2s_partner_lock(m_choose_partner_id, !p_partner.isLock);
    }


    void OnClickCompose()
    {
        ui_partner_compose.OpenPanel(null, null);
    }

    void OnClickItemLock(Button p_bt)
    {
        if (p_bt == null)
        {
            return;
        }
        partner_item item = p_bt.transform.parent.GetComponent<partner_item>();
        if (item == null)
        {
            return;
        }
        PartnerInfo p_info = PlayerProxy.Instance.GetPartnerInfo(item._id);
        if (p_info == null)
        {
            return;
        }
        PlayerProxy.Instance.c2s_partner_lock(item._id, !p_info.isLock);
    }

    void LoadBg()
    {
        GlobalFunction.ChangeRawImage(b_role_top, "bg/{0}.png".F("ui_background_linshi"), a =>
        {
            // The background stays hidden until its image has loaded.
            a.gameObject.SetActive(true);
        });
    }

    void SetData()
    {
        List<PartnerInfo> p_partners = PlayerProxy.Instance.PlayerInfo.partnerList;
        // An empty partner list returns early and leaves every section as it was.
        if (p_partners.Count == 0)
        {
            return;
        }
        // Sorting happens first, so a default selection takes the top of the sorted list. An id of
        // 0 means nothing has been chosen yet.
        SortPartnerList();
        if (m_choose_partner_id == 0)
        {
            m_choose_partner_id = p_partners[0].id;
        }
        PartnerInfo p_info = PlayerProxy.Instance.GetPartnerInfo(m_choose_partner_id);
        if (p_info == null)
        {
            return;
        }
		// The chosen partner's audio plays on each SetData call, including every item click.
		AudioManager.Instance.PlayAudio(AudioManager.AudioType.eCommon, p_info.cfg.Audio_name);
        GlobalFunction.ChangeRawImage(b_partner_name, "rolename/{0}.png".F(p_info.cfg.Name_icon), a =>
        {
            a.gameObject.SetActive(true);
        }, false, true);

        SetLock();

        LoadLiHui(p_info);
        SetFaBao();
        SetGouYu(p_info);
        SetLeftListNew();

        // The top red point first shows equipment red points. If there are none, it falls back to
        // the chosen partner's skin red points, in the same way as the list items.
        b_red_point.gameObject.SetActive(RedPointProxy.Instance.IsRed(RedPointEnum.e_partner_equip, 0));

        if (!b_red_point.gameObject.activeSelf)
        {
            bool red = false;
            List<PartnerSkin> p_skins = Singleton<PartnerSkinConfig>.instance.GetPartnerSkinList(p_info.cfg.Partner_id);
            for (int i = 0; i < p_skins.Count; i++)
            {
                red = Proxy<RedPointProxy>.Instance.IsRed(RedPointEnum.e_partner_skin, p_skins[i].Skin_id);
                if (red)
                {
                    break;
                }
            }
            b_red_point.gameObject.SetActive(red);
        }

    }

    void SortPartnerList()
    {
        List<PartnerInfo> p_partners = PlayerProxy.Instance.PlayerInfo.partnerList;
        // The parameters are swapped as (b, a), so each key sorts in descending order. Higher
        // level comes first, then higher star, higher quality, awakened before not awakened, and
        // finally higher Partner_id. For levels 30 and 25 the comparer returns -5, which puts 30
        // first. The sort runs in place on the shared list.
        p_partners.Sort((b, a) =>
        {
            if (a.Level == b.Level)
            {
                if (a.star == b.star)
                {
                    if (a.cfg.Quality == b.cfg.Quality)
                    {
                        if (a.isAwake == b.isAwake)
                        {
                            return a.cfg.Partner_id - b.cfg.Partner_id;
                        }
                        return (a.isAwake ? 1 : 0) - (b.isAwake ? 1 : 0);
                    }
                    return a.cfg.Quality - b.cfg.Quality;
                }
                return a.star - b.star;
            }
            return a.Level - b.Level;
        });
    }

    void SetLock()
    {
        PartnerInfo p_info = PlayerProxy.Instance.GetPartnerInfo(m_choose_partner_id);
        if (p_info == null)
        {
            return;
        }
        if (p_info.isLock)
        {
            GlobalFunction.ChangeSprite(b_partner_lock, GetLockSprite());
        }
        else
        {
            GlobalFunction.ChangeSprite(b_partner_lock, GetUnLockSprite());
        }
    }

    public static string GetLockSprite()
    {
        return "ui_main_suo";
    }

    public static string GetUnLockSprite()
    {
        return "ui_js_jiesuo";
    }

    void LoadLiHui(PartnerInfo p_partner)
    {
        // The skin is looked up through SkinCfg rather than _curSkin. If the model name is
        // unchanged, no reload happens and the attached model is kept.
        PartnerSkin skin = Singleton<PartnerSkinConfig>.instance.Get(p_partner.SkinCfg.Skin_id);
        if (m_cur_lihui_name == skin.Image3d)
        {
            return;
        }
        DesotryRoleLihui();
        // The name is recorded before the asynchronous load starts, so any earlier pending load
        // finishes with a mismatched name and is discarded.
        m_cur_lihui_name = skin.Image3d;
        GameStoryProxy.Instance.LoadGameObject(skin.Image3d, load_call_back);
    }

    void load_call_back(string p_name, GameObject p_obj)
    {
        // If the container has already been destroyed along with the panel, the loaded object is
        // freed and not attached.
        if (b_partner_3d == null)
        {
            DestroyImmediate(p_obj);
            return;
        }
        // Only one model is kept under b_partner_3d. A result for a model other than the current
        // one is thrown away, and the current one replaces any attached model.
        if (p_name != m_cur_lihui_name)
        {
            DestroyImmediate(p_obj);
            return;
        }
        DesotryRoleLihui();
        LihuiAlphaAnimation ani = p_obj.AddComponent<LihuiAlphaAnimation>();
        Animation anim = GetComponent<Animation>();
        // The model's fade duration is taken from the intro clip's length, so the two run
        // together.
        ani.duration = anim.GetClip("ui_partner_in").length;
        b_partner_3d.gameObject.SetActive(true);
        // The model takes the container's layer and keeps its local transform when it is parented.
        ui_story.set_layer(p_obj, b_partner_3d.gameObject.layer);
        p_obj.transform.SetParent(b_partner_3d.transform, false);
    }

    /// <summary>
    /// Only the first child is destroyed, which relies on load_call_back keeping at most one model
    /// attached.
    /// </summary>
    void DesotryRoleLihui()
    {
        //先删除模型
        if (b_partner_3d.transform.childCount > 0)
        {
            DestroyImmediate(b_partner_3d.transform.GetChild(0).gameObject);
        }
    }

    void SetFaBao()
    {
        PartnerInfo p_partner = PlayerProxy.Instance.GetPartnerInfo(m_choose_partner_id);
        if (p_partner == null)
        {
            return;
        }
        List<int> equip_list = new List<int>();
        List<EquipmentInfo> p_equips = Proxy<BagProxy>.Instance.GetPartnerEquipList(p_partner.id);
        // b_fabao must have at least six children, one per slot, each holding an "an" (dark) child
        // and a "liang" (lit) child.
        for (int i = 0; i < 6; i++)
        {
            b_fabao.transform.GetChild(i).gameObject.SetActive(true);
        }
        if (p_equips == null)
        {
            for (int i = 0; i < 6; i++)
            {
                b_fabao.transform.GetChild(i).Find("an").gameObject.SetActive(true);
                b_fabao.transform.GetChild(i).Find("liang").gameObject.SetActive(false);
            }
            FixedPos(p_partner);
            return;
        }
        for (int i = 0; i < p_equips.Count; i++)
        {
            equip_list.Add(p_equips[i].cfg.Part);
        }
        // Slot i is lit when any equipped item's Part equals i + 1. For parts {1, 4}, slots 0 and
        // 3 are lit and the rest stay dark.
        for (int i = 0; i < 6; i++)
        {
            bool b = equip_list.Contains(i + 1);
            b_fabao.transform.GetChild(i).Find("an").gameObject.SetActive(!b);
            b_fabao.transform.GetChild(i).Find("liang").gameObject.SetActive(b);
        }
        FixedPos(p_partner);
    }

    /// <summary>
    /// Only the y position of the slot row changes, based on the partner's name length: 2
    /// characters give 50, 3 give 30, and any other length gives -5. The x position is kept.
    /// </summary>
    void FixedPos(PartnerInfo p_partner)
    {
        RectTransform rs = b_fabao.transform as RectTransform;
        Vector2 pos = rs.anchoredPosition;
        if (p_partner.cfg.Name.Length == 2)
        {
            pos.y = 50F;
            rs.anchoredPosition = pos;
        }
        else if (p_partner.cfg.Name.Length == 3)
        {
            pos.y = 30;
            rs.anchoredPosition = pos;
        }
        else
        {
            pos.y = -5;
            rs.anchoredPosition = pos;
        }
    }

    void SetGouYu(PartnerInfo p_partner)
    {
        GlobalFunction.SetPartnerStar(b_gou_yu, p_partner);
    }

    void SetLeftList()
    {
    }

    /// <summary>
    /// Re-sorts the list and updates the count. The list is rebuilt only when the warp content
    /// reports that it needs an init for this count; otherwise the visible items are refreshed.
    /// </summary>
    void SetLeftListNew()
    {
        SortPartnerList();
        List<PartnerInfo> p_parners = PlayerProxy.Instance.PlayerInfo.partnerList;
        b_partner_num.text = "{0}".F(p_parners.Count);
        YYUIWarpContent warp = b_ScrollView.GetComponent<YYUIWarpContent>();
        if (warp.isNeedInit(p_parners.Count))
        {
            Utility.RemoveAllChild(b_partner_Grid);
            // The callback captures the shared list itself, so an index maps to whatever partner
            // sits there after the latest in-place sort. The choose marker compares against the
            // selection at the time the callback runs.
            warp.Init(p_parners.Count, (GameObject obj, int index) =>
            {
                partner_item item = obj.GetComponent<partner_item>();
                item.SetItemInfo(p_parners[index]);
                item.b_hb_choose.gameObject.SetActive(m_choose_partner_id == p_parners[index].id);
                item._id = p_parners[index].id;
                Utility.SetButtonEvent(item.b_click.GetComponent<Button>(), OnClickItem);
            });
        }
        else
        {
            warp.ForceReflush();
            warp.RefreshShowItems();
        }

    }
}
