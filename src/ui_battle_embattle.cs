/*
 * Drives the battle-setup panel: it receives the player's card list by notification, sorts it,
 * fills a scroll view with pooled card buttons, and reports taps, filter choices and the start
 * request back through outgoing notifications. OnRefreshPanel creates the pool group that
 * ShowPartnerCardsList spawns from, so the refresh must run before any list-show notification is
 * handled. Card taps share the lastCardBtn field, which keeps at most one card raised at a time.
 * The portrait is loaded asynchronously and parented under b_lihui. OnDestroy releases the pool
 * group and any pending timer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Battle;
using TMPro;
using Newtonsoft.Json;

/// <summary>
/// 布置战斗-界面类
/// </summary>
class ui_battle_embattle : BaseUIPanel
{

    #region 变量
    //可拖动的角色卡牌
    ScrollRect b_partnerContainer;
    //立绘UI的节点
    Transform b_lihui;
    // 开战按钮
    Button b_startBtn;
    // 队长按钮
    Button b_leadBtn;
    // 搭档按钮
    Button b_fellowBtn;

    /// <summary>
    /// Parent of the quality filter buttons; OnPartnerClicked toggles its visibility, and
    /// OnRefreshPanel hides it.
    /// </summary>
    Transform b_filterHolder;
    //筛选用的屏蔽按钮
    Button b_bgBtn;
    //筛选按钮-白色
    Button b_filterWhiteBtn;
    //筛选按钮-绿色
    Button b_filterGreenBtn;
    //筛选按钮-蓝色
    Button b_filterBlueBtn;
    //筛选按钮-紫色
    Button b_filterPurpleBtn;
    //筛选按钮-全部
    Button b_filterAllBtn;
    //筛选按钮-橙色
    Button b_filterOrangeBtn;

    //英雄卡牌
    partnerCardBtn b_t_partnerCardBtn;

    /// <summary>
    /// Created in OnRefreshPanel and destroyed in OnDestroy; all card buttons in the list are
    /// spawned from it.
    /// </summary>
    PoolManager.PoolGroup partnerCardPoolGroup;
    PoolManager.PrefabPool partnerCardPool;

    /// <summary>
    /// The card currently raised by UpCard, or null when none is raised.
    /// </summary>
    partnerCardBtn lastCardBtn;
    /// <summary>
    /// Time.fixedTime of the last press; OnPartnerCardBtn compares it with the release time.
    /// </summary>
    float tipsTime;
    /// <summary>
    /// Id of the pending detail timer; 0 means no timer is pending.
    /// </summary>
    int tipsTimer;
    #endregion

    #region 实现接口
    /// <summary>
    /// The background stays hidden until OnPartnerListShow receives a list and turns it on.
    /// </summary>
    void Start()
    {
        transform.Find("bg").gameObject.SetActive(false);
    }

    /// <summary>
    /// 设置面板属性
    /// </summary>
    public override void SetPanlAttribite()
    {
        // Uses the runtime type name, so a subclass would register under its own name.
        PanelName = this.GetType().ToString();
        IsInStack = true;
    }

    /// <summary>
    /// 这里加入界面上的事件监听
    /// </summary>
    public override void AddComponentEvents()
    {
        Utility.SetButtonEvent(b_startBtn, OnStartBtnClicked);
        Utility.SetButtonEvent(b_leadBtn, OnMajorBtnClicked);
        Utility.SetButtonEvent(b_fellowBtn, OnPartnerClicked);

        // All six filter buttons share one handler, which tells them apart by reference.
        Utility.SetButtonEvent(b_filterWhiteBtn, OnPartnerFilterClicked);
        Utility.SetButtonEvent(b_filterGreenBtn, OnPartnerFilterClicked);
        Utility.SetButtonEvent(b_filterBlueBtn, OnPartnerFilterClicked);
        Utility.SetButtonEvent(b_filterPurpleBtn, OnPartnerFilterClicked);
        Utility.SetButtonEvent(b_filterOrangeBtn, OnPartnerFilterClicked);
        Utility.SetButtonEvent(b_filterAllBtn, OnPartnerFilterClicked);
        Utility.SetButtonEvent(b_bgBtn, OnBgClicked);
    }

    /// <summary>
    /// Behaves exactly like the fellow button: it flips the filter holder's visibility.
    /// </summary>
    void OnBgClicked(Button btn)
    {
        OnPartnerClicked();
    }

    void OnPartnerFilterClicked(Button btn)
    {

        // Any button not matched below, which includes the All button, keeps the All value.
        Battle.ActorQualityType type = ActorQualityType.All;
        if (btn == b_filterWhiteBtn)
        {
            type = ActorQualityType.White;
        }
        else if (btn == b_filterGreenBtn)
        {
            type = ActorQualityType.Green;
        }
        else if (btn == b_filterBlueBtn)
        {
            type = ActorQualityType.Blue;
        }
        else if (btn == b_filterPurpleBtn)
        {
            type = ActorQualityType.Purple;
        }
        else if (btn == b_filterOrangeBtn)
        {
            type = ActorQualityType.Orange;
        }
        // The holder is toggled before the chosen quality is broadcast.
        OnPartnerClicked();
        GlobalFunction.SendNotification(ENotificationIDs.ui_battle_embattle_partnerfilter, type);
    }

    /// <summary>
    /// A toggle rather than a show, so two calls in a row leave the holder as it was.
    /// </summary>
    void OnPartnerClicked()
    {
        b_filterHolder.gameObject.SetActive(!b_filterHolder.gameObject.activeSelf);
    }

    void OnMajorBtnClicked()
    {
        GlobalFunction.SendNotification(ENotificationIDs.ui_battle_embattle_show_majorlist);
    }

    /// <summary>
    /// 注册通知和处理函数
    /// </summary>
    public override void RegNotifacationAndHandler()
    {
        RegNotifacationAndHandler(ENotificationIDs.ui_battle_embattle_partnerlist_show, OnPartnerListShow);
        RegNotifacationAndHandler(ENotificationIDs.ui_battle_embattle_partnerlist_update, OnPartnerListUpdate);
        RegNotifacationAndHandler(ENotificationIDs.ui_battle_embattle_change_lihui, OnChangeLihui);
    }

    /// <summary>
    /// 换立绘
    /// </summary>
    /// <param name="noti"></param>
    void OnChangeLihui(INotification noti)
    {
        // Body must be a boxed int, or the unboxing cast throws. The id selects the Major config,
        // and that config's Skin_id selects the skin whose Image3d is loaded.
        int skinId = (int)noti.Body;
        TDStruct.Major heroCfg = ActorConfig.instance.Get(skinId);
        TDStruct.MajorSkin heroSkinTableInfo = ActorSkinConfig.instance.Get(heroCfg.Skin_id);
        // 立绘
        Proxy<GameStoryProxy>.Instance.LoadGameObject(heroSkinTableInfo.Image3d, OnLihuiLoadCallback);
    }

    /// <summary>
    /// Only the first child is removed, which is enough while OnLihuiLoadCallback keeps a single
    /// portrait under the node.
    /// </summary>
    void DesotryLihui()
    {
        if (b_lihui.transform.childCount > 0)
            UnityEngine.Object.DestroyImmediate(b_lihui.transform.GetChild(0).gameObject);
    }

    /// <summary>
    /// 立绘加载
    /// </summary>
    /// <param name="name"></param>
    /// <param name="p_obj"></param>
    void OnLihuiLoadCallback(string name, GameObject p_obj)
    {
        // Unity's overloaded equality reports a destroyed node as null, so a load that finishes
        // after the panel is gone discards its object.
        if (b_lihui == null)
        {
            UnityEngine.Object.DestroyImmediate(p_obj);
            return;
        }
        // 清空原有立绘
        DesotryLihui();

        // The layer is copied from the node so the same camera that draws the panel draws the
        // portrait.
        ui_story.set_layer(p_obj, b_lihui.gameObject.layer);
        // The local transform is reset after parenting so the portrait sits at the node's origin
        // with unit scale.
        p_obj.transform.parent = b_lihui;
        p_obj.transform.localPosition = Vector3.zero;
        p_obj.transform.localRotation = Quaternion.Euler(0, 0, 0);
        p_obj.transform.localScale = Vector3.one;
    }

    void OnPartnerListUpdate(INotification noti)
    {
        // Body maps card id to selected state. Cards whose id is absent keep their current
        // selection image.
        Dictionary<long, bool> content = noti.Body as Dictionary<long, bool>;
        for (int i = 0; i < b_partnerContainer.content.transform.childCount; i++)
        {
            partnerCardBtn _partnerCardBtn = b_partnerContainer.content.transform.GetChild(i).GetComponent<partnerCardBtn>();
            if (content.ContainsKey(_partnerCardBtn.voActorCard.id))
            {
                _partnerCardBtn.b_selectImg.gameObject.SetActive(content[_partnerCardBtn.voActorCard.id]);
            }
        }
    }

    /// <summary>
    /// 刷新佣兵列表
    /// </summary>
    /// <param name="noti"></param>
    void OnPartnerListShow(INotification noti)
    {
        transform.Find("bg").gameObject.SetActive(true);
        // The list is sorted in place, so the sender's list is reordered as well.
        List<VOActorCard> content = noti.Body as List<VOActorCard>;
        // Descending order by level, then stars, then quality, then awakened before not awakened,
        // then cfgId. For example, x at level 10 and y at level 12 returns 2, so y comes first.
        content.Sort(delegate(VOActorCard x, VOActorCard y)
        {
            if (y.level == x.level)
            {
                if (y.stars == x.stars)
                {
                    if (y.quality == x.quality)
                    {
                        if (y.isWake == x.isWake)
                        {
                            return y.actorInfo.cfgId - x.actorInfo.cfgId;
                        }
                        else
                        {
                            return (y.isWake ? 1 : 0) - (x.isWake ? 1 : 0);
                        }
                    }
                    else
                    {
                        return y.quality - x.quality;
                    }
                }
                else
                {
                    return y.stars - x.stars;
                }
            }
            else
            {
                return y.level - x.level;
            }
        });
        ShowPartnerCardsList(content);
    }

    /// <summary>
    /// 刷新面板
    /// </summary>
    /// <param name="obj"></param>
    public override void OnRefreshPanel(object obj)
    {
        if (obj != null)
        {
            // obj must be a boxed BattleType. Wonderland battles hide the lead and fellow buttons,
            // and nothing in this panel shows them again.
            BattleType type = (BattleType)obj;
            if (type == BattleType.Wonderland_Battle)
            {
                b_leadBtn.gameObject.SetActive(false);
                b_fellowBtn.gameObject.SetActive(false);
            }
        }

        // A new pool group is created on every refresh.
        partnerCardPoolGroup = PoolManager.PoolManager.groups.Create("partnerCardBtn");
        partnerCardPool = new PoolManager.PrefabPool();
        partnerCardPool.prefab = b_t_partnerCardBtn.transform;
        partnerCardPoolGroup.CreatePool(partnerCardPool);

        b_filterHolder.gameObject.SetActive(false);
    }

    /// <summary>
    /// 佣兵卡片列表
    /// </summary>
    /// <param name="vOActorCards"></param>
    void ShowPartnerCardsList(List<VOActorCard> vOActorCards)
    {
        // Until step 0 of guide group 4 is finished, horizontal scrolling is turned off. This
        // method never turns it back on.
        if (!Proxy<GuideProxy>.Instance.IsGuideGroupFinish(4, 0))
        {
            b_partnerContainer.horizontal = false;
        }

        // 回收所有的子节点
        partnerCardPoolGroup.DespawnAll();
        for (int i = 0; i < vOActorCards.Count; i++)
        {
            VOActorCard vo = vOActorCards[i];
            // 创建新的子节点
            Transform child = partnerCardPoolGroup.Spawn(b_t_partnerCardBtn.transform, b_partnerContainer.content.transform);
            partnerCardBtn cardBtn = child.GetComponent<partnerCardBtn>();

            cardBtn.b_hb_lv.text = vo.level.ToString();
            cardBtn.b_selectImg.gameObject.SetActive(vo.isFighting);
            cardBtn.voActorCard = vo;
            cardBtn.b_deadImg.gameObject.SetActive(vo.currHp <= 0);

            // Rows alternate backgrounds: even indexes use bg_1 and odd indexes use bg_2. For
            // example, index 3 shows bg_2.
            cardBtn.b_bg_1.gameObject.SetActive(i % 2 == 0);
            cardBtn.b_bg_2.gameObject.SetActive(!(i % 2 == 0));

            GlobalFunction.SetPartnerStar(cardBtn.b_gou_yu, vo.stars, vo.isWake);
            GlobalFunction.ChangeSprite(cardBtn.b_quality_bg, GlobalFunction.GetHeadQualityBg(vo.quality));
            // The icon path is built as "headicon/" + icon + ".png". The last argument is true for
            // dead cards, the same test that shows b_deadImg.
            GlobalFunction.ChangeRawImage(cardBtn.b_icon, "headicon/" + vo.icon + ".png", vo.currHp <= 0);
            Button btn = BattleHelper.GetComponentAnyway<Button>(cardBtn.gameObject);
            // Pooled buttons are reused, so old listeners are cleared first; otherwise one tap
            // would also fire closures bound to earlier cards.
            btn.onClick.RemoveAllListeners();
            btn.onClick.AddListener(() =>
            {
                ClickPartnerList(cardBtn);
                GlobalFunction.SendNotification(ENotificationIDs.guide_sub_click_button, cardBtn.gameObject.name);
            });

            // Long press opens the partner panel only after the guide step is done, and needs a
            // 0.8 second hold.
            if (Proxy<GuideProxy>.Instance.IsGuideGroupFinish(4, 0))
            {
                Utility.AddLongPressEvent(cardBtn.gameObject, () =>
                {
                    // A pooled card may have been despawned or re-bound since the closure was
                    // made, so each link in the chain is checked before use.
                    if (cardBtn == null || cardBtn.voActorCard == null || cardBtn.voActorCard.actorInfo == null || cardBtn.voActorCard.actorInfo.partnerInfo == null)
                    {
                        return;
                    }

                    ui_arena_partnerinformation.OpenPartnerPanel(cardBtn.voActorCard.actorInfo.partnerInfo.Partner, (start, o) =>
                    {
                        // Sends the opened panel's GraphicRaycaster to the battle selection logic.
                        GlobalFunction.SendNotification(ENotificationIDs.battle_select_set_graphicraycaster, start.GetComponent<GraphicRaycaster>());
                    });
                }, 0.8f);
            }
        }
    }

    /// <summary>
    /// On press, it schedules ShowPartnerInfoDetail for 0.5 s later with the card id. On a release
    /// within 0.5 s, it cancels the timer. For example, a press at 3.0 and a release at 3.3 gives
    /// 0.3, so the timer is removed and no detail opens.
    /// </summary>
    void OnPartnerCardBtn(GameObject item, bool isDown)
    {
        partnerCardBtn _partnerCardBtn = item.GetComponent<partnerCardBtn>();
        if (isDown)
        {
            tipsTime = Time.fixedTime;
            tipsTimer = TimerManager.instance.AddTimerAction(0.5f, (id) =>
             {
                 ShowPartnerInfoDetail((long)id);
             }, _partnerCardBtn.voActorCard.id, false);
        }
        else
        {
            if (Time.fixedTime - tipsTime < 0.5f)
            {
                if (tipsTimer > 0)
                {
                    TimerManager.instance.RemoveTimer(tipsTimer);
                }
                tipsTimer = 0;
            }
        }
    }

    /// <summary>
    /// 点击UI卡牌，或者上阵
    /// </summary>
    /// <param name="cardBtn"></param>
    void ClickPartnerList(partnerCardBtn cardBtn)
    {
        // Cards with zero or negative HP ignore taps.
        if (cardBtn.voActorCard.currHp <= 0)
        {
            return;
        }
        Debug.Log("on Card btn click!");

        // The previous card is always lowered first, which keeps at most one card raised.
        if (null != lastCardBtn)
        {
            DownCard(lastCardBtn);
        }

        // 点击同一个角色卡牌两次
        if (cardBtn == lastCardBtn)
        {
            lastCardBtn = null;
            // 通知VC进行戴牌逻辑操作
            GlobalFunction.SendNotification(ENotificationIDs.ui_battle_embattle_partnerlist_cancel, cardBtn.voActorCard);
        }
        else
        {
            UpCard(cardBtn);
            lastCardBtn = cardBtn;
            // 通知VC进行戴牌逻辑操作
            GlobalFunction.SendNotification(ENotificationIDs.ui_battle_embattle_partnerlist_touch, cardBtn.voActorCard);
        }
    }

    /// <summary>
    /// 卡牌详细
    /// </summary>
    /// <param name="partner_id"></param>
    void ShowPartnerInfoDetail(long partner_id)
    {
        // The role panel opens on the partner tab, and its callback sends the id that selects
        // which partner it shows.
        ui_role.OpenPanel((a, b) =>
        {
            GlobalFunction.SendNotification(ENotificationIDs.role_partner_info, partner_id);
        }, RolePanelType.E_Partner);
    }

    /// <summary>
    /// 上提UI卡牌
    /// </summary>
    /// <param name="cardBtn"></param>
    void UpCard(partnerCardBtn cardBtn)
    {
        if (null == cardBtn)
        {
            return;
        }

        // The offset is 0.5 in world units, so its on-screen size depends on the canvas scale.
        // DownCard undoes it exactly, and that only holds if every UpCard is paired with one
        // DownCard.
        RectTransform _rectTransform = cardBtn.b_pos.GetComponent<RectTransform>();
        Vector3 pos = _rectTransform.position;
        pos.y += 0.5f;
        _rectTransform.position = pos;
    }

    /// <summary>
    /// 下拉UI卡牌
    /// </summary>
    /// <param name="cardBtn"></param>
    void DownCard(partnerCardBtn cardBtn)
    {
        if (null == cardBtn)
        {
            return;
        }

        // This is the mirror of UpCard and subtracts the same 0.5.
        RectTransform _rectTransform = cardBtn.b_pos.GetComponent<RectTransform>();
        Vector3 pos = _rectTransform.position;
        pos.y -= 0.5f;
        _rectTransform.position = pos;
    }
    #endregion

    #region 事件回调
    void OnStartBtnClicked()
    {
        GlobalFunction.SendNotification(ENotificationIDs.ui_battle_start);
    }

    /// <summary>
    /// Destroys the pool group and any pending detail timer so neither outlives the panel.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
        if (partnerCardPoolGroup != null)
        {
            partnerCardPoolGroup.Destroy();
        }

        if (tipsTimer > 0)
        {
            TimerManager.instance.RemoveTimer(tipsTimer);
            tipsTimer = 0;
        }
    }

    #endregion

    /// <summary>
    /// Component on the pooled card prefab; ShowPartnerCardsList fills its fields from a
    /// VOActorCard.
    /// </summary>
    public class partnerCardBtn : MonoBehaviour
    {
        public Transform b_pos;
        public Image b_bg_1;
        public Image b_bg_2;
        //头像
        public YYRawImage b_icon;
        // 头像品质底色
        public Image b_quality_bg;
        /// <summary>
        /// 勾玉
        /// </summary>
        public Transform b_gou_yu;
        public TextMeshProUGUI b_hb_lv;
        public Image b_lv_max;
        //技能图标
        public Image b_icon_none;
        //选中状态
        public Image b_selectImg;
        // 死亡状态
        public Image b_deadImg;

        /// <summary>
        /// Card data bound at spawn time. OnPartnerListUpdate matches it by id, and the tap and
        /// long-press handlers read from it.
        /// </summary>
        public VOActorCard voActorCard;
    }
}
/// <summary>
/// 佣兵卡牌信息实体类
/// </summary>
class VOActorCard
{
    /// <summary>
    /// Key used by OnPartnerListUpdate's dictionary and by the detail timer.
    /// </summary>
    public long id;
    public int level;
    public bool isFighting;
    public int stars;
    public bool isWake;
    /// <summary>
    /// Compared numerically in the sort, where a higher value comes first, and mapped to a
    /// background sprite by GetHeadQualityBg.
    /// </summary>
    public int quality;
    public string icon;
    /// <summary>
    /// Zero or below marks the card dead: it gets the dead image, a dimmed icon, and taps are
    /// ignored.
    /// </summary>
    public int currHp;
    public BattleActorInfo actorInfo;
}
