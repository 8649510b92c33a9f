/*
 * Lets the player pick partners for a wonderland stage before entering it. The stage id arrives as
 * the panel body and fixes the number of slots and the minimum partner level. Chosen partner ids
 * are kept in m_choose_list in the order picked. Clicking an eligible partner in the scrolling
 * list adds it, clicking a filled top slot removes it, and the auto button fills the remaining
 * slots; each change rebuilds the whole panel through SetPanelData. OnRefreshPanel must run first,
 * because it creates the list and the item pools that the handlers and SetPanelData use.
 */
using System;
using System.Collections.Generic;
using Assets.Game;
using Assets.Game.Proxy;
using Assets.Game.Proxy.Player;
using Game.Wonderland;
using PoolManager;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Image = UnityEngine.UI.Image;
using Object = UnityEngine.Object;

class ui_wonder_entry_choose : BaseUIPanel
{
    public class role_item : MonoBehaviour
    {
        public YYRawImage b_icon;
        public YYRawImage b_seal;
        public YYRawImage b_name;
        public Button b_item;

        /// <summary>
        /// Id of the partner shown in this slot; 0 marks an empty or sealed slot, and clicks on
        /// such slots are ignored.
        /// </summary>
        public long m_id; // partner id
    }

    public class partner_item : MonoBehaviour
    {
        public YYRawImage b_icon;
        public Image b_quality;
        public Image b_chuzhan;
        public Transform b_gou_yu;
        public TextMeshProUGUI b_hb_lv;
        public Image b_lv_max;
        public Button b_bg;
        public Image b_selectImg;

        public long m_id;
    }

    #region UI Components

    private Button        b_back;
    private TextMeshProUGUI       b_title;
    private TextMeshProUGUI       b_lv_tips;
    private Button        b_auto;
    private Button        b_challenge;
    private GridLayoutGroup         b_bus1_Grid;
    private YYUIWarpContent         b_ScrollView;
    private GridLayoutGroup         b_partner_Grid;

    private role_item       b_t_role_item;
    private partner_item    b_t_partner_item;

    #endregion

    private int             m_info_id = 0;

    /// <summary>
    /// Chosen partner ids in pick order. Slot i of the top row shows element i, and both add paths
    /// stop adding once the count reaches m_can_get_bus.
    /// </summary>
    private List<long> m_choose_list;

    private int m_can_get_bus;
    private int m_partner_lv_limit;

    PoolGroup m_bus1_pool_group;
    PrefabPool m_bus1_pool;

    PoolGroup m_bus2_pool_group;
    PrefabPool m_bus2_pool;

    public override void SetPanlAttribite()
    {
        PanelName = base.GetType().ToString();
        IsInStack = true;
        CommonBgType = CommonBackgroundType.BLUE;
    }

    public override void AddComponentEvents()
    {
        Utility.AddButtonEvent(b_back, OnClickBack);
        Utility.AddButtonEvent(b_auto, OnClickAuto);
        Utility.AddButtonEvent(b_challenge, OnClickChallenge);
    }

    public override void OnRefreshPanel(System.Object obj)
    {
        // The body must be a boxed int. A missing config returns before the list and the pools are
        // created.
        m_info_id = (int)obj;
        TDStruct.Wonderland cfg = Singleton<WonderlandConfig>.instance.Get(m_info_id);
        if (cfg == null) return;
        m_choose_list = new List<long>();
        m_can_get_bus = cfg.Partner_limit_num;

        PoolCreate();

        b_lv_tips.text = cfg.Partner_limit_lv.ToString();
        b_title.text = cfg.Name;

        m_partner_lv_limit = cfg.Partner_limit_lv;
        SetPanelData();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        PoolDelete();
    }

