/*
 * A formation screen where the player fills four partner slots and picks a major character for a
 * dungeon, arena, real-time PvP or trial fight. OnRefreshPanel takes a p_dungeon_info, copies its
 * formation into m_top_list, and builds two scrolling lists: the slots on top and the filtered,
 * sorted partner roster below. Clicking the roster fills the first empty slot, and clicking a slot
 * empties it. The quality filter and the major picker only change local state. OnClickSave turns
 * the slots into positions and routes them by mode.
 */
using System;
using System.Collections.Generic;
using Assets.Game.Proxy.Player;
using Battle;
using PoolManager;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

//自己选择阵形
internal class  ui_dungeon_change : BaseUIPanel
{
    /// <summary>
    /// Mode of the panel, replaced by the incoming message's mGroupType. It decides which buttons
    /// DoInit hides, which roster entries are drawn gray, and where OnClickSave sends the
    /// formation.
    /// </summary>
    ui_dungeon_change_GroupType m_panel_type = ui_dungeon_change_GroupType.e_dungeon;
    //unity控件
    Button b_back;
    YYUIWarpContent b_top_sv;                               //上面的缩略图
    /// <summary>
    /// One quality filter button. b_normal and b_choose are two looks for it, and ChooseFilter
    /// shows one and hides the other. quality holds 1 to 5, as set by InitFilterGrid, and is
    /// matched against PartnerInfo.cfg.Quality.
    /// </summary>
    public class shaixuan : MonoBehaviour
    {
        public Button b_normal;         //显示的空控件       
        public TextMeshProUGUI b_sxtext;	//显示的空控件       
        public Button b_choose;         //选中的控件
        public TextMeshProUGUI b_sxchoosetext;	//选中的控件
        public int quality;
    }
    Transform b_content;
    Button b_save;
    GridLayoutGroup b_shaixuan_grid;
    YYUIWarpContent b_bottom_sv;
    Transform b_bottom;
    Button b_filterBtn;                       //筛选按钮
    YYRawImage b_roleimage;
    Button b_change;                         //切换角色按钮
    ui_dungeon_change.partner b_t_partner;
    ui_dungeon_change.top_item b_t_top_item;
    ui_dungeon_change.shaixuan b_t_shaixuan;

    /// <summary>
    /// The message being edited. Its formation supplies the starting slots and major, and
    /// OnClickSave writes a chosen major back into it.
    /// </summary>
    NetProtocal.p_dungeon_info m_data;
    public class top_item : MonoBehaviour           //上面的小控件，一个角色的缩略图
    {
        public Transform b_have;
        public Image b_quality_bg;
        public YYRawImage b_icon;
        public Image b_quality;
        public Transform b_gou_yu;
        public Image b_selectImg;
        public Image b_awake;
        public Text b_hb_lv;
        public Image b_lv_max;
        public Image b_none;
        public long _partner_id;
        /// <summary>
        /// Id 0 stands for an empty slot: only b_none is shown and no lookup is made. Otherwise the
        /// level number is shown while the partner is below the level cap for its star from
        /// PartnerStarLimitLvConfig, and the max badge replaces it once the cap is reached. For
        /// example, cap 40 and level 40 shows only the badge.
        /// </summary>
        public void SetItemInfo(long p_partner_id)
        {
            _partner_id = p_partner_id;
            b_have.gameObject.SetActive(p_partner_id != 0);
            b_none.gameObject.SetActive(p_partner_id == 0);

            if(p_partner_id != 0)
            {
                var tmp_info = Proxy<PlayerProxy>.Instance.GetPartnerInfo(_partner_id);
                int starlv = Singleton<PartnerStarLimitLvConfig>.instance.Get(tmp_info.star);
                GlobalFunction.ChangeRawImage(b_icon,string.Format("lihui/{0}.png", tmp_info.SkinCfg.Imagehalf));
                GlobalFunction.ChangeSprite(b_quality_bg,GlobalFunction.GetQualityBg(tmp_info.cfg.Quality));
                GlobalFunction.ChangeSprite(b_quality,GlobalFunction.GetHeadQualityBg(tmp_info.cfg.Quality));
                b_hb_lv.gameObject.SetActive(tmp_info.Level < starlv);
                b_lv_max.gameObject.SetActive(tmp_info.Level >= starlv);
                b_hb_lv.text = tmp_info.Level.ToString();
                GlobalFunction.SetPartnerStar(b_gou_yu,tmp_info);
                b_awake.gameObject.SetActive(tmp_info.isAwake);
            }
        }
    }
    long m_select_top = 0;
    /// <summary>
    /// m_select_bottom drives the highlight in the roster. OnClickTop resets it to 0, so no roster
    /// entry stays highlighted after a slot is emptied.
    /// </summary>
    long m_select_bottom = 0;

