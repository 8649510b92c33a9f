/*
 * Builds and refreshes the in-dungeon HUD for the wonderland chapter the player registered for. It
 * shows the chapter title, a head card for the current actor and each partner, one chest per
 * treasure entry, the pass-reward image and the collected keys. It also handles leaving the
 * dungeon. OnRefreshPanel creates three object pools and then fills each row from them. Two
 * notifications later refill either the chest and key rows or the head cards. OnDestroy tears the
 * pools down. The nested item classes turn one record into sprites and fill amounts.
 */
using System;
using System.Collections.Generic;
using Game;
using Game.Graph;
using Game.Wonderland;
using Game.PVE;
using Assets.Game.Proxy.Player;
using UnityEngine;
using PoolManager;
using TDStruct;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;

class ui_wonder_main : BaseUIPanel
{
    #region widget
    
    // 标题
    [SerializeField]
    private TextMeshProUGUI b_title;

    // 退出
    [SerializeField]
    private Button b_quit;
    
    // 钥匙
    [SerializeField]
    private Transform b_bottom_left;
    [SerializeField]
    private GridLayoutGroup b_key_Grid;

    // 宝箱
    [SerializeField]
    private GridLayoutGroup b_reward_Grid;

    // 通关
    [SerializeField]
    private Image b_icon_chuancheng;
    
    // 状态
    [SerializeField]
    private GridLayoutGroup b_role_state_grid;
    
    /// <summary>
    /// Template items; each one's transform is both the prefab of its pool in PoolCreate and the
    /// key handed to Spawn, so spawned copies are clones of these.
    /// </summary>
    [SerializeField]
    private key_item b_t_key_item;
    [SerializeField]
    private reward_item b_t_reward_item;
    [SerializeField]
    private state_item b_t_state_item;

    /// <summary>
    /// Each group/pool pair is created in PoolCreate and destroyed in PoolDelete. The Set*Data
    /// methods call DespawnAll on a group before spawning, so PoolCreate has to run before any of
    /// them.
    /// </summary>
    private PoolGroup m_key_pool_group;
    private PrefabPool m_key_pool;
    private PoolGroup m_shop_pool_group;
    private PrefabPool m_shop_pool;
    private PoolGroup m_state_pool_group;
    private PrefabPool m_state_pool;

    #endregion

    #region system

    public override void SetPanlAttribite()
    {
        PanelName = GetType().ToString();
        mPanelType = PanelType.e_main;
    }

    /// <summary>
    /// A wonderland update refreshes only the chests and keys, while a role-state update rebuilds
    /// only the head cards, so each event redraws just its own part.
    /// </summary>
    public override void RegNotifacationAndHandler()
    {
        RegNotifacationAndHandler(ENotificationIDs.ui_wonderland_update, OnReset);
        RegNotifacationAndHandler(ENotificationIDs.ui_wonderland_role_state_update, OnUpdateRoleState);
    }

    public override void AddComponentEvents()
    {
        Utility.AddButtonEvent(b_quit, OnClickQuit);
    }

    /// <summary>
    /// PoolCreate comes first because the three Set*Data calls spawn from its groups. The title is
    /// left unchanged when no config exists for the registered chapter id.
    /// </summary>
    public override void OnRefreshPanel(object obj)
    {
        PoolCreate();

        TDStruct.Wonderland template = Singleton<WonderlandConfig>.instance.Get(Proxy<WonderlandProxy>.Instance.m_register_chapter_id);

        if (template != null)
        {
            b_title.text = template.Name;
        }

        SetRoleStateData();
        SetRewardData();
        SetKeyData();
    }

    /// <summary>
    /// Destroying the pool groups here also removes any items still spawned from them.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();

