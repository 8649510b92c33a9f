/*
 * Lets the player choose partners for one trial and send the request to enter it. OnRefreshPanel
 * reads the trial config and clears the selection. It then creates two pools and calls
 * SetPanelData, which redraws twelve top slots from m_choose_list and a scrolling list of the
 * player's partners sorted by level, star, quality and id. Clicking a partner in the list adds it
 * if its level is high enough and a slot is free. Clicking a filled top slot removes it, and the
 * auto button fills the free slots; each change calls SetPanelData again. The challenge button
 * checks the selection and energy before it sends the request, and OnDestroy destroys the pools.
 */
using Assets.Game.Proxy.Player;
using PoolManager;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

internal class ui_trial_entry_choose : BaseUIPanel
{
    /// <summary>
    /// One top slot. m_id is the partner id it shows, or 0 when the slot is empty or sealed, and
    /// OnClickTopItem ignores clicks while it is 0.
    /// </summary>
    public class role_item : MonoBehaviour
    {
        public YYRawImage b_icon;
        public YYRawImage b_seal;
        public YYRawImage b_name;
        public Button b_item;
        public long m_id;
    }

    /// <summary>
    /// One cell of the scrolling list. m_id is set by the fill callback in SetPanelData and read by
    /// OnClickBottomItem.
    /// </summary>
    public class partner_item : MonoBehaviour
    {
        public Image b_item;
        public YYRawImage b_icon;
        public Image b_quality;
        public Image b_chuzhan;
        public Transform b_gou_yu;
        public TextMeshProUGUI b_hb_lv;
        public Image b_lv_max;
        public Image b_selectImg;
        public long m_id;
    }

    private Button b_back;
    private TextMeshProUGUI b_title;
    private TextMeshProUGUI b_lv_tips;
    private Button b_auto;
    private TextMeshProUGUI b_cost;
    private Button b_choose_major;
    private Button b_challenge;
    private GridLayoutGroup b_bus1_Grid;
    private GridLayoutGroup b_bus2_Grid;
    private YYUIWarpContent b_ScrollView;
    private GridLayoutGroup b_partner_Grid;
    private partner_item b_t_partner_item;
    private role_item b_t_role_item;

    /// <summary>
    /// Trial id taken from OnRefreshPanel and sent with the enter request.
    /// </summary>
    private int m_info_id;
    /// <summary>
    /// Chosen partner ids in order; the id at index i is drawn in top slot i.
    /// </summary>
    private List<long> m_choose_list;
    /// <summary>
    /// Number of open slots, from Partner_limit_num. Slot indexes at or above it draw a seal.
    /// </summary>
    private int m_can_get_bus;
    private int m_partner_lv_limit;


    public override void SetPanlAttribite()
    {
        PanelName = GetType().ToString();
        IsInStack = true;
        CommonBgType = 1;
    }

    public override void AddComponentEvents()
    {
        Utility.AddButtonEvent(b_back, OnClickBack);
        Utility.AddButtonEvent(b_auto, OnClickAuto);
        Utility.AddButtonEvent(b_challenge, OnClickChallenge);
        Utility.AddButtonEvent(b_choose_major, OnClickMajor);
    }

    /// <summary>
    /// obj is cast to int as the trial id. If no config exists for it, the method returns before
    /// PoolCreate and SetPanelData, and the panel is not filled.
    /// </summary>
    public override void OnRefreshPanel(object obj)
    {
        m_info_id = (int)obj;
        TDStruct.Trial cfgTrial = Singleton<TrialConfig>.instance.GetTrialById(m_info_id);
        if (cfgTrial == null) return;
        // A new list on each refresh, so a selection from an earlier trial is not carried over.
        m_choose_list = new List<long>();

        m_can_get_bus = cfgTrial.Partner_limit_num;


        // Must run before SetPanelData, which despawns and spawns from both pool groups.
        PoolCreate();

        // Swaps the literal "99" in the tip text for the trial's Lv_limit string.
        b_lv_tips.text = b_lv_tips.text.Replace("99", cfgTrial.Lv_limit);
        b_title.text = cfgTrial.Name;
        b_cost.text = cfgTrial.Energy.ToString();

        m_partner_lv_limit = cfgTrial.Partner_limit_lv;

        SetPanelData();
        b_choose_major.gameObject.SetActive(false);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        PoolDelete();
    }