    /// <summary>
    /// Four slots. Index i is saved as formation position i + 2, and a value of 0 marks an empty
    /// slot. The count of four is what OnClickBottom's limit and the PvP check in OnClickSave rely
    /// on.
    /// </summary>
    List<long> m_top_list;

    public class partner : MonoBehaviour
    {
        public YYRawImage b_Icon;
        public Image b_quality;
        public Image b_fight;
        public Transform b_gou_yu;
        public TextMeshProUGUI b_hb_lv;
        public Image b_lv_max;
        public Image b_selectImg;
        public long _partner_id;
        public PartnerInfo mPartnerInfo;

        /// <summary>
        /// Unlike top_item, this has no empty case and looks the id up directly. It keeps the
        /// PartnerInfo for the long-press panel. no_hp_gray is passed to both image calls, so a
        /// trial partner with no HP is drawn gray.
        /// </summary>
        public void SetItemInfo(long p_partner_id, bool no_hp_gray=false)
        {
            _partner_id = p_partner_id;
            PartnerInfo tmp_info = Proxy<PlayerProxy>.Instance.GetPartnerInfo(_partner_id);
            mPartnerInfo = tmp_info;
            int starlv = Singleton<PartnerStarLimitLvConfig>.instance.Get(tmp_info.star);
            GlobalFunction.ChangeRawImage(b_Icon, string.Format("headicon/{0}.png", tmp_info.SkinCfg.Icon), no_hp_gray);
            GlobalFunction.ChangeSprite(b_quality, GlobalFunction.GetHeadQualityBg(tmp_info.cfg.Quality), null, no_hp_gray);
            GlobalFunction.SetPartnerStar(b_gou_yu, tmp_info);
            b_hb_lv.gameObject.SetActive(tmp_info.Level < starlv);
            b_lv_max.gameObject.SetActive(tmp_info.Level >= starlv);
            b_hb_lv.text = tmp_info.Level.ToString();
        }
    }

    /// <summary>
    /// Pool of filter buttons built from b_t_shaixuan. PoolCreate must run before the first
    /// SetPanelData, because InitFilterGrid spawns from this group.
    /// </summary>
    PoolManager.PoolGroup m_filter_group;
    PoolManager.PrefabPool m_filter_pool;

    /// <summary>
    /// Roster after the quality filter and sort. The warp list's item index points into it, so it
    /// must be rebuilt before the list is refreshed.
    /// </summary>
    List <PartnerInfo> t_bottom_list = new List<PartnerInfo>();
    public static string trial_para = string.Empty;

    /// <summary>
    /// Labels for the five filter buttons. Entry i goes to the button with quality i + 1.
    /// </summary>
    string[] filter_desc = new string[] {CommonMsgConfig.instance.GetString(1196),
                                        CommonMsgConfig.instance.GetString(1197),
                                        CommonMsgConfig.instance.GetString(1198),
                                        CommonMsgConfig.instance.GetString(1199),
                                        CommonMsgConfig.instance.GetString(1200), };

   
    /// <summary>
    /// 0 means no filter and shows every partner. Values 1 to 5 keep only partners of that quality.
    /// </summary>
    int m_cur_quality = 0;                                          //本地刷新存的当前品质下标

    public override void SetPanlAttribite()
    {
        this.IsInStackAndFullScreen = false;                        //不需要关闭其他的面板
        this.IsInStack = true;                                      //加入stack
    }
    public override void RegNotifacationAndHandler()
    {
        RegNotifacationAndHandler(ENotificationIDs.ui_dungeon_change, OnChangeRefresh);
    }

