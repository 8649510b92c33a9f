/*
 * Drives the trial mode's main screen. It shows the floor, exploration percent, charm count, score
 * and its icon, recovery potion count and active blessings, and it lets the player open a list of
 * the lead character and partners to spend a potion healing one of them. Opening the panel builds
 * two prefab pools (partner cells and buff cells), fills the labels from the CTrialManager
 * singleton and opens a companion panel; destroying it tears down the pools, kills the heal tween
 * and closes that panel. After that, registered notifications redraw parts of the screen, while
 * button callbacks send exit and heal requests through CTrialManager.
 */
using DG.Tweening;
using PoolManager;
using System.Collections.Generic;
using TDStruct;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Rendering;
using UnityEngine.UI;

/// <summary>
/// 试炼主界面
/// </summary>
class ui_trial_main : BaseUIPanel
{
    #region UI组件

    /// <summary>
    /// Shows the count of the "qifengfu" reward, or "0" when there is none; also exposed through
    /// qifengfuNum.
    /// </summary>
    private TextMeshProUGUI b_fengyingfu_num;

    /// <summary>
    /// Icon of the current trial's score type, loaded from item/&lt;Score_icon&gt;.png.
    /// </summary>
    private YYRawImage b_point_icon;

    /// <summary>
    /// Shows m_iScoreBase from the settlement info; also exposed through crystalNum.
    /// </summary>
    private TextMeshProUGUI b_crystal_num;

    private TextMeshProUGUI b_chapter;

    /// <summary>
    /// Progress bar whose fillAmount is the rounded percent divided by 100, clamped to 0..1.
    /// </summary>
    private Image b_jindu_progress;

    /// <summary>
    /// Rounded exploration percent as text, without clamping.
    /// </summary>
    private TextMeshProUGUI b_jindu;

    /// <summary>
    /// Current floor index as text.
    /// </summary>
    private TextMeshProUGUI b_ceng;

    private Button b_quit;

    private Transform b_bottom_left;

    /// <summary>
    /// Auto, explore and change buttons; SetAuto and SetExplore swap which of them are visible.
    /// </summary>
    private Button b_auto;

    private Button b_change;

    private Transform b_bottom_right;

    private Transform b_right_yao;

    /// <summary>
    /// Opens the partner choose popup, but only while at least one potion is held.
    /// </summary>
    private Button b_btn_yao;

    /// <summary>
    /// Recovery potion count, kept current by SetRecover.
    /// </summary>
    private TextMeshProUGUI b_num;

    /// <summary>
    /// Parent for the spawned buff cells.
    /// </summary>
    private GridLayoutGroup b_buff_Grid;

    /// <summary>
    /// Mirrors CTrialManager.LockGroup; OnClickLock writes it back and may force it off.
    /// </summary>
    private Toggle b_lock_partner;

    /// <summary>
    /// Popup holding the partner grid; it is hidden each time the panel refreshes.
    /// </summary>
    private Transform b_choose;

    private TextMeshProUGUI b_hui_fu;

    /// <summary>
    /// Parent of the partner cells; OnAddHp scans its children for the healed unit.
    /// </summary>
    private GridLayoutGroup b_partner_Grid;

    private Button b_close_cloose;

    private Button b_explore;

    /// <summary>
    /// Template cells used as the prefabs of the two pools.
    /// </summary>
    private buff_item b_t_buff_item;

    private partner_item b_t_partner_item;

    /// <summary>
    /// Tween from the latest heal animation, killed in OnDestroy.
    /// </summary>
    private Tween tweener;

    /// <summary>
    /// Partner cell pool group and its pool, created in PoolCreate and destroyed in PoolDelete.
    /// </summary>
    PoolGroup m_partner_pool_group;
    PrefabPool m_partner_pool;

    /// <summary>
    /// Buff cell pool group and its pool, handled the same way.
    /// </summary>
    PoolGroup m_buff_pool_group;
    PrefabPool m_buff_pool;
    #endregion

    public TextMeshProUGUI crystalNum
    {
        get
        {
            return b_crystal_num;
        }
    }

    public TextMeshProUGUI qifengfuNum
    {
        get
        {
            return b_fengyingfu_num;
        }
    }