        PoolDelete();
    }


    
    #endregion

    #region logic

    /// <summary>
    /// Opens a message box whose confirm callback runs ExitWonderland. No cancel callback is given,
    /// so cancelling only closes the box.
    /// </summary>
    void OnClickQuit()
    {
        GlobalFunction.ShowBox1(Singleton<CommonMsgConfig>.instance.GetString(1339), 2, false, (MsgBoxData confirm) =>
        {
            ExitWonderland();
        }, null, "确认", "取消", null);
    }

    /// <summary>
    /// Static so other panels can leave the dungeon the same way; the defeat panel calls it after
    /// closing itself.
    /// </summary>
    public static void ExitWonderland()
    {
        LogHelper.Log("ui_wonder_main.ExitWonderland()");
        GlobalFunction.ClosePanel("ui_wonder_main");
        PVEManager.EnterPVE();

        // The main menu is opened from a frame timer callback rather than right after EnterPVE, so
        // it is set up after the PVE switch has been started.
        Singleton<TimerManager>.instance.AddFrameTimerAction(1, obj =>
        {
            ui_main_menu.OpenPanel(null, ui_main_menu.UIType.ePVE);
        }, null, false);
    }

    #endregion

    #region pool

    /// <summary>
    /// Registers the key, reward and state templates as prefabs, each in its own named pool group.
    /// Logging is switched off on every pool.
    /// </summary>
    private void PoolCreate()
    {
        m_key_pool_group = PoolManager.PoolManager.groups.Create("key_item");
        m_key_pool = new PrefabPool();
        m_key_pool.logMessages = false;
        m_key_pool.prefab = b_t_key_item.transform;
        m_key_pool_group.CreatePool(m_key_pool);
        
        //poolmanger注册item
        m_shop_pool_group = PoolManager.PoolManager.groups.Create("wonderland_reward_item");
        m_shop_pool = new PrefabPool();
        m_shop_pool.logMessages = false;
        m_shop_pool.prefab = b_t_reward_item.transform;
        m_shop_pool_group.CreatePool(m_shop_pool);

        m_state_pool_group = PoolManager.PoolManager.groups.Create("state_item");
        m_state_pool = new PrefabPool();
        m_state_pool.logMessages = false;
        m_state_pool.prefab = b_t_state_item.transform;
        m_state_pool_group.CreatePool(m_state_pool);
    }

    private void PoolDelete()
    {
        Debug.Log("###########Wonder Main PoolDelete");

        if (m_key_pool_group != null)
        {
            m_key_pool_group.Destroy();
        }

        if (m_shop_pool_group != null)
        {
            m_shop_pool_group.Destroy();
        }
        
        if (m_state_pool_group != null)
        {
            m_state_pool_group.Destroy();
        }
    }

    #endregion

    #region private

    /// <summary>
    /// Rebuilds the head cards from scratch. The current actor's card is always spawned first,
    /// followed by one card per partner id, in list order.
    /// </summary>
    void SetRoleStateData()
    {
        // Without this, each notification would add a second set of cards next to the old ones.
        m_state_pool_group.DespawnAll();

        ActorInfo major_info = Proxy<PlayerProxy>.Instance.GetActorInfo(Proxy<PlayerProxy>.Instance.PlayerInfo.CurActorId);
        state_item state = m_state_pool_group.Spawn(b_t_state_item.transform, b_role_state_grid.transform).GetComponent<state_item>();
        state.Init(major_info);

        Debug.Log("###########wonder_main partner count : " + WonderlandManager.m_partner_id_list.Count);

        List<long> partner_id_list = WonderlandManager.m_partner_id_list;

        for (int i = 0; i < partner_id_list.Count; i++)
        {
            long partner_tid = WonderlandManager.m_partner_id_list[i];
        
            // Partner ids are passed to GetPartnerInfo exactly as listed, with no filtering, so
            // every id in the list produces a card.
            PartnerInfo partner_info = Proxy<PlayerProxy>.Instance.GetPartnerInfo(partner_tid);
            state_item partner_state = m_state_pool_group.Spawn(b_t_state_item.transform, b_role_state_grid.transform).GetComponent<state_item>();
            partner_state.Init(partner_info);
        }
    }

    /// <summary>
    /// One chest image is spawned per entry returned for the registered chapter, followed by the
    /// pass-reward image.
    /// </summary>
    void SetRewardData()
    {
        m_shop_pool_group.DespawnAll();

        List<bool> treasure_info = WonderlandManager.TreasureInfo(Proxy<WonderlandProxy>.Instance.m_register_chapter_id);

        Debug.Log("###########wonder_main reward count : " + treasure_info.Count);

        for (int i = 0; i < treasure_info.Count; i++)
        {
            reward_item treasure_item = m_shop_pool_group.Spawn(b_t_reward_item.transform, b_reward_Grid.transform).GetComponent<reward_item>();
            // Reparenting with worldPositionStays false keeps the pooled item's local layout
            // values. SetAsLastSibling keeps the chests in the same order as treasure_info.
            treasure_item.transform.SetParent(b_reward_Grid.transform, false);
            treasure_item.transform.SetAsLastSibling();
            // A true entry selects the first of the two icon names and a false entry the second.
            // With three entries, for example, three chests are drawn, each with its own icon.
            GlobalFunction.ChangeRawImage(treasure_item.b_icon, String.Format("item/{0}.png", treasure_info[i] ? "icon_mijing_mijing_baoxiang_close" : "icon_mijing_mijing_baoxiang_open"));
        }

        // The pass-reward image is shown in normal colour once that reward has been claimed for
        // the chapter and grey until then.
        bool is_get = Proxy<WonderlandProxy>.Instance.IsGetPassReward(Proxy<WonderlandProxy>.Instance.m_register_chapter_id);

        if (is_get)
        {
            GlobalFunction.SetImgGrayToNormal(b_icon_chuancheng);
        }
        else
        {
            GlobalFunction.SetImgToGray(b_icon_chuancheng);
        }
    }

    /// <summary>
    /// The keys are the player traveller's attachments. If the manager, the traveller, the keeper
    /// or the list is null, the method returns early, and the key row and its panel keep whatever
    /// they last showed.
    /// </summary>
    void SetKeyData()
    {
        if (Game.Wonderland.WonderlandManager.Instance != null &&
            Game.Wonderland.WonderlandManager.Instance.PlayerTraveller != null &&
            Game.Wonderland.WonderlandManager.Instance.PlayerTraveller.AttachmentKeeper != null)
        {
            List<IAttachmentObject> key_list = Game.Wonderland.WonderlandManager.Instance.PlayerTraveller.AttachmentKeeper.AttachmentObjectList;
        
            if(key_list != null)
            {
                m_key_pool_group.DespawnAll();

                // The bottom-left panel is shown whenever the attachment list is non-empty, even
                // when none of its entries turn out to be keys.
                if (key_list.Count > 0)
                {
                    b_bottom_left.gameObject.SetActive(true);

                    for (int j = 0; j < key_list.Count; j++)
                    {
                        // Only attachments whose config InstanceType equals Wonderland_Key get an
                        // icon. InstanceParam is then read as the KeyType that chooses the sprite.
                        if (key_list[j].ExcelConfig.InstanceType == (int)AttachmentType.Wonderland_Key)
                        {
                            key_item item = m_key_pool_group.Spawn(b_t_key_item.transform, b_key_Grid.transform).GetComponent<key_item>();
                            item.Init((KeyType)key_list[j].ExcelConfig.InstanceParam);
                        }
                    }
                }
                else
                {
                    b_bottom_left.gameObject.SetActive(false);
                }
            }
        }
    }

    #endregion
    
    #region callback

    void OnReset(INotification notification)
    {
        SetRewardData();
        SetKeyData();
    }

    void OnUpdateRoleState(INotification notification)
    {
        SetRoleStateData();
    }

    #endregion

    /// <summary>
    /// Key row item: maps one of the five key types to a sprite on b_key_name.
    /// </summary>
    public class key_item : MonoBehaviour
    {
        public Image b_key_name;
        
        public void Init(KeyType type)
        {
            string name_icon = string.Empty;

            // A value outside the five cases leaves name_icon as string.Empty, and that value is
            // still passed to ChangeSprite.
            switch (type)
            {
                case KeyType.Gold:
                    name_icon = "ui_mijing_jiemian_icon_jin";
                    break;
                case KeyType.Wood:
                    name_icon = "ui_mijing_jiemian_icon_mu";
                    break;
                case KeyType.Water:
                    name_icon = "ui_mijing_jiemian_icon_shui";
                    break;
                case KeyType.Fire:
                    name_icon = "ui_mijing_jiemian_icon_huo";
                    break;
                case KeyType.Soil:
                    name_icon = "ui_mijing_jiemian_icon_tu";
                    break;
            }
            
            GlobalFunction.ChangeSprite(b_key_name, name_icon);
        }
    }

    public class reward_item : MonoBehaviour
    {
        public YYRawImage b_icon;
    }

    /// <summary>
    /// Head card used for the current actor and for each partner. The two Init overloads differ in
    /// where quality comes from, how the icon is loaded and when the status text shows.
    /// </summary>
    public class state_item : MonoBehaviour
    {
        public YYRawImage b_icon;
        public Image b_quality_icon;
        public Image b_progress;
        public Image b_state_text;
        
        public void Init(PartnerInfo data)
        {
            GlobalFunction.ChangeSprite(b_quality_icon, GlobalFunction.GetHeadQualityBg(data.cfg.Quality));
            // Clamp01 keeps fillAmount within 0..1 even if the current HP is negative or above the
            // maximum.
            b_progress.fillAmount = Mathf.Clamp01((float) (data.curHp / data.hp));

            // The only difference between the two branches is the last ChangeRawImage argument,
            // which is true when the partner's current HP is 0 or less.
            if (data.curHp <= 0)
            {
                GlobalFunction.ChangeRawImage(b_icon, String.Format("headicon/{0}.png", data.SkinCfg.Icon), true);
            }
            else
            {
                GlobalFunction.ChangeRawImage(b_icon, String.Format("headicon/{0}.png", data.SkinCfg.Icon),false);
            }
            // Partner cards always hide the status text; only the actor card can show it.
            b_state_text.gameObject.SetActive(false);
        }

        public void Init(ActorInfo data)
        {
            GlobalFunction.ChangeSprite(b_quality_icon, GlobalFunction.GetHeadQualityBg(data.quality));
            GlobalFunction.ChangeRawImage(b_icon, String.Format("headicon/{0}.png", data.SkinCfg.Icon), false);
            b_progress.fillAmount = Mathf.Clamp01((float) (data.curHp / data.hp));

            // The status text follows the manager's dead flag for the current major rather than
            // this actor's curHp, and the icon is always loaded with false.
            if (WonderlandManager.Instance.CurrentMajorIsDead)
            {
                b_state_text.gameObject.SetActive(true);
            }
            else
            {
                b_state_text.gameObject.SetActive(false);
            }
        }
    }
}