    /// <summary>
    /// A p_dungeon_info body only closes the panel. Any other body copies the slots, with the major
    /// from m_data, into the dungeon proxy's stored info for this type_id. It then reloads the
    /// slots from m_data.formation, redraws, tells the dungeon chooser to refresh, and closes.
    /// </summary>
    void OnChangeRefresh(INotification noti)
    {
        if(noti.Body is NetProtocal.p_dungeon_info)
        {
            OnClickBack();
            return;
        }

        var save_dungeon = Proxy<DungeonProxy>.Instance.GetDungeonInfo((DungeonType)m_data.type_id);

        var formation = new NetProtocal.p_formation();
        formation.major_id = m_data.formation.major_id;
        
        for(int i=0;i<m_top_list.Count;i++)
        {
            if(m_top_list[i] == 0)
                continue;
            // Positions here run from i + 2, as OnClickSave sends. The same slot gets the same
            // position number on the two paths.
            formation.partner_pos.Add(new NetProtocal.p_partner_pos{formation_pos=i+2,partner_unique_id=m_top_list[i]});
        }

        save_dungeon.formation = formation;
      
        m_top_list.Clear();
        RefreshTopList();
        SetPanelData();

        GlobalFunction.SendNotification(ENotificationIDs.ui_dungeon_choose_refresh, null);
        OnClickBack();
    }

    public override void AddComponentEvents()
    {
        Utility.AddButtonEvent(b_back,OnClickBack);
        Utility.AddButtonEvent(b_change,OnClickChange);
        Utility.AddButtonEvent(b_filterBtn,OnClickFilter);
        Utility.AddButtonEvent(b_save,OnClickSave);
    }

    /// <summary>
    /// Anything other than a p_dungeon_info leaves the panel as it is. The order of calls matters:
    /// DoInit adjusts buttons for the mode, and RefreshTopList fills m_top_list before SetTop reads
    /// it. PoolCreate must also have made the group before SetPanelData reaches InitFilterGrid.
    /// </summary>
    public override void OnRefreshPanel(object obj)
    {
        if (obj is NetProtocal.p_dungeon_info)
        {
            m_data = obj as NetProtocal.p_dungeon_info;
            if (m_data == null)
            {
                return;
            }
            m_panel_type = m_data.mGroupType;
        }
        else
        {
            return;
        }

        DoInit();
        RefreshTopList();
        PoolCreate();
        SetPanelData();
    }

    public override void OnRestoreUI()
    {
        Proxy<LoginProxy>.Instance.NeedNetwork = true;
    }

    /// <summary>
    /// In trial mode the change-major and back buttons are hidden, and the save button gets a
    /// different label from message 1195. For trial, OnClickSave takes the major from CTrialManager
    /// instead.
    /// </summary>
    void DoInit()
    {
        b_shaixuan_grid.gameObject.SetActive(false);
        if(m_panel_type == ui_dungeon_change_GroupType.e_trial)
        {
            GlobalFunction.ClosePanel("ui_trial_reward");
            b_change.gameObject.SetActive(false);
            b_back.gameObject.SetActive(false);
            (b_save.transform.GetChild(0).GetComponent<TextMeshProUGUI>()).text = CommonMsgConfig.instance.GetString(1195);
        }
    }

    /// <summary>
    /// Tells listeners the group panel closed, then destroys the filter pool group together with
    /// the buttons it spawned.
    /// </summary>
    public override void OnDestroy()
    {
        GlobalFunction.SendNotification(ENotificationIDs.ui_dungeon_group_close, null);
        PoolDelete();
        base.OnDestroy();
    }

    void OnClickBack()
    {
        ViewControl.instance.DoBack();
    }