    /// <summary>
    /// Exposes the potion container transform to code outside the panel.
    /// </summary>
    public Transform right_yao
    {
        get
        {
            return b_right_yao;
        }
    }
    /// <summary>
    /// 注册通知及处理函数
    /// </summary>
    public override void RegNotifacationAndHandler()
    {
        // Main UI refresh reloads every label, while each of the other IDs redraws one area:
        // progress, heal animation, blessings, lock toggle or potion count.
        this.RegNotifacationAndHandler(ENotificationIDs.trial_refresh_main_ui, OnRefreshTrialMainUI);
        this.RegNotifacationAndHandler(ENotificationIDs.trial_refresh_progress, OnRefreshTrialProgress);
        this.RegNotifacationAndHandler(ENotificationIDs.trial_add_hp, OnAddHp);
        this.RegNotifacationAndHandler(ENotificationIDs.trial_refresh_buff, OnRefreshBuff);
        this.RegNotifacationAndHandler(ENotificationIDs.trial_battle_fail, OnBattleFail);
        this.RegNotifacationAndHandler(ENotificationIDs.trial_refresh_recover, OnRefreshRecover);
    }
    /// <summary>
    /// 设置面板属性
    /// </summary>
    public override void SetPanlAttribite()
    {
        // The panel is named after its runtime type, which is "ui_trial_main".
        PanelName = this.GetType().ToString();
        mPanelType = PanelType.e_main;
    }
    /// <summary>
    /// 添加组件事件监听
    /// </summary>
    public override void AddComponentEvents()
    {
        // Quit asks for confirmation first; auto and explore only swap button visibility.
        Utility.AddButtonEvent(b_quit, OnClickQuit);
        Utility.AddButtonEvent(b_auto, OnClickAuto);
        Utility.AddButtonEvent(b_explore, OnClickExplore);
        Utility.AddButtonEvent(b_change, OnClickChange);

        Utility.AddButtonEvent(b_close_cloose, OnClickCloseAddHp);

        Utility.AddButtonEvent(b_btn_yao, OnClickYao);

        // The toggle handler receives the toggle itself so it can switch it back off when locking
        // is not allowed.
        Utility.AddToggleEvent(b_lock_partner, OnClickLock);

      
    }
    public override void OnRefreshPanel(object obj)
    {
        // Pools must exist before OnRefreshBuff or CreatePartnerList run, because both spawn from
        // them.
        PoolCreate();

        // OnRefreshData leaves the buff grid alone; it is filled only when trial_refresh_buff
        // arrives.
        this.OnRefreshData();
        // Starts with only the auto button visible.
        SetAuto();
        b_choose.gameObject.SetActive(false);
        // The companion panel stays open for as long as this one and is closed in OnDestroy.
        GlobalFunction.OpenPanel("ui_pvefangwei");
    }
    public override void OnDestroy()
    {
        base.OnDestroy();

        // Each pool group is null-checked in PoolDelete, so destroying the panel before PoolCreate
        // ran does not fail there.
        this.PoolDelete();

        // Stops a running heal animation so it no longer writes to the bar's fillAmount.
        if (tweener != null)
        {
            tweener.Kill();
        }
        GlobalFunction.ClosePanel("ui_pvefangwei");
    }
    #region 数据刷新
    private void OnRefreshData()
    {
        // Null is passed because the handler does not read the notification.
        this.OnRefreshTrialProgress(null);

        // 刷新 层
        this.b_ceng.text = Singleton<CTrialManager>.instance.CurrentFloorIndex.ToString();

        // A missing "qifengfu" entry shows "0" rather than leaving the old text.
        CTrialPackage.CReward reward = Singleton<CTrialManager>.instance.Package.GetReward("qifengfu");
        if (reward != null)
        {
            this.b_fengyingfu_num.text = reward.m_iNum.ToString();
        }
        else
        {
            this.b_fengyingfu_num.text = "0";
        }

        // 刷新 积分图标
        Trial trial = Singleton<TrialConfig>.instance.GetTrialById(Singleton<CTrialManager>.instance.CurrentTrialID);
        // If either the trial or its score config is missing, the icon keeps its previous image.
        if (trial != null)
        {
            Score score = Singleton<ScoreConfig>.instance.GetData((int)trial.Score_type);
            if (score != null)
            {
                GlobalFunction.ChangeRawImage(this.b_point_icon, string.Format("item/{0}.png", score.Score_icon));
            }
        }

        // 刷新 当前局获得积分
        CTrialManager.CSettlementInfo info = Singleton<CTrialManager>.instance.GetSettlementInfo();
        this.b_crystal_num.text = info.m_iScoreBase.ToString();

        // SetRecover is shared with the recover notification and OnAddHp so the potion count is
        // written in one place.
        SetRecover();

        Trial tarial= Singleton<TrialConfig>.instance.GetTrialById(Singleton<CTrialManager>.instance.CurrentTrialID);
        if (tarial!=null)
        {
            // The chapter label keeps its old text when the trial config is not found.
            b_chapter.text = tarial.Name;
        }
    }
    /// <summary>
    /// Full redraw of every label; the buff grid and partner list are not touched.
    /// </summary>
    private void OnRefreshTrialMainUI(INotification notification)
    {
        this.OnRefreshData();
    }