    PoolManager.PoolGroup m_bus1_pool_group;
    PoolManager.PrefabPool m_bus1_pool;
    PoolManager.PoolGroup m_bus2_pool_group;
    PoolManager.PrefabPool m_bus2_pool;
    /// <summary>
    /// Creates the groups "bus1_item" and "bus2_item", each with one PrefabPool of the role_item
    /// template and logging off.
    /// </summary>
    private void PoolCreate()
    {
        m_bus1_pool_group = PoolManager.PoolManager.groups.Create("bus1_item");
        m_bus1_pool = new PoolManager.PrefabPool();
        m_bus1_pool.logMessages = false;
        m_bus1_pool.prefab = b_t_role_item.transform;
        m_bus1_pool_group.CreatePool(m_bus1_pool);

        m_bus2_pool_group = PoolManager.PoolManager.groups.Create("bus2_item");
        m_bus2_pool = new PoolManager.PrefabPool();
        m_bus2_pool.logMessages = false;
        m_bus2_pool.prefab = b_t_role_item.transform;
        m_bus2_pool_group.CreatePool(m_bus2_pool);
    }

    /// <summary>
    /// The null checks cover an OnDestroy after OnRefreshPanel returned before PoolCreate.
    /// </summary>
    private void PoolDelete()
    {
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
        Debug.Log(Singleton<CommonMsgConfig>.instance.GetString(1313));

        AutoRecommend();
    }

    /// <summary>
    /// Checks run in order: an empty selection shows a tip, energy below 5 opens the energy panel,
    /// and fewer partners than m_can_get_bus asks for confirmation first. For example, with a limit
    /// of 4 and 2 chosen, the request is sent only from the box's callback.
    /// </summary>
    private void OnClickChallenge()
    {
        if (m_choose_list.Count <= 0)
        {
            GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(192));
            return;
        }