    /// <summary>
    /// Opens the role picker listing every actor id. On first use, m_temp_major_id is seeded from
    /// the saved major so the picker marks it; when the player has no actors, no choice is passed.
    /// The picked id only updates m_temp_major_id and the large image, and it reaches m_data only
    /// on Save.
    /// </summary>
    void OnClickChange()
    {
        //先获取onrefreshpanel的参数
        ui_role_change.CRoleList roles = new ui_role_change.CRoleList();
        roles._index = -1300;
        roles._ids = new List<int>();
        List<ActorInfo> actor = Proxy<PlayerProxy>.Instance.PlayerInfo.actorList;
        if(actor.Count > 0)
        {
            if(m_temp_major_id == 0)
                m_temp_major_id = (int)m_data.formation.major_id;
            roles._choose_id = m_temp_major_id;
        }
            
        for(int i = 0 ; i < actor.Count ; i++)
        {
            roles._ids.Add(actor[i].id);
        }

        //设置回掉
        roles._call_back = (cfgId) =>
        {
            Debug.Log("Major Selected:"+cfgId);
            m_temp_major_id = cfgId;
            
            ActorInfo tempActor = Proxy<PlayerProxy>.Instance.GetActorInfo(m_temp_major_id);
            GlobalFunction.ChangeRawImage(b_roleimage , string.Format("lihui/{0}.png",tempActor.SkinCfg.Imagehalf));
        };

        GlobalFunction.OpenPanel("ui_role_change",roles);
    }
    
    /// <summary>
    /// Pending major from the role picker, or 0 when none. SetBottom prefers it over the saved
    /// major, and OnClickSave copies it into m_data.formation.
    /// </summary>
    int m_temp_major_id = 0;
    /// <summary>
    /// Any later click toggles the grid. Hiding the grid resets the filter to 0, so the roster
    /// shows every quality again.
    /// </summary>
    void OnClickFilter()                                        //点击筛选，如果控件数为0是为第一次点击，需要初始化内容
    {
        if(b_shaixuan_grid.transform.childCount == 0)
        {
            b_shaixuan_grid.gameObject.SetActive(true);
            InitFilterGrid();
        }
        else
        {
            b_shaixuan_grid.gameObject.SetActive(!b_shaixuan_grid.gameObject.activeSelf);
            if (!b_shaixuan_grid.gameObject.activeSelf)
            {
                ChooseFilter(0);
            }
        }
    }

    /// <summary>
    /// Slots map to positions i + 2 and empty slots are skipped, so with slots 0 and 2 filled the
    /// formation holds positions 2 and 4. Dungeon and arena send it at once. Real-time PvP asks for
    /// confirmation when fewer than four partners are placed and sends only on confirm. Trial
    /// ignores it and fills CTrialManager instead.
    /// </summary>
    void OnClickSave()                                              //保存阵上的内容，然后请求服务器
    {
        if(m_temp_major_id != 0)
        {
            m_data.formation.major_id = m_temp_major_id;
        }

        var formation = new NetProtocal.p_formation();
        formation.major_id = m_data.formation.major_id;

        for(int i = 0 ; i < m_top_list.Count ; i++)
        {
            if(m_top_list[i] > 0)
            {
                formation.partner_pos.Add(new NetProtocal.p_partner_pos{formation_pos = i + 2,partner_unique_id = m_top_list[i]});
            }
        }

        switch (m_panel_type)
        {
            case ui_dungeon_change_GroupType.e_dungeon:
                {
                    Proxy<DungeonProxy>.Instance.c2s_save_formation(m_data.type_id,formation);
                }
                break;
            case ui_dungeon_change_GroupType.e_arena:
                {
                    Proxy<ArenaProxy>.Instance.c2s_arena_camp(formation);
                }
                break;
            case ui_dungeon_change_GroupType.e_realtime_pvp:
                {
                    if(formation.partner_pos.Count < 4)
                    {
                        GlobalFunction.ShowBox1(CommonMsgConfig.instance.GetString(1194), 2, false, delegate (MsgBoxData sureData) {
                            Proxy<RealtimePvpProxy>.Instance.c2s_realtime_pvp_camp(formation);
                        }, null, "确认", "取消", null);
                    }
                    else
                        Proxy<RealtimePvpProxy>.Instance.c2s_realtime_pvp_camp(formation);
                }
                break;
            case ui_dungeon_change_GroupType.e_trial:
                {
                    // Trial puts the major first, then one entry per slot with null for an empty
                    // slot. The list therefore has five entries, and each partner keeps its slot's
                    // place.
                    Singleton<CTrialManager>.instance.BattleRole.Clear();
                    CTrialManager.CBattleRole battle = new CTrialManager.CBattleRole(BattleActorType.Major, Singleton<CTrialManager>.instance.CurrentMajorID);
                    Singleton<CTrialManager>.instance.BattleRole.Add(battle); 
                    for (int i = 0; i < m_top_list.Count; i++)
                    {
                        if (m_top_list[i] > 0)
                        {
                            CTrialManager.CBattleRole p_battle = new CTrialManager.CBattleRole(BattleActorType.Partner, m_top_list[i]);
                            Singleton<CTrialManager>.instance.BattleRole.Add(p_battle);
                        }
                        else
                            Singleton<CTrialManager>.instance.BattleRole.Add(null);
                    }
                    Singleton<CTrialManager>.instance.RequestBattle();
                }
                break;
        }
    }