    private void PoolCreate()
    {
        // Creates the pool groups that SetPanelData spawns top slots from; PoolDelete destroys
        // both groups when the panel is destroyed.
        m_bus1_pool_group = PoolManager.PoolManager.groups.Create("bus1_item");
        m_bus1_pool = new PrefabPool();
        m_bus1_pool.logMessages = false;
        m_bus1_pool.prefab = b_t_role_item.transform;
        m_bus1_pool_group.CreatePool(m_bus1_pool);

        m_bus2_pool_group = PoolManager.PoolManager.groups.Create("bus2_item");
        m_bus2_pool = new PrefabPool();
        m_bus2_pool.logMessages = false;
        m_bus2_pool.prefab = b_t_role_item.transform;
        m_bus2_pool_group.CreatePool(m_bus2_pool);
    }

    private void PoolDelete()
    {
        // The null checks cover a panel destroyed after OnRefreshPanel returned early on a missing
        // config.
        if (m_bus1_pool_group != null)
        {
            m_bus1_pool_group.Destroy();
        }
        if (m_bus2_pool_group != null)
        {
            m_bus2_pool_group.Destroy();
        }
    }

    private void OnClickBack()
    {
        Singleton<ViewControl>.instance.DoBack();
    }

    private void OnClickAuto()
    {
        Debug.Log(Singleton<CommonMsgConfig>.instance.GetString(1334));
        AutoRecommend();
    }

    private void OnClickChallenge()
    {
        Debug.Log(Singleton<CommonMsgConfig>.instance.GetString(1335));
        if (m_choose_list.Count == 0)
        {
            GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(207));
            return;
        }
        // Choosing fewer partners than there are slots asks for confirmation first: with 3 slots
        // and 2 chosen, entry is requested only from the message box callback.
        if (m_choose_list.Count < m_can_get_bus)
        {
            GlobalFunction.ShowBox1(Singleton<CommonMsgConfig>.instance.GetString(1028), 2, false, delegate (MsgBoxData a) {
                Debug.Log(Singleton<CommonMsgConfig>.instance.GetString(1336));

                WonderlandManager.RequestEnterWonderland(m_info_id, m_choose_list);
            });
            return;
        }