    private void OnRefreshTrialProgress(INotification notification)
    {
        // CurrentFloorExplorePer is a fraction. For example, 0.376 becomes 37.6 + 0.5 = 38.1,
        // which floors to 38, while 0.374 becomes 37.9, which floors to 37.
        int progress = Mathf.FloorToInt(Singleton<CTrialManager>.instance.CurrentFloorExplorePer * 100 + 0.5f);  // 四舍五入

        this.b_jindu.text = progress.ToString();
        // With a progress of 38 the bar fills to 0.38; a value above 100 still shows its number
        // but the bar stops at full.
        this.b_jindu_progress.fillAmount = Mathf.Clamp01((float)progress / 100);
    }


    private void OnRefreshBuff(INotification notification)
    {
        // Every buff cell is despawned first, so the grid is rebuilt from scratch on each
        // notification.
        m_buff_pool_group.DespawnAll();
        int blessingsCount = Singleton<CTrialManager>.instance.Package.BlessingIDs.Count;
     

       // Zero IDs are skipped, but the slot index is kept. For example, BlessingIDs {5, 0, 7}
       // spawns two cells initialised with 0 and 2, each reading its own slot.
       for (int i=0; i<blessingsCount; ++i)
        {
            if (Singleton<CTrialManager>.instance.Package.BlessingIDs[i] != 0)
            {
                buff_item item = m_buff_pool_group.Spawn(b_t_buff_item.transform, b_buff_Grid.transform).GetComponent<buff_item>();
                item.Init(i);
                
            }
           
        }
    }

    private void OnRefreshRecover(INotification notification)
    {
        this.SetRecover();
    }


    /// <summary>
    /// Handles the reply to RequestUseRecover; msg.id is matched against either a cell's lead id or
    /// its partner id. The bar value shown before the heal is read first, because CreatePartnerList
    /// resets every bar to the current HP. The bar is then set back to that value and tweened up to
    /// the new value.
    /// </summary>
    private void OnAddHp(INotification notification)
    {
        NetProtocal.s2c_trial_use_recover msg = notification.Body as NetProtocal.s2c_trial_use_recover;

        Transform tmp = b_partner_Grid.transform;
        float curFillAmount = 0;
        for (int i = 0; i < tmp.childCount; i++)
        {
            partner_item partnerItem = tmp.GetChild(i).GetComponent<partner_item>();
            // Inactive children are skipped, so only cells currently shown are read. If nothing
            // matches, curFillAmount stays 0 and the bar animates up from empty.
            if (partnerItem.gameObject.activeSelf)
            {
                if (msg.id == partnerItem.m_major_id || msg.id == partnerItem.m_partner_id)
                {
                    curFillAmount = partnerItem.b_hp.fillAmount;
                    break;
                }
            }
        }
        // The rebuild writes the new HP into each bar, which is why the old value had to be read
        // above.
        var list = CreatePartnerList();
        partner_item info = list.Find(item => msg.id == item.m_major_id || msg.id == item.m_partner_id);

        Transform yao = info.transform.Find("Image/e_ui_kaipai_xuetiao");
        Transform guang = info.transform.Find("e_ui_kaipai_jiaxue");
        // Both heal effects are sorted one order above the panel's canvas so they draw over it.
        int sorder = this.GetComponent<Canvas>().sortingOrder + 1;
        yao.GetComponent<SortingGroup>().sortingOrder = sorder;
        guang.GetComponent<SortingGroup>().sortingOrder = sorder;
        yao.gameObject.SetActive(true);
        guang.gameObject.SetActive(true);

        Assets.Game.Proxy.Player.BaseAttribInfo baseInfo;
        // A positive m_major_id marks the lead cell, whose stats come from actor info; partner
        // cells carry 0 there.
        if (info.m_major_id > 0)
        {
            baseInfo = Proxy<PlayerProxy>.Instance.GetActorInfo(info.m_major_id);
        }
        else
        {
            baseInfo = Proxy<PlayerProxy>.Instance.GetPartnerInfo(info.m_partner_id);
        }
        if (baseInfo == null)
        {
            return;
        }

        // The bar is reset to the value read before the rebuild so the tween shows the gain, for
        // example rising from 0.4 to 0.7 over one second.
        info.b_hp.fillAmount = curFillAmount;
        tweener = DOTween.To(() => info.b_hp.fillAmount, value =>
        {
            info.b_hp.fillAmount = value;
        }, (float)(baseInfo.curHp / baseInfo.hp), 1);

        // The potion count has dropped, so it is redrawn.
        this.SetRecover();
    }