    void PoolCreate()
    {
        // Registers the group exp_filter with a single prefab pool built on the filter template.
        // PoolDelete later destroys the whole group.
        m_filter_group = PoolManager.PoolManager.groups.Create("exp_filter");
        m_filter_pool = new PoolManager.PrefabPool();
        m_filter_pool.logMessages = false;
        m_filter_pool.prefab = b_t_shaixuan.transform;
        m_filter_group.CreatePool(m_filter_pool);
    }
    void PoolDelete()
    {
        if (m_filter_group != null)
        {
            m_filter_group.Destroy();
        }
    }

    void SetPanelData()
    {
        SetTop();
        SetBottom();
        InitFilterGrid();
    }

    /// <summary>
    /// Copies partners into the first slots in list order, not by their formation_pos. For example,
    /// positions 2 and 5 stored in that order land in slots 0 and 1.
    /// </summary>
    void RefreshTopList()
    {
        m_top_list = new List<long> { 0, 0, 0, 0 };

        for(int i = 0 ; i < m_data.formation.partner_pos.Count ; i++)
        {
            m_top_list[i] = m_data.formation.partner_pos[i].partner_unique_id;
        }
    }

    /// <summary>
    /// isNeedInit chooses between rebuilding the children, when the item count calls for it, and
    /// rebinding the existing ones. Each bound item reads m_top_list when it is drawn, so the list
    /// must be updated before this runs.
    /// </summary>
    void SetTop()                                                           //设置自己的上阵布局,4个固定的
    {
        YYUIWarpContent t_yy_warp = b_top_sv.GetComponent<YYUIWarpContent>();

        if (t_yy_warp.isNeedInit(m_top_list.Count))
        {
            Utility.RemoveAllChild(b_content);
            t_yy_warp.Init((int)m_top_list.Count, (GameObject obj, int index) =>
            {
                var t_top_item = obj.GetComponent<top_item>();
                t_top_item.SetItemInfo(m_top_list[index]);
                //设置高亮
                t_top_item.b_selectImg.gameObject.SetActive(false);
                Utility.SetButtonEvent(t_top_item.GetComponent<Button>(), OnClickTop);
            }, null, true);
        }
        else
        {
            t_yy_warp.ForceReflush();
            t_yy_warp.RefreshShowItems();
        }
    }

    /// <summary>
    /// Empties the clicked slot by finding its id in m_top_list. For an empty slot the id is 0, so
    /// the first empty slot is found and set to 0 again. The slots stay as they were, and only the
    /// bottom selection is cleared and the panel redrawn.
    /// </summary>
    void OnClickTop(Button p_bt)                                            //点击上面
    {
        if (p_bt == null)
            return;
        var top_item = p_bt.transform.GetComponent<top_item>();
        if (top_item == null)
            return;
        m_select_top = top_item._partner_id;                                //获取上阵角色的id
        m_select_bottom = 0;
        int index = m_top_list.IndexOf(m_select_top);                       //在这里取出存储的id在上阵角色中的index
        m_top_list[index] = 0;                                              //将这位置的值赋为零
        SetPanelData();                                                     //刷新数据
    }