        if (Proxy<PlayerProxy>.Instance.PlayerInfo.Energy < 5)
        {
            ui_energy.OpenPanel(false);
            return;
        }
        if (m_choose_list.Count < m_can_get_bus)
        {
            GlobalFunction.ShowBox1(Singleton<CommonMsgConfig>.instance.GetString(1003),  2, false, (MsgBoxData p_data) => {
                Debug.Log(Singleton<CommonMsgConfig>.instance.GetString(1314));
                // The callback reads m_choose_list and CurActorId when the box is confirmed, not
                // when it opens.
                Singleton<CTrialManager>.instance.RequestEnter(m_info_id, Proxy<PlayerProxy>.Instance.PlayerInfo.CurActorId, m_choose_list);
            }, null, "确认", "取消", null, true, 0);
        }
        else
        {
            Debug.Log(Singleton<CommonMsgConfig>.instance.GetString(1315));
            Singleton<CTrialManager>.instance.RequestEnter(m_info_id, Proxy<PlayerProxy>.Instance.PlayerInfo.CurActorId, m_choose_list);
        }
    }

    /// <summary>
    /// Lists every actor id, preselects the first actor, and on selection sets CurActorId, which
    /// OnClickChallenge later sends.
    /// </summary>
    private void OnClickMajor()
    {
        ui_role_change.CRoleList role_list = new ui_role_change.CRoleList();
        role_list._ids = new List<int>();
        List<ActorInfo> actors = Proxy<PlayerProxy>.Instance.PlayerInfo.actorList;
        if (actors.Count > 0)
        {
            role_list._choose_id = actors[0].id;
        }
        for (int i = 0; i < actors.Count; i++)
        {
            role_list._ids.Add(actors[i].id);
        }
        role_list._call_back = (int cfgId) => {
            Debug.Log("Major Selected:" + cfgId);
            Proxy<PlayerProxy>.Instance.PlayerInfo.CurActorId = cfgId;
        };
        GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL, new OpenPanelMsg("ui_role_change", true, null, role_list));
    }

    private void OnClickTopItem(Button p_bt)
    {
        if (p_bt == null) return;
        // The button sits under the slot root, so role_item is read from its parent.
        role_item ri = p_bt.transform.parent.GetComponent<role_item>();
        if (ri == null) return;
        if (ri.m_id == 0) return;

        Debug.Log(Singleton<CommonMsgConfig>.instance.GetString(1316) + ri.m_id);

        // Removing an id shifts later ids down one index, so they move up one slot on redraw:
        // [7,9,12] minus 9 gives [7,12], and slot 1 then shows 12.
        if (m_choose_list.Contains(ri.m_id))
        {
            m_choose_list.Remove(ri.m_id);
            SetPanelData();
        }
    }

    private void OnClickBottomItem(Button p_bt)
    {
        if (p_bt == null) return;
        partner_item ri = p_bt.transform.parent.GetComponent<partner_item>();
        if (ri == null) return;
        if (ri.m_id == 0) return;

        PartnerInfo pi = Proxy<PlayerProxy>.Instance.GetPartnerInfo(ri.m_id);
        if (pi == null) return;

        // The level check comes before the full check and the duplicate check. When the list is
        // full, clicking a partner that is already chosen shows the full tip.
        if (pi.Level < m_partner_lv_limit)
        {
            GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(193));
            return;
        }
        if (m_choose_list.Count >= m_can_get_bus)
        {
            GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(194));
            return;
        }

        Debug.Log(Singleton<CommonMsgConfig>.instance.GetString(1317) + ri.m_id);

        // A partner that is already chosen is not removed here; removal goes only through the top
        // slots.
        if (!m_choose_list.Contains(ri.m_id))
        {
            m_choose_list.Add(ri.m_id);
            SetPanelData();
        }
    }

    private void SetPanelData()
    {
        m_bus1_pool_group.DespawnAll();
        // Slot indexes 0 to 7 go to the first grid and 8 to 11 to the second, so SetGridItem sees
        // indexes 0 to 11.
        for (int i = 0; i < 8; i++)
        {
            GameObject go = m_bus1_pool_group.Spawn(b_t_role_item.transform, b_bus1_Grid.transform).gameObject;
            role_item ri = go.GetComponent<role_item>();
            ri.transform.SetParent(b_bus1_Grid.transform, false);
            SetGridItem(ri, i);
        }

        m_bus2_pool_group.DespawnAll();
        for (int i = 0; i < 4; i++)
        {
            GameObject go = m_bus2_pool_group.Spawn(b_t_role_item.transform, b_bus2_Grid.transform).gameObject;
            role_item ri = go.GetComponent<role_item>();
            ri.transform.SetParent(b_bus2_Grid.transform, false);
            SetGridItem(ri, 8+i);
        }

        List<PartnerInfo> tempList = Proxy<PlayerProxy>.Instance.PlayerInfo.partnerList;
        // Sorts the player's partner list in place. The parameters are named (b, a) and each
        // result is a minus b, so the order is descending: higher level first, then star, then
        // quality, then larger id. Level 30 comes before 25, and AutoRecommend depends on this
        // order.
        tempList.Sort((PartnerInfo b, PartnerInfo a) => {
            if(a.Level == b.Level)
            {
                if(a.star == b.star)
                {
                    if (a.cfg.Quality == b.cfg.Quality)
                    {
                        return (int)(a.id - b.id);
                    }
                    else
                    {
                        return a.cfg.Quality - b.cfg.Quality;
                    }
                }
                else
                {
                    return a.star - b.star;
                }
            }
            else
            {
                return a.Level - b.Level;
            }
        });

        YYUIWarpContent n_content = b_ScrollView.GetComponent<YYUIWarpContent>();
        // When Init is needed, old children are cleared and the callback below fills each cell by
        // index. Otherwise RefreshShowItems redraws the cells already built.
        if (n_content.isNeedInit(tempList.Count))
        {
            Utility.RemoveAllChild(b_partner_Grid);
            n_content.Init(tempList.Count, (GameObject obj, int index) => {
                partner_item pi_item = obj.GetComponent<partner_item>();
                int local_index = index;
                GlobalFunction.ChangeSprite(pi_item.b_quality, GlobalFunction.GetHeadQualityBg(tempList[local_index].cfg.Quality), null, false, false, null);

                TDStruct.PartnerSkin partnerSkin = (Singleton<PartnerSkinConfig>.instance.Get(tempList[local_index]._curSkin));
                GlobalFunction.ChangeRawImage(pi_item.b_icon, "headicon/" + partnerSkin.Icon + ".png", delegate (RawImage a)
                {
                    a.gameObject.SetActive(true);
                }, false, false);

                // Marks partners that are in the current selection.
                pi_item.b_chuzhan.gameObject.SetActive(GetInChooseList(tempList[local_index].id));
                GlobalFunction.SetPartnerStar(pi_item.b_gou_yu, tempList[local_index]);
                pi_item.b_hb_lv.text = tempList[local_index].Level.ToString();

                // Level cap for this star count. Below the cap the level number shows; at or above
                // it the max badge shows instead.
                int lvStarLimit = Singleton<PartnerStarLimitLvConfig>.instance.Get(tempList[local_index].star);
                pi_item.b_hb_lv.gameObject.SetActive(tempList[local_index].Level < lvStarLimit);
                pi_item.b_lv_max.gameObject.SetActive(tempList[local_index].Level >= lvStarLimit);
                pi_item.m_id = tempList[index].id;

                Utility.SetButtonEvent(pi_item.b_item.gameObject, OnClickBottomItem);
            }, null, true);
        }
        else
        {
            n_content.RefreshShowItems();
        }

        SetChallengeButtonState();
    }

    /// <summary>
    /// Resets m_id, the seal and the name first, because pooled slots keep state from earlier use.
    /// With a limit of 3 and 1 chosen, slot 0 shows the partner, slots 1 and 2 the placeholder
    /// image, and slots 3 to 11 the seal.
    /// </summary>
    private void SetGridItem(role_item p_item, int p_index)
    {
        p_item.m_id = 0;
        p_item.b_seal.gameObject.SetActive(false);
        p_item.b_name.gameObject.SetActive(false);
        if (p_index <= (m_can_get_bus - 1))
        {
            if (m_choose_list.Count > p_index)
            {
                PartnerInfo pi = Proxy<PlayerProxy>.Instance.GetPartnerInfo(m_choose_list[p_index]);
                if(pi == null)
                {
                    Debug.LogError("partner id error ...");
                    // Returns before the click handler line below, leaving m_id at 0 for this
                    // slot.
                    return;
                }
                p_item.m_id = pi.id;
                TDStruct.PartnerSkin partnerSkin = (Singleton<PartnerSkinConfig>.instance.Get(pi._curSkin));
                GlobalFunction.ChangeRawImage(p_item.b_icon, "lihui/" + partnerSkin.Imagehalf + ".png", delegate (RawImage a)
                {
                    a.gameObject.SetActive(true);
                }, false, false);
                GlobalFunction.ChangeRawImage(p_item.b_name, "rolename/" + pi.cfg.Name_icon + ".png", false, true);
                p_item.b_name.gameObject.SetActive(true);
            }
            else
            {
                GlobalFunction.ChangeRawImage(p_item.b_icon, "lihui/" + "ui_image_change5" + ".png", delegate (RawImage a)
                {
                    a.gameObject.SetActive(true);
                }, false, false);
            }
        }
        else
        {
            GlobalFunction.ChangeRawImage(p_item.b_seal, "lihui/" + "ui_shilianmijing_jiemian_fengyin" + ".png", delegate (RawImage a)
            {
                a.gameObject.SetActive(true);
            }, false, false);
        }
        // Sealed and empty slots also get the handler; their m_id of 0 makes OnClickTopItem return
        // early.
        Utility.SetButtonEvent(p_item.b_item, OnClickTopItem);
    }

    private void AutoRecommend()
    {
        // Fills the remaining free places in list order. SetPanelData must have sorted partnerList
        // first for this to pick the best partners. Partners below the level limit are skipped.
        if (m_choose_list.Count >= m_can_get_bus) return;

        List<PartnerInfo> tempList = Proxy<PlayerProxy>.Instance.PlayerInfo.partnerList;
        for (int i = 0; i < tempList.Count; i++)
        {
            if (GetInChooseList(tempList[i].id)) continue;
            if (tempList[i].Level < m_partner_lv_limit) continue;
            m_choose_list.Add(tempList[i].id);
            // Stops once every open slot is filled.
            if (m_choose_list.Count >= m_can_get_bus)
            {
                break;
            }
        }

        SetPanelData();
    }

    /// <summary>
    /// Grays the button when nothing is chosen; OnClickChallenge still runs its own empty check.
    /// </summary>
    private void SetChallengeButtonState()
    {
        if (m_choose_list.Count <= 0)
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