    private void OnBattleFail(INotification noti)
    {
        // A failed battle clears the lock toggle.
        b_lock_partner.isOn = false;
    }
    #endregion

    /// <summary>
    /// Writes the "recover" reward count, or "0" when there is no entry.
    /// </summary>
    private void SetRecover()
    {
        //刷新 恢复药水
        CTrialPackage.CReward rewardRecover = Singleton<CTrialManager>.instance.Package.GetReward("recover");
        if (rewardRecover != null)
        {
            b_num.text = rewardRecover.m_iNum.ToString();
        }
        else
        {
           b_num.text = "0";
        }
    }

    #region 按钮回调
    private void PoolCreate()
    {
        // Each pool group holds one PrefabPool whose prefab is the template cell, with pool
        // logging turned off.
        this.m_partner_pool_group = PoolManager.PoolManager.groups.Create("partner_item");
        this.m_partner_pool = new PrefabPool();
        this.m_partner_pool.logMessages = false;
        this.m_partner_pool.prefab = this.b_t_partner_item.transform;
        this.m_partner_pool_group.CreatePool(this.m_partner_pool);



        this.m_buff_pool_group = PoolManager.PoolManager.groups.Create("buff_item");
        this.m_buff_pool = new PrefabPool();
        this.m_buff_pool.logMessages = false;
        this.m_buff_pool.prefab = this.b_t_buff_item.transform;
        this.m_buff_pool_group.CreatePool(this.m_buff_pool);
    }

    private void PoolDelete()
    {
        if (this.m_partner_pool_group != null)
        {
            this.m_partner_pool_group.Destroy();
        }

        if(this.m_buff_pool_group !=null)
        {
            this.m_buff_pool_group.Destroy();
        }
    }