    void SetBottom()                                                        //设置下面的详情
    {
        
        // Shows the pending major if there is one, otherwise the saved one. With neither, the
        // image is left as it was.
        if (m_temp_major_id != 0)
        {
            ActorInfo tempActor = Proxy<PlayerProxy>.Instance.GetActorInfo(m_temp_major_id);
            GlobalFunction.ChangeRawImage(b_roleimage , string.Format("lihui/{0}.png",tempActor.SkinCfg.Imagehalf));
        }else if( m_data.formation.major_id != 0)
        {
            ActorInfo tempActor = Proxy<PlayerProxy>.Instance.GetActorInfo(m_data.formation.major_id);
            GlobalFunction.ChangeRawImage(b_roleimage , string.Format("lihui/{0}.png",tempActor.SkinCfg.Imagehalf));
        }

        List<PartnerInfo> t_partner_list = Proxy<PlayerProxy>.Instance.PlayerInfo.partnerList;

        // Trial mode lists only CTrialManager's partners instead of the full roster.
        if(m_panel_type == ui_dungeon_change_GroupType.e_trial)
        {
            t_partner_list = new List<PartnerInfo>();
            for (int i = 0; i < Singleton<CTrialManager>.instance.Partners.Length; i++)
            {
                var p_info = Proxy<PlayerProxy>.Instance.GetPartnerInfo( Singleton<CTrialManager>.instance.Partners[i]);
                t_partner_list.Add(p_info);
            }
        }

        t_bottom_list.Clear();
        for (int i = 0; i < t_partner_list.Count; i++)                      //将伙伴信息整理后存储       
        {
            // With filter 3, a partner of quality 2 is skipped; with filter 0, nothing is skipped.
            if (m_cur_quality != 0 && m_cur_quality != t_partner_list[i].cfg.Quality)
            {
                continue;
            }
            t_bottom_list.Add(t_partner_list[i]);
        }

        //排序
        t_bottom_list.Sort((b,a)=>
        {
            if (a.Level == b.Level)
            {
                if (a.star == b.star)
                {
                    if (a.cfg.Quality == b.cfg.Quality)
                    {
                        return a.id.CompareTo(b.id);
                    }
                    return a.cfg.Quality - b.cfg.Quality;
                }
                return a.star - b.star;
            }
            return a.Level - b.Level;
        });

        YYUIWarpContent t_yy_warp = b_bottom_sv.GetComponent<YYUIWarpContent>();

        if (t_yy_warp.isNeedInit(t_bottom_list.Count))
        {
            Utility.RemoveAllChild(b_bottom);
            t_yy_warp.Init((int)t_bottom_list.Count, (GameObject obj, int index) =>                                         //使用万能类初始化内容
            {
                var bottom_item = obj.GetComponent<partner>();
                bottom_item.SetItemInfo(t_bottom_list[index].id, GetNoHpGray(t_bottom_list[index]));                                 //设置角色显示的内容
                bottom_item.b_selectImg.gameObject.SetActive(m_select_bottom == t_bottom_list[index].id);           //判断底部列表是否已经被选中，如果被选中则显示选中状态
                bottom_item.b_fight.gameObject.SetActive(IsInGroup(t_bottom_list[index].id));                       //判断是否已经上阵
                Utility.SetButtonEvent(bottom_item.GetComponent<Button>(), OnClickBottom);
                Utility.AddLongPressEvent(obj, OnLongPressBottom,  obj);
            }, null, true);
        }
        else
        {
            t_yy_warp.ForceReflush();
            t_yy_warp.RefreshShowItems();
        }
    }
    /// <summary>
    /// Gray applies only in trial mode, and only to a partner at 0 HP or less.
    /// </summary>
    bool GetNoHpGray(PartnerInfo p_partner)
    {
        if (m_panel_type != ui_dungeon_change_GroupType.e_trial)
            return false;
        if (p_partner.curHp <= 0)
            return true;
        return false;
    }
    /// <summary>
    /// obj is the item GameObject registered in SetBottom. The detail panel opens with the partner
    /// data that partner.SetItemInfo stored.
    /// </summary>
    void OnLongPressBottom(object obj)
    {
        GameObject t_ob = obj as GameObject;
        partner t_partner = t_ob.GetComponent<partner>();
        if(t_partner != null)
        {
            ui_arena_partnerinformation.OpenPartnerPanel(t_partner.mPartnerInfo.Partner);
        }
    }
    