        WonderlandManager.RequestEnterWonderland(m_info_id, m_choose_list);
    }

    private void OnClickMajor()
    {
        var arg = new ui_role_change.CRoleList();
        arg._ids = new List<int>();
        var list = Proxy<PlayerProxy>.Instance.PlayerInfo.actorList;
        if (list.Count > 0)
        {
            arg._choose_id = list[0].id;
        }
        for (int i = 0; i < list.Count; i++)
        {
            arg._ids.Add((int)list[i].id);
        }
        arg._call_back = cfgId =>
        {
            Debug.Log("Major Selected:" + cfgId);
            Proxy<PlayerProxy>.Instance.PlayerInfo.CurActorId = cfgId;
        };

        GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL, new OpenPanelMsg("ui_role_change", true, null, arg));

    }

    private void OnClickTopItem(Button p_bt)
    {
        if (p_bt == null)
        {
            return;
        }
        // The clickable button is a child of the role item, so the item is looked up on the
        // parent.
        role_item ri = p_bt.transform.parent.GetComponent<role_item>();

        if (ri == null)
        {
            return;
        }
        if (ri.m_id == 0)
        {
            return;
        }
        Debug.Log(Singleton<CommonMsgConfig>.instance.GetString(1337) + ri.m_id);
        // Removing a pick shifts later picks one slot left, since slots are filled by list index
        // on rebuild.
        if (m_choose_list.Contains(ri.m_id))
        {
            m_choose_list.Remove(ri.m_id);
            SetPanelData();
        }
    }

    private void OnClickBottomItem(Button p_bt)
    {
        if (p_bt == null)
        {
            return;
        }

        partner_item pi = p_bt.transform.GetComponent<partner_item>();
        if (pi == null)
        {
            return;
        }
        if (pi.m_id == 0)
        {
            return;
        }
        PartnerInfo p_info = Proxy<PlayerProxy>.Instance.GetPartnerInfo(pi.m_id);
        if (p_info == null) { return; }

        // Repeats the level filter used when building the list, this time against the player's
        // current partner info.
        if (p_info.Level < m_partner_lv_limit)
        {
            GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(208));
            return;
        }

        // The capacity check comes before the duplicate check, so when every slot is full any
        // click only shows the full tip. Otherwise, clicking a partner already chosen changes
        // nothing.
        if (m_choose_list.Count >= m_can_get_bus)
        {
            GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(209));
            return;
        }
        Debug.Log(Singleton<CommonMsgConfig>.instance.GetString(1338) + pi.m_id);
        if (!m_choose_list.Contains(pi.m_id))
        {
            m_choose_list.Add(pi.m_id);
            SetPanelData();
        }
    }

    private void SetPanelData()
    {
        TDStruct.Wonderland data = Singleton<WonderlandConfig>.instance.Get(m_info_id);

        if (data == null) { return; }

        // Top slots are returned to the pool and respawned on every rebuild rather than updated in
        // place.
        m_bus1_pool_group.DespawnAll();

        for (int i = 0; i < data.Partner_limit_num; i++)
        {
            role_item target = m_bus1_pool_group.Spawn(b_t_role_item.transform, b_bus1_Grid.transform).GetComponent<role_item>();
            target.transform.SetParent(b_bus1_Grid.transform, false);

            SetGridItem(target, i);
        }


        var _info_list = new List<PartnerInfo>();

        for (int i = 0; i < Proxy<PlayerProxy>.Instance.PlayerInfo.partnerList.Count; i++)
        {
            var item = Proxy<PlayerProxy>.Instance.PlayerInfo.partnerList[i];
            if (item.Level < m_partner_lv_limit)
                continue;

            _info_list.Add(item);
        }

        // The comparator's parameters are swapped, so the order is descending: higher level first,
        // then higher star, then higher quality, then larger id. For example, a first partner at
        // level 30 and a second at level 20 give 20 - 30 = -10, which puts the level-30 partner
        // first.
        _info_list.Sort((b, a) =>
        {
            if (a.Level == b.Level)
            {
                if (a.star == b.star)
                {
                    if (a.cfg.Quality == b.cfg.Quality)
                    {
                        return (int)(a.id - b.id);
                    }
                    return a.cfg.Quality - b.cfg.Quality;
                }
                return a.star - b.star;
            }
            return a.Level - b.Level;
        });

        {
            partner_item item = null;
            var v = b_ScrollView.GetComponent<YYUIWarpContent>();
            // When the scroll view reports that it needs initialising for this count, its old
            // children are removed and Init gets a callback that fills one partner_item per index.
            // Otherwise the view is only refreshed.
            if (v.isNeedInit(_info_list.Count))
            {
                Utility.RemoveAllChild(b_partner_Grid);
                v.Init(_info_list.Count, delegate (GameObject obj, int index) {
                    item = obj.GetComponent<partner_item>();
                    int count = index;

                    GlobalFunction.ChangeSprite(item.b_quality, GlobalFunction.GetHeadQualityBg(_info_list[count].cfg.Quality), null);

                    var skin = Singleton<PartnerSkinConfig>.instance.Get(_info_list[count]._curSkin);
                    GlobalFunction.ChangeRawImage(item.b_icon as RawImage, "headicon/" + skin.Icon + ".png", (a) =>
                    {
                        a.gameObject.SetActive(true);
                    }, false, false);
                    // The chuzhan image marks partners that are already in the choice list.
                    item.b_chuzhan.gameObject.SetActive(GetInChooseList(_info_list[count].id));
                    GlobalFunction.SetPartnerStar(item.b_gou_yu, _info_list[count]);
                    var limit_lv = Singleton<PartnerStarLimitLvConfig>.instance.Get(_info_list[count].star);
                    // The level text shows until the partner reaches the level limit for its star
                    // count, and then the max badge replaces it; with a limit of 40, level 40
                    // shows the badge.
                    item.b_hb_lv.gameObject.SetActive(_info_list[count].Level < limit_lv);
                    item.b_lv_max.gameObject.SetActive(_info_list[count].Level >= limit_lv);
                    item.b_hb_lv.text = _info_list[count].Level.ToString();
                    item.m_id = _info_list[index].id;

                    Utility.SetButtonEvent(item.gameObject, OnClickBottomItem);
                }, null, true);
            }
            else
            {
                v.ForceReflush();
                v.RefreshShowItems();
            }
        }

        SetChallengeButtonState();
    }

    private void SetGridItem(role_item p_item, int p_index)
    {
        p_item.m_id = 0;
        p_item.b_seal.gameObject.SetActive(false);
        p_item.b_name.gameObject.SetActive(false);

        // Slots within capacity show the chosen partner's half portrait and name image, or a
        // placeholder portrait if not yet filled. Slots beyond capacity show the seal image.
        if (p_index <= m_can_get_bus - 1)
        {
            if (m_choose_list.Count > p_index)
            {
                // If an id is no longer found among the player's partners, an error is logged and
                // the method returns before the slot's button event is set.
                PartnerInfo info = Proxy<PlayerProxy>.Instance.GetPartnerInfo(m_choose_list[p_index]);
                if (info == null)
                {
                    Debug.LogError("partner id error ...");
                    return;
                }
                p_item.m_id = info.id;

                var skin = Singleton<PartnerSkinConfig>.instance.Get(info._curSkin);
                GlobalFunction.ChangeRawImage(p_item.b_icon as RawImage, "lihui/" + skin.Imagehalf + ".png", (a) =>
                {
                    a.gameObject.SetActive(true);
                }, false, false);

                GlobalFunction.ChangeRawImage(p_item.b_name as RawImage, string.Format("rolename/{0}.png", info.cfg.Name_icon), false, true);
                p_item.b_name.gameObject.SetActive(true);
            }
            else
            {
                GlobalFunction.ChangeRawImage(p_item.b_icon as RawImage, "lihui/" + "ui_image_change5" + ".png", (a) =>
                {
                    a.gameObject.SetActive(true);
                }, false, false);
            }
        }
        else
        {
            GlobalFunction.ChangeRawImage(p_item.b_seal as RawImage, "lihui/" + "ui_shilianmijing_jiemian_fengyin" + ".png", (a) =>
            {
                a.gameObject.SetActive(true);
            }, false, false);
        }

        Utility.SetButtonEvent(p_item.b_item, OnClickTopItem);
    }

    private void AutoRecommend()
    {
        if (m_choose_list.Count >= m_can_get_bus)
        {
            return;
        }
        // Walks the player's partner list in its stored order, not the sorted display order. It
        // adds unchosen partners that meet the level limit until the slots are full, so with 3
        // slots and 1 chosen, at most 2 are added.
        var temp_list = Proxy<PlayerProxy>.Instance.PlayerInfo.partnerList;
        for (int i = 0; i < temp_list.Count; i++)
        {
            if (GetInChooseList(temp_list[i].id))
            {
                continue;
            }
            if (temp_list[i].Level < m_partner_lv_limit)
            {
                continue;
            }
            m_choose_list.Add(temp_list[i].id);
            if (m_choose_list.Count >= m_can_get_bus)
            {
                break;
            }
        }
        SetPanelData();
    }

    private void SetChallengeButtonState()
    {
        // An empty choice grays the challenge button; OnClickChallenge separately answers that
        // case with a tip.
        if (m_choose_list.Count == 0)
        {
            GlobalFunction.SetImgToGray(b_challenge.image);
        }
        else
        {
            GlobalFunction.SetImgGrayToNormal(b_challenge.image);
        }
    }

    private bool GetInChooseList(long p_id)
    {
        // A linear membership test over the chosen ids, with the same result as
        // m_choose_list.Contains.
        for (int i = 0; i < m_choose_list.Count; i++)
        {
            if (m_choose_list[i] == p_id)
            {
                return true;
            }
        }
        return false;
    }
}