    /// <summary>
    /// Without a potion, tip 1319 is shown and the popup stays closed; otherwise the popup opens
    /// and the list is rebuilt.
    /// </summary>
    private void OnClickYao()
    {
        if (!CheckRecover())
        {
            GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(1319));
            return;
        }
        b_choose.gameObject.SetActive(true);
        CreatePartnerList();
    }

    private void OnClickQuit()
    {
        UnityEngine.Debug.Log(Singleton<CommonMsgConfig>.instance.GetString(1320));
        // The exit request is sent only from the dialog's callback.
        GlobalFunction.ShowBox1(Singleton<CommonMsgConfig>.instance.GetString(10003), 2, false, data =>
        {
            Singleton<CTrialManager>.instance.RequestExit();
        });
    }

    /// <summary>
    /// The clicked button is a direct child of the cell. If the cell's heal option is already
    /// showing, the click only hides it. Otherwise the grid is rebuilt, which hides the option on
    /// every cell, and the option is then shown on the clicked item.
    /// </summary>
    private void OnClickPartnerItem(Button p_bt)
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

        UnityEngine.Debug.Log(Singleton<CommonMsgConfig>.instance.GetString(1321) + item.m_partner_id);

        if (item.b_add_hp.gameObject.activeSelf)
        {
            item.b_add_hp.gameObject.SetActive(false);
            return;
        }

        CreatePartnerList();
        item.b_add_hp.gameObject.SetActive(true);
    }

    /// <summary>
    /// The add button sits two levels below the cell. For the lead (m_major_id nonzero) or a
    /// partner, checks run in order: missing info returns silently, zero HP shows tip 195, full HP
    /// shows tip 196, and no potion shows tip 197. Only then is the heal requested. The bar updates
    /// later, when trial_add_hp arrives.
    /// </summary>
    private void OnClickAddHpItem(Button p_bt)
    {
        if (p_bt == null)
        {
            return;
        }

        partner_item item = p_bt.transform.parent.parent.GetComponent<partner_item>();
        if (item == null)
        {
            return;
        }

        string emptyTip = Singleton<CommonMsgConfig>.instance.GetString(195);
        string fullTip = Singleton<CommonMsgConfig>.instance.GetString(196);
        string missTip = Singleton<CommonMsgConfig>.instance.GetString(197);
        if (item.m_major_id == 0)
        {
            var info = Proxy<PlayerProxy>.Instance.GetPartnerInfo(item.m_partner_id);
            if (info == null)
            {
                return;
            }
            if (info.curHp <= 0)
            {
                GlobalFunction.ShowTipsWords(emptyTip);
                return;
            }
            else if (info.curHp == info.hp)
            {
                GlobalFunction.ShowTipsWords(fullTip);
                return;
            }
            else if (!CheckRecover())
            {
                GlobalFunction.ShowTipsWords(missTip);
                return;
            }
            else
            {
                Singleton<CTrialManager>.instance.RequestUseRecover(item.m_partner_id);
            }
        }
        else
        {
            var info = Proxy<PlayerProxy>.Instance.GetActorInfo(item.m_major_id);
            if (info == null)
            {
                return;
            }
            if (info.curHp <= 0)
            {
                GlobalFunction.ShowTipsWords(emptyTip);
                return;
            }
            else if (info.curHp == info.hp)
            {
                GlobalFunction.ShowTipsWords(fullTip);
                return;
            }
            else if (!CheckRecover())
            {
                GlobalFunction.ShowTipsWords(missTip);
                return;
            }
            else
            {
                Singleton<CTrialManager>.instance.RequestUseRecover(item.m_major_id);
            }
        }
    }
    /// <summary>
    /// Clicking auto shows the explore and change buttons in its place.
    /// </summary>
    private void OnClickAuto()
    {
        SetExplore();
    }
    /// <summary>
    /// Clicking explore returns to showing only the auto button.
    /// </summary>
    private void OnClickExplore()
    {
        SetAuto();
    }

    /// <summary>
    /// Change only writes a log line.
    /// </summary>
    private void OnClickChange()
    {
        UnityEngine.Debug.Log(Singleton<CommonMsgConfig>.instance.GetString(1322));
    }

    private void OnClickCloseAddHp()
    {
        b_choose.gameObject.SetActive(false);
    }

    /// <summary>
    /// LockGroup values -1 and -2 each show their own tip and force the toggle back off. Otherwise
    /// the manager gets 1 when the toggle is on and 0 when it is off.
    /// </summary>
    private void OnClickLock(Toggle toggle, bool isOn)
    {
        if (Singleton<CTrialManager>.instance.LockGroup == -1)
        {
            GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(1323));
            toggle.isOn = false;
            return;

        }
        else if (Singleton<CTrialManager>.instance.LockGroup == -2)
        {
            GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(1324));
            toggle.isOn = false;
            return;
        }


        if (isOn)
        {
            Singleton<CTrialManager>.instance.LockGroup = 1;
        }
        else
        {
            Singleton<CTrialManager>.instance.LockGroup = 0;
        }


    }
    #endregion

    /// <summary>
    /// Despawns every partner cell, then spawns the lead cell when CurActorId is nonzero and its
    /// info exists, followed by one cell per trial partner. Living partners come before dead or
    /// missing ones. The cells are returned in that order. A partner whose info is null still gets
    /// a cell and a list entry, but none of its fields are written.
    /// </summary>
    private List<partner_item> CreatePartnerList()
    {
        m_partner_pool_group.DespawnAll();
        List<partner_item> ret = new List<partner_item>();

        var playerInfo = Proxy<PlayerProxy>.Instance.PlayerInfo.CurActorInfo;
        if (Proxy<PlayerProxy>.Instance.PlayerInfo.CurActorId != 0 && playerInfo != null)
        {
            // 主角
            partner_item cell = m_partner_pool_group.Spawn(b_t_partner_item.transform, b_partner_Grid.transform).GetComponent<partner_item>();
            // Passing false keeps the prefab's local layout values instead of preserving its world
            // position.
            cell.transform.SetParent(b_partner_Grid.transform, false);
            // Moving the cell to the first sibling keeps the lead at the top of the grid.
            cell.transform.SetAsFirstSibling(); // 排在顶部
            // The lead always uses the quality 1 background and frame.
            GlobalFunction.ChangeSprite(cell.b_hb_bg, GlobalFunction.GetQualityBg(1), null, false, true);
            GlobalFunction.ChangeSprite(cell.b_hb_biankuang, GlobalFunction.GetHeadQualityBg(1), null, false, false);
            cell.b_hb_lv.text = playerInfo.Level.ToString();
            // Exactly one of the level text or the max badge is shown, compared against
            // ui_role.m_role_max_lv.
            cell.b_hb_lv.gameObject.SetActive(playerInfo.Level < ui_role.m_role_max_lv);
            cell.b_lv_max.gameObject.SetActive(playerInfo.Level >= ui_role.m_role_max_lv);

            // The lead has no star display; partner cells turn it on.
            cell.b_gou_yu.gameObject.SetActive(false);
            cell.b_hp.fillAmount = (float)(playerInfo.curHp / playerInfo.hp);  // 血量
            cell.b_add_hp.gameObject.SetActive(false); // 干扰选项 
            // A partner id of 0 together with the actor id in m_major_id is how OnAddHp and
            // OnClickAddHpItem tell the lead apart.
            cell.m_partner_id = 0; // 伙伴id
            cell.m_major_id = playerInfo.id; // 主角id

            // Heal effects are hidden on every rebuild; OnAddHp turns them on for the healed cell
            // only.
            Transform yao = cell.transform.Find("Image/e_ui_kaipai_xuetiao");
            Transform guang = cell.transform.Find("e_ui_kaipai_jiaxue");
            yao.gameObject.SetActive(false);
            guang.gameObject.SetActive(false);
            // The portrait loads from lihui/<Imagehalf>.png, and the image is activated in the
            // load callback.
            GlobalFunction.ChangeRawImage(cell.b_hb_icon, string.Format("lihui/{0}.png", playerInfo.SkinCfg.Imagehalf), aaa =>
            {
                aaa.gameObject.SetActive(true);
            });
            Utility.SetButtonEvent(cell.b_click, OnClickPartnerItem);
            Utility.SetButtonEvent(cell.b_bt_add, OnClickAddHpItem);

            ret.Add(cell);
        }


        // 伙伴
        var partnerIds = Singleton<CTrialManager>.instance.Partners;
        List<Assets.Game.Proxy.Player.PartnerInfo> partnerInfos = new List<Assets.Game.Proxy.Player.PartnerInfo>();
        for (int index = 0; index < partnerIds.Length; ++index)
        {
            partnerInfos.Add(Proxy<PlayerProxy>.Instance.GetPartnerInfo(partnerIds[index]));
        }
        // Sort key 0 means alive and 1 means dead or null. For example, [dead A, live B, null C,
        // live D] puts B and D before A and C. List.Sort is not stable, so order within each group
        // may change.
        partnerInfos.Sort((a, b) =>
        {
            int aDead = (a != null && a.curHp > 0) ? 0 : 1;
            int bDead = (b != null && b.curHp > 0) ? 0 : 1;
            return aDead - bDead; // 已经死亡的移至后方
        });
        for (int index = 0; index < partnerInfos.Count; ++index)
        {
            partner_item cell = m_partner_pool_group.Spawn(b_t_partner_item.transform, b_partner_Grid.transform).GetComponent<partner_item>();
            cell.transform.SetParent(b_partner_Grid.transform, false);

            var info = partnerInfos[index];
           
            if (info != null)
            {
                cell.m_major_id = 0;  // 主角id
                cell.m_partner_id = info.id; // 伙伴id
                PartnerSkin skinCfg = Singleton<PartnerSkinConfig>.instance.Get(info._curSkin);
                GlobalFunction.ChangeSprite(cell.b_hb_bg, GlobalFunction.GetQualityBg(info.cfg.Quality), null, false, true);
                GlobalFunction.ChangeSprite(cell.b_hb_biankuang, GlobalFunction.GetHeadQualityBg(info.cfg.Quality), null, false, false);
                cell.b_hb_lv.text = info.Level.ToString();
                // The partner level cap comes from the star-level config keyed by the partner's
                // star.
                int levelLimit = Singleton<PartnerStarLimitLvConfig>.instance.Get((int)info.star);
                cell.b_hb_lv.gameObject.SetActive(info.Level < levelLimit);
                cell.b_lv_max.gameObject.SetActive(info.Level >= levelLimit);

                cell.b_gou_yu.gameObject.SetActive(true);
                GlobalFunction.SetPartnerStar(cell.b_gou_yu, info);
                cell.b_hp.fillAmount = (float)(info.curHp / info.hp);  // 血量
                cell.b_add_hp.gameObject.SetActive(false); // 干扰选项 
                Transform yao = cell.transform.Find("Image/e_ui_kaipai_xuetiao");
                Transform guang = cell.transform.Find("e_ui_kaipai_jiaxue");
                yao.gameObject.SetActive(false);
                guang.gameObject.SetActive(false);
                GlobalFunction.ChangeRawImage(cell.b_hb_icon, string.Format("lihui/{0}.png", skinCfg.Imagehalf), aaa =>
                {
                    aaa.gameObject.SetActive(true);
                });
                Utility.SetButtonEvent(cell.b_click, OnClickPartnerItem);
                Utility.SetButtonEvent(cell.b_bt_add, OnClickAddHpItem);
            }
            ret.Add(cell);
        }


        return ret;
    }

    #region 休息功能切换
    /// <summary>
    /// Only the auto button is visible.
    /// </summary>
    private void SetAuto()
    {
        b_auto.gameObject.SetActive(true);
        b_explore.gameObject.SetActive(false);
        b_change.gameObject.SetActive(false);
    }
    /// <summary>
    /// Auto is hidden; explore and change are shown.
    /// </summary>
    private void SetExplore()
    {
        b_auto.gameObject.SetActive(false);
        b_explore.gameObject.SetActive(true);
        b_change.gameObject.SetActive(true);
    }
    #endregion

    #region 判断器
    /// <summary>
    /// True only when a "recover" entry exists and its count is positive.
    /// </summary>
    private bool CheckRecover()
    {
        CTrialPackage.CReward reward = Singleton<CTrialManager>.instance.Package.GetReward("recover");
        if(reward!=null && reward.m_iNum > 0)
        {
            return true;
        }
        return false;
    }
    #endregion


    /// <summary>
    /// Cell for one blessing. Holding it for 0.5 seconds opens the buff tips panel with the
    /// blessing's icon, name and description; releasing it cancels the timer and closes the panel.
    /// </summary>
    public class buff_item : MonoBehaviour
    {
        public YYRawImage b_buff_item;

        public int mTimerID;

        public TrialBuff mData;

        /// <summary>
        /// The index refers to a slot in BlessingIDs. When no config is found, mData stays null and
        /// the icon is left unchanged.
        /// </summary>
        public void Init(int i)
        {
            GlobalFunction.AddLongPress(b_buff_item.gameObject,OnLongPress);

            int blessingID = Singleton<CTrialManager>.instance.Package.BlessingIDs[i];
            mData = Singleton<TrialBuffConfig>.instance.GetTrialBuffById(blessingID);
            if (mData!=null)
            {
                GlobalFunction.ChangeRawImage(b_buff_item,string.Format("skill/{0}.png", mData.Icon));
            }
        }

        public void OnLongPress(GameObject obj, bool isDown)
        {
            if (isDown)
            {
                // The timer id is stored so that a release removes the timer; releasing before 0.5
                // seconds means the tips never open.
                mTimerID = Singleton<TimerManager>.instance.AddTimerAction(0.5f, (obj1) =>
                {
                    ui_trial_buff_tips.Info info = new ui_trial_buff_tips.Info();
                    info.mIcon = mData.Icon;
                    info.mName = mData.Name;
                    info.mDesc = mData.Desc;
                    GlobalFunction.OpenPanel("ui_trial_buff_tips", info);
                }, null);
            }
            else
            {
                Singleton<TimerManager>.instance.RemoveTimer(mTimerID);
                GlobalFunction.ClosePanel("ui_trial_buff_tips");
            }

        }
    }
    /// <summary>
    /// Cell for the lead or one partner. Its fields are bound to the prefab's parts, and
    /// CreatePartnerList writes the ids and visuals each time it is spawned.
    /// </summary>
    public class partner_item : MonoBehaviour
    {
        public Image b_hb_bg;

        public YYRawImage b_hb_icon;

        public Image b_hb_biankuang;

        public Transform b_gou_yu;

        public Button b_click;

        public Image b_hp;

        public Image b_add_hp;

        public Button b_bt_add;

        public TextMeshProUGUI b_hb_lv;

        public Image b_lv_max;

        public long m_partner_id;

        public int m_major_id;
    }
}