    /// <summary>
    /// Three cases leave the slots untouched: a full formation of four, a trial partner at 0 HP or
    /// less (which also shows a tip), and a partner already placed. Otherwise the partner goes into
    /// the first empty slot, which exists because fewer than four are placed.
    /// </summary>
    void OnClickBottom(Button p_bt)
    {
        if (p_bt == null)
            return;
        var t_bottom = p_bt.transform.GetComponent<partner>();
        if (t_bottom == null)
            return;
        if (GetTopPartnerCount() > 3)                                           //如果阵上的角色数超过3个，则放不下，需要取消阵上的角色
            return;
        if(m_panel_type == ui_dungeon_change_GroupType.e_trial)
        {
            var p_info = Proxy<PlayerProxy>.Instance.GetPartnerInfo(t_bottom._partner_id);
            if(p_info != null && p_info.curHp <= 0)
            {
                GlobalFunction.ShowTipsWords(CommonMsgConfig.instance.GetString(1346));
                return;
            }
            
        }
        
        if (m_top_list.Contains(t_bottom._partner_id))                          //如果阵上包含改id则为已经选择，否则没有
            return;
        m_select_bottom = t_bottom._partner_id;                                 //获取其id，然后将上面存储的值改为该id
        int index = m_top_list.IndexOf(0);
        m_top_list[index] = m_select_bottom;
        SetPanelData();
    }
    
    /// <summary>
    /// Drives the fight marker on roster items.
    /// </summary>
    bool IsInGroup(long p_id)
    {
        for (int i = 0; i < m_top_list.Count; i++)
        {
            if (m_top_list[i] == p_id)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Only values above 0 count, so empty slots are not counted.
    /// </summary>
    int GetTopPartnerCount()
    {
        int count = 0;
        for (int i = 0; i < m_top_list.Count; i++)
        {
            if (m_top_list[i] > 0)
                count++;
        }
        return count;
    }

    /// <summary>
    /// DespawnAll returns the earlier buttons to the pool before five are spawned again, since
    /// SetPanelData calls this on every redraw. SetParent with worldPositionStays false lets the
    /// grid place each button itself, and SetAsLastSibling keeps qualities 1 to 5 in order.
    /// </summary>
    void InitFilterGrid()                                                       //初始化品质选择的grid下的item
    {
        m_filter_group.DespawnAll();

        for (int i = 0; i < 5; i++)                                             //默认筛选为5个
        {
            shaixuan t_shaixuan = m_filter_group.Spawn(b_t_shaixuan.transform, b_shaixuan_grid.transform).GetComponent<shaixuan>();
            t_shaixuan.transform.SetParent(b_shaixuan_grid.transform, false);
            t_shaixuan.transform.SetAsLastSibling();
            t_shaixuan.b_sxchoosetext.text = filter_desc[i];
            t_shaixuan.b_sxtext.text = filter_desc[i];
            t_shaixuan.quality = i + 1;
            Utility.SetButtonEvent(t_shaixuan.b_choose, OnClickFilterItem);
            Utility.SetButtonEvent(t_shaixuan.b_normal, OnClickFilterItem);
        }
    }

    /// <summary>
    /// Shows the chosen look only on the button whose quality equals p_quality; with 0, every
    /// button shows the normal look. The redraw then lets SetBottom apply the new filter.
    /// </summary>
    void ChooseFilter(int p_quality)                                        //设置当前品质并控制选中色块的显示
    {
        m_cur_quality = p_quality;
        for (int i = 0; i < b_shaixuan_grid.transform.childCount; i++)
        {
            shaixuan t_shaixuan = b_shaixuan_grid.transform.GetChild(i).GetComponent<ui_dungeon_change.shaixuan>();
            t_shaixuan.b_choose.gameObject.SetActive(t_shaixuan.quality == p_quality);
            t_shaixuan.b_normal.gameObject.SetActive(t_shaixuan.quality != p_quality);
        }

        SetPanelData();                         //刷新
    }

    /// <summary>
    /// The shaixuan component sits on the button's parent, since b_normal and b_choose are its
    /// children. Clicking the active quality again does nothing; the filter is cleared only by
    /// hiding the grid.
    /// </summary>
    void OnClickFilterItem(Button p_bt)                                             //点击子选项
    {
        if (p_bt == null)
            return;
        shaixuan t_shaixuan = p_bt.transform.parent.GetComponent<ui_dungeon_change.shaixuan>();
        if (t_shaixuan == null)
            return;
        if (m_cur_quality == t_shaixuan.quality)
            return;
        ChooseFilter(t_shaixuan.quality);
    }
}
