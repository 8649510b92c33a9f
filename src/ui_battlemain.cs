/*
 * Drives the battle screen's overlay: the animated turn-order strip, the skill bar with
 * press-and-hold tips, the pip-by-pip energy display, the boss panel with its skills and buffs,
 * and the round, wave, coin, countdown, auto and speed controls. Almost all updates arrive as
 * notifications whose handlers are registered in RegNotifacationAndHandler, and each handler casts
 * the notification body to the type it expects. OnRefreshPanel must run before any handler,
 * because it creates the pool groups that the strip and skill bar spawn from. Several TimerManager
 * ids and the last DOTween tweener are kept in fields so that a repeat call can cancel the
 * previous timer and OnDestroy can clear everything.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using PoolManager;
using TMPro;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.Rendering;

/// <summary>
/// Panel class; the b_ fields are the widgets it drives and the b_t_ fields are template objects
/// that the pools clone.
/// </summary>
class ui_battlemain : BaseUIPanel
{
    /// <summary>
    /// Per-icon state written by ShowSkills and read back by the click and tip handlers, so these
    /// handlers need nothing beyond the pressed GameObject.
    /// </summary>
    public class skillIcon : MonoBehaviour
    {
        public Transform b_aniContainer;
        public Image b_selecetImg;
        public YYRawImage b_iconImgR;
        public Image b_energyBg;
        public TextMeshProUGUI b_energyTxt;
        public TextMeshProUGUI b_cdTxt;
        public int id;
        public bool canCast;
        public Battle.SkillUnreleasableReason reason;
        public Battle.SkillType skillType;
    }

    /// <summary>
    /// One portrait in the turn-order strip; info ties it to its actor, and GetSeqItem matches on
    /// info.id.
    /// </summary>
    public class seqItem : MonoBehaviour
    {
        public Image b_actionImg;
        public Image b_border;
        public YYRawImage b_posImg;
        public ui_battlemain_seqInfo info;
    }
    public class boss_skill_icon : MonoBehaviour
    {
    }
    public class bufficon : MonoBehaviour
    {
        public TextMeshProUGUI b_turn;
    }
    public class linghuoItem : MonoBehaviour
    {
        public Image b_on;
    }
    TextMeshProUGUI b_roundTxt;
    Transform b_skillContainer;
    GridLayoutGroup b_skillGrid;
    Transform b_energyGrid;
    /// <summary>
    /// Energy targets waiting to be animated. RefreshEnergy takes them one at a time, so a burst of
    /// updates plays out in order rather than jumping to the last value.
    /// </summary>
    Queue<int> energyQueue = new Queue<int>();
    Button b_chatBtn;
    Transform b_seqContainer;
    Button b_autoBtn;
    Button b_speedBtn;
    Button b_exitBtn;
    Text b_countdownTxt;
    TextMeshProUGUI b_time;

    // boss领域
    Transform b_boss;
    Image b_boss_hp_bar;
    TextMeshProUGUI b_boss_hp_txt;
    YYRawImage b_bossicon;
    TextMeshProUGUI b_bosslevel;
    GridLayoutGroup b_boss_skill_grid;
    GridLayoutGroup b_boss_buff_grid;
    GridLayoutGroup b_boss_debuff_grid;
    Transform b_golddungeon;
    Text b_text;
    /// <summary>
    /// Declared alongside the other fields but not read by any method shown here.
    /// </summary>
    private readonly Vector3 itemScale = new Vector3(0.5f, 0.5f, 1);
    seqItem b_t_seqItem;
    skillIcon b_t_skillIcon;
    bufficon b_t_bufficon;
    boss_skill_icon b_t_boss_skill_icon;
    TextMeshProUGUI b_linghuo_num;
    linghuoItem b_t_linghuoItem;
    Transform b_linhuo_tip_panel;
    Text b_tip_txt;
    Button b_xingdong;
    /// <summary>
    /// Turn order as last shown; null until the first ShowSeq, which is what makes SwapSeq lay the
    /// strip out from scratch instead of animating a turn change.
    /// </summary>
    List<ui_battlemain_seqInfo> curSeq;
    PoolGroup skillPoolGroup;
    PoolGroup seqPoolGroup;
    PrefabPool skillPool;
    PrefabPool seqPool;
    /// <summary>
    /// Only the most recently started tween is kept; ShowItemDownMovie chains its completion
    /// callback to it and OnDestroy kills it.
    /// </summary>
    Tweener tweener;
    /// <summary>
    /// TimerManager ids, where 0 means nothing pending; every method that starts a timer first
    /// removes the previous one held in the same field.
    /// </summary>
    int timer;
    int skillTimer;
    int energyTimer;
    int canvasOrder;
    int curEnergy;
    /// <summary>
    /// Number of energy pips currently lit, which chases curEnergy one step per timer tick in
    /// ShowEnergyAnim.
    /// </summary>
    int visbleEnergy;
    bool isEnergyAnim;
    Ease ease = Ease.OutBack;
    const float xSpeedTime = 1f;
    const float ySpeedTime = 0.3f;
    const float skillSmallItemYPos = 0f;
    /// <summary>
    /// Strip layout: the first slots are spaced seqItemWidth apart from seqStartPos, and later
    /// slots share seqPilerWidth (see GetSeqItemPos).
    /// </summary>
    const int seqItemWidth = 60;
    const int seqStartPos = -191;
    const int seqPilerWidth = 200;
    int max_rount;
    /// <summary>
    /// Local offset that lifts the selected skill icon's animation container;
    /// ResetSkillSelectBorder puts it back to zero.
    /// </summary>
    readonly Vector3 skillItemAnimPos = new Vector3(0, 5, 0);
    int linghuoTipTimer;
    float tipsTime;
    int tipsTimer;
    /// <summary>
    /// Last energy-tip payload: [0] is the number of pips to light and [1] the number shown after
    /// "+" and in the click tip.
    /// </summary>
    int[] linghuoMsg = new int[2];
    /// <summary>
    /// Set when the cannot-cast tip opens; no shown code reads it back.
    /// </summary>
    bool notCastShotTipOpened = false;

    public override void SetPanlAttribite()
    {
        PanelName = (this.GetType()).ToString();
        IsInStackAndFullScreen = true;
        IsInStack = true;
    }

    public override void AddComponentEvents()
    {
        Utility.AddButtonEvent(b_exitBtn, OnExitBtnClicked);
        Utility.AddButtonEvent(b_chatBtn, OnChatBtnClicked);
        Utility.AddButtonEvent(b_autoBtn, OnAutoBtnClicked);
        Utility.AddButtonEvent(b_speedBtn, OnSpeedBtnClicked);
        Utility.AddButtonEvent(b_xingdong, OnLinghuoTipClicked);
    }

    public override void RegNotifacationAndHandler()
    {
        // Each notification id is routed to its handler here, and every handler assumes the body
        // type it casts to: a list for seq and skills, int for round, energy, countdown, coin and
        // speed, bool for auto, int[2] for the energy tip, boss HP and wave.
        RegNotifacationAndHandler(ENotificationIDs.ui_battlemain_show_seq, ShowSeq);
        RegNotifacationAndHandler(ENotificationIDs.ui_battlemain_show_skill, ShowSkills);
        RegNotifacationAndHandler(ENotificationIDs.ui_battlemain_hide_skill, HideSkills);
        RegNotifacationAndHandler(ENotificationIDs.ui_battlemain_set_energy, SetEnergy);
        RegNotifacationAndHandler(ENotificationIDs.ui_battlemain_set_energy_tip, SetEnergyTip);
        RegNotifacationAndHandler(ENotificationIDs.ui_battlemain_set_round, SetRound);
        RegNotifacationAndHandler(ENotificationIDs.ui_battlemain_set_round_max, SetRoundMax);
        RegNotifacationAndHandler(ENotificationIDs.ui_battlemain_countdown, CountDown);
        RegNotifacationAndHandler(ENotificationIDs.ui_battlemain_autofight, ForceAutoFight);
        RegNotifacationAndHandler(ENotificationIDs.ui_battlemain_only_set_autofight_btn, OnlySetAutoFight);
        RegNotifacationAndHandler(ENotificationIDs.ui_battlemain_show_boss, OnShowBoss);
        RegNotifacationAndHandler(ENotificationIDs.ui_battlemain_hide_boss, OnHideBoss);
        RegNotifacationAndHandler(ENotificationIDs.ui_battlemain_set_boss_buff, OnSetBossBuff);
        RegNotifacationAndHandler(ENotificationIDs.ui_battlemain_set_boss_hp, OnSetBossHp);
        RegNotifacationAndHandler(ENotificationIDs.ui_battlemain_show_wave, OnShowWave);
        RegNotifacationAndHandler(ENotificationIDs.ui_battlemain_hide_wave, OnHideWave);
        RegNotifacationAndHandler(ENotificationIDs.ui_battlemain_show_coin, OnShowCoin);
        RegNotifacationAndHandler(ENotificationIDs.ui_battlemain_hide_coin, OnHideCoin);
        RegNotifacationAndHandler(ENotificationIDs.ui_battlemain_hide_chat, OnHideChat);
        RegNotifacationAndHandler(ENotificationIDs.ui_battlemain_hide_auto, OnHideAuto);
        RegNotifacationAndHandler(ENotificationIDs.ui_battlemain_hide_sped, OnHideSped);
        
        RegNotifacationAndHandler(ENotificationIDs.ui_battlemain_change_sped, OnChangeSpeed);
        
    }
     
    /// <summary>
    /// Runs before any notification handler can work, because ShowSeq and ShowSkills spawn from the
    /// pool groups created here.
    /// </summary>
    public override void OnRefreshPanel(object obj)
    {
        // Resets this panel's own Canvas sorting order to 0 on every refresh.
        this.GetComponent<Canvas>().sortingOrder = 0;
        skillPoolGroup = PoolManager.PoolManager.groups.Create("skillIcon");
        seqPoolGroup = PoolManager.PoolManager.groups.Create("seqItem");
        skillPool = new PrefabPool();
        seqPool = new PrefabPool();
        skillPool.logMessages = false;
        seqPool.logMessages = false;
        // The hidden template objects double as the pool prefabs, so spawned icons are copies of
        // them.
        skillPool.prefab = b_t_skillIcon.transform;
        seqPool.prefab = b_t_seqItem.transform;
        skillPoolGroup.CreatePool(skillPool);
        seqPoolGroup.CreatePool(seqPool);
        b_roundTxt.gameObject.SetActive(false);
        // isSend is false so that the auto button shows the BattleManager state without sending
        // the auto-fight notification back.
        SetAutoBtnState(Battle.BattleManager.instance.AutoBattle, false);
        // The skill bar starts hidden until a show_skill notification arrives; HideSkills also
        // closes any open tip.
        HideSkills(null);
        b_countdownTxt.gameObject.SetActive(false);
        b_boss.gameObject.SetActive(false);
        Main.SubWaitOther();
        // When the related system is not active the buttons are hidden at refresh; nothing in this
        // class shows them again.
        if (!Proxy<SystemActiveProxy>.Instance.IsSystemActive(SystemType.e_setting))
        {
            b_exitBtn.gameObject.SetActive(false);
        }
        if (!Proxy<SystemActiveProxy>.Instance.IsSystemActive(SystemType.e_battle_speed))
        {
            b_speedBtn.gameObject.SetActive(false);
        }
    }

    void ShowSeq(INotification notification)
    {
        List<ui_battlemain_seqInfo> seq = notification.Body as List<ui_battlemain_seqInfo>;
        SwapSeq(seq);
    }

    /// <summary>
    /// Caches the first list it receives and lays out the strip. After that, each new list animates
    /// a turn change: the front item rises to y = 70, and when that tween completes
    /// ShowItemDownMovie slides the whole strip into the new order.
    /// </summary>
    void SwapSeq(List<ui_battlemain_seqInfo> seq)
    {
        if (curSeq == null)
        {
            curSeq = seq;
            for (int i = 0; i < seq.Count; i++)
            {
                seqItem item = AddSeqItem(seq[i]);
            }
            SortMovie();
        }
        else
        {
            // curSeq[0] is the actor whose turn just ended; its action marker is hidden before it
            // lifts out of the row.
            seqItem item = GetSeqItem(curSeq[0]);
            item.b_actionImg.gameObject.SetActive(false);
            tweener = item.GetComponent<RectTransform>().DOAnchorPosY(70 , ySpeedTime).SetEase(Ease.OutExpo).OnComplete(() =>
            {
                ShowItemDownMovie(seq);
            });
            
        }
    }
    /// <summary>
    /// Returns the x position of a slot. With fewer than 6 items, or for the first three slots, the
    /// spacing is even: index 2 gives -191 + 2*60 = -71. From slot 3 on in a longer list, the slots
    /// share 200 units using integer division: with total 7, 200/4 = 50, so index 5 gives -11 +
    /// 50*2 = 89. Index 3 gives -11 in both formulas, so the two ranges join without a gap.
    /// </summary>
    float GetSeqItemPos(int index, int total)
    {
        float res = 0;
        if(index < 3 || total < 6)
        {
            res = seqStartPos + index * seqItemWidth;
        }
        else
        {
            res = -11 + seqPilerWidth / (total - 3) * (index - 3);
        }
        return res;
    }

    /// <summary>
    /// Tweens every item in curSeq to its slot x. It then starts a 0.5 s timer that turns on the
    /// action marker of the front item, replacing any timer still pending from an earlier call.
    /// </summary>
    void SortMovie()
    {
        // maxWidth is computed but not used further.
        float maxWidth = b_seqContainer.GetComponent<RectTransform>().rect.width;
        seqItem item;
        float px = 0;
        for (int i = 0; i < curSeq.Count; i++)
        {
            item = GetSeqItem(curSeq[i]);
            // Items are moved to first sibling in list order, so curSeq[0] ends up as the last
            // sibling and is drawn on top of the rest.
            item.transform.SetAsFirstSibling();
            px = GetSeqItemPos(i, curSeq.Count);
            tweener = item.transform.DOLocalMoveX(px, xSpeedTime).SetEase(Ease.OutQuad);
            item.b_actionImg.gameObject.SetActive(false);
        }
        if(timer > 0)
        {
            TimerManager.instance.RemoveTimer(timer);
        }
        timer = TimerManager.instance.AddTimerAction(0.5f, (obj) =>
        {
            // The lambda looks up curSeq[0] when the timer fires, not when it was set, so it marks
            // the front of whatever order is current at that time.
            item = GetSeqItem(curSeq[0]);
            item.b_actionImg.gameObject.SetActive(true);
        }, null, false);
    }

    /// <summary>
    /// Runs after the front item has been raised. The raised item (y &gt; 0) is moved to the last
    /// slot of the new list and dropped back to y = 0. Every other active item shifts one slot
    /// left, from its old index in curSeq. When the tween stored in tweener completes, the data is
    /// reconciled and SortMovie lays out the final order.
    /// </summary>
    void ShowItemDownMovie(List<ui_battlemain_seqInfo> seq)
    {
        seqItem item;
        RectTransform rect;
        Vector2 orgPos;
        for (int i = 0; i < b_seqContainer.childCount; i++)
        {
            item = b_seqContainer.GetChild(i).GetComponent<seqItem>();
            if (item.gameObject.activeSelf == false) continue;
            rect = item.GetComponent<RectTransform>();
            orgPos = rect.anchoredPosition;
            // Only the item lifted in SwapSeq sits above 0, so this branch picks out the actor
            // that just acted and sends it to the back of the queue.
            if (orgPos.y > 0)
            {
                orgPos.x = GetSeqItemPos(seq.Count - 1, seq.Count);
                rect.anchoredPosition = orgPos;
                tweener = rect.DOAnchorPosY(0, ySpeedTime).SetEase(ease);
            }
            else
            {
                // Uses the old curSeq index, so an item at index 2 tweens to slot 1.
                int index = curSeq.FindIndex((info) =>
                {
                    return info.id == item.info.id;
                });
                rect.DOAnchorPosX(GetSeqItemPos(index-1, seq.Count), ySpeedTime).SetEase(ease);
            }
        }
        // Attached to the tween last stored in tweener inside the loop, which is the drop of the
        // raised item.
        tweener.OnComplete(() =>
        {
            ResortSeq(seq);
            if(timer > 0)
            {
                TimerManager.instance.RemoveTimer(timer);
            }
            // A short 0.1 s gap separates the reconciliation from the final SortMovie pass, and
            // any timer still pending from SortMovie is cancelled first.
            timer = TimerManager.instance.AddTimerAction(0.1f, (obj) =>
            {
                SortMovie();
            }, null, false);
        });
    }

    /// <summary>
    /// Spawns a strip item from the pool into the container. It picks the border sprite by side and
    /// the portrait from the actor's iconId, with the action marker off until SortMovie turns it
    /// on.
    /// </summary>
    seqItem AddSeqItem(ui_battlemain_seqInfo info)
    {
        Transform tb_seqContainer = b_seqContainer.transform;
        seqItem item = seqPoolGroup.Spawn(b_t_seqItem.transform, tb_seqContainer).GetComponent<seqItem>();
        item.info = info;
        GlobalFunction.ChangeSprite(item.b_border, info.isSelfSide ? "ui_zhandou_jiemian_touxiangkuang01" : "ui_zhandou_jiemian_touxiangkuang02");
        GlobalFunction.ChangeRawImage(item.b_posImg, string.Format("headicon/{0}.png", info.iconId), false, false);
        item.b_actionImg.gameObject.SetActive(false);
        return item;
    }

    /// <summary>
    /// Returns the item to its pool, parented back under the pool's own transform.
    /// </summary>
    void RemoveSeqItem(ui_battlemain_seqInfo info)
    {
        seqItem item = GetSeqItem(info);
        seqPoolGroup.Despawn(item.transform, seqPool.parent);
    }

    /// <summary>
    /// Linear search over the container's active children by info.id. Despawned (inactive) children
    /// are skipped, and the result is null if no active item matches.
    /// </summary>
    seqItem GetSeqItem(ui_battlemain_seqInfo info)
    {
        Transform tb_seqContainer = b_seqContainer.transform;
        for (int i = 0; i < tb_seqContainer.childCount; i++)
        {
            seqItem item = tb_seqContainer.GetChild(i).GetComponent<seqItem>();
            if (item.gameObject.activeSelf == false) continue;
            if (item.info.id == info.id) return item;
        }
        return null;
    }

    /// <summary>
    /// Matches the widgets to the new order by id. It despawns items whose id is gone, spawns items
    /// for ids that are new, and finally adopts seq as curSeq. A stack collects the changes so that
    /// curSeq is not changed while it is being searched.
    /// </summary>
    void ResortSeq(List<ui_battlemain_seqInfo> seq)
    {
        Stack<ui_battlemain_seqInfo> s = new Stack<ui_battlemain_seqInfo>();
        for (int i = 0; i < curSeq.Count; i++)
        {
            if (!seq.Exists((itemInfo) =>
            {
                return itemInfo.id == curSeq[i].id;
            }))
            {
                s.Push(curSeq[i]);
            }
        }
        ui_battlemain_seqInfo temp;
        while(s.Count > 0)
        {
            temp = s.Pop();
            RemoveSeqItem(temp);
            curSeq.Remove(temp);
        }
        // This pass checks curSeq after the removals, so ids shared by both lists keep their
        // existing items and their positions.
        for (int i = 0; i < seq.Count; i++)
        {
            if (!curSeq.Exists((itemInfo) =>
            {
                return itemInfo.id == seq[i].id;
            }))
            {
                s.Push(seq[i]);
            }
        }
        while (s.Count > 0)
        {
            temp = s.Pop();
            AddSeqItem(temp);
            curSeq.Add(temp);
        }
        // Replaces the list that was just edited with the incoming list, which already holds the
        // complete new order.
        curSeq = seq;
    }

    /// <summary>
    /// Cancels a pending reveal from an earlier ShowSkills before rebuilding, so that old items are
    /// not switched on over the new set.
    /// </summary>
    void ShowSkills(INotification notification)
    {
        if(skillTimer > 0)
        {
            TimerManager.instance.RemoveTimer(skillTimer);
            skillTimer = 0;
        }
        ShowSkills(notification.Body as List<ui_battlemain_skill>);
        b_skillContainer.gameObject.SetActive(true);

        //通知引导表该播动画啦
        Animation _animation = b_skillContainer.transform.Find("e_ui_shanmianzhankai/e_ui_shanmianzk").gameObject.GetComponent<Animation>();
        Proxy<GuideProxy>.Instance.WaitAnimationFinish(_animation,"e_ui_shanmianzk");
    }

    void HideSkills(INotification notification)
    {
        b_skillContainer.gameObject.SetActive(false);
        CloseTips();
    }

    /// <summary>
    /// Rebuilds the skill bar from scratch: DespawnAll clears the previous icons, and one pooled
    /// icon is spawned per entry and filled from BattleSkillConfig. The icons stay hidden until the
    /// panel's "ui_battlemain_in" clip has had time to play. Then they are shown together, the
    /// first is marked selected, and one frame later guide_sub_anima_end is sent.
    /// </summary>
    void ShowSkills(List<ui_battlemain_skill> skillList)
    {
        Transform tb_skillContainer = b_skillGrid.transform;
        List<ui_battlemain.skillIcon> itemList = new List<ui_battlemain.skillIcon>();
        skillPoolGroup.DespawnAll();
        ui_battlemain.skillIcon item;
        TDStruct.BattleSkill tdbs;
        Button btn;
        Transform canvas;
        for (int i = 0; i < skillList.Count; i++)
        {
            item = skillPoolGroup.Spawn(b_t_skillIcon.transform, tb_skillContainer).GetComponent<ui_battlemain.skillIcon>();
            tdbs = BattleSkillConfig.instance.Get(skillList[i].id);
            item.id = tdbs.Id;
            // A cooldown of 0 or below shows no number, so a ready skill has a blank cooldown
            // label.
            item.b_cdTxt.text = skillList[i].cd <= 0 ? string.Empty : skillList[i].cd.ToString();
            item.canCast = skillList[i].canCast;
            item.reason = skillList[i].reason;
            item.b_energyTxt.text = tdbs.Energy.ToString();
            item.transform.SetSiblingIndex(i);
            item.skillType = (Battle.SkillType)tdbs.Skill_type;
            // The third argument is true only for an active skill that cannot be cast; passive
            // skills always pass false.
            GlobalFunction.ChangeRawImage(item.b_iconImgR.GetComponent<UnityEngine.UI.RawImage>(), string.Format("skill/{0}.png", tdbs.Icon), item.skillType == Battle.SkillType.ActorActive ? !skillList[i].canCast : false, false);
            canvas = item.transform.Find("b_aniContainer/Image/e_ui_beidongjineng");
            // The passive-skill effect sorts one above canvasOrder and is shown only for
            // ActorPassiv, which also hides the energy cost background.
            canvas.gameObject.GetComponent<SortingGroup>().sortingOrder = canvasOrder + 1;
            canvas.gameObject.SetActive(item.skillType == Battle.SkillType.ActorPassiv);
            item.b_energyBg.gameObject.SetActive(!(item.skillType == Battle.SkillType.ActorPassiv));
            btn = item.GetComponent<Button>();
            // Only castable active skills get a click listener. Pooled buttons have their
            // listeners cleared otherwise, so a reused icon does not keep a handler from its
            // previous use.
            if (skillList[i].canCast && item.skillType == Battle.SkillType.ActorActive)
            {
                Utility.SetButtonEvent(btn, OnClickSkill);
            }
            else
            {
                btn.onClick.RemoveAllListeners();
            }
            // Pooled icons keep components they were given before, so the press/release listener
            // component is added only if missing.
            DownUpEventLister playAudioBtn = item.GetComponent<DownUpEventLister>();
            if (playAudioBtn == null)
            {
                playAudioBtn = item.gameObject.AddComponent<DownUpEventLister>();
            }
            playAudioBtn.AddDownUpEventLister(OnShowSkillTips);
            item.b_selecetImg.gameObject.SetActive(false);
            // Index 0 starts raised, matching the selection border that is turned on for it when
            // the reveal timer fires.
            item.b_aniContainer.transform.localPosition = i == 0 ? skillItemAnimPos : Vector3.zero;
            item.gameObject.SetActive(false);
            itemList.Add(item);
        }
        float animLegth = GetComponent<Animation>().GetClip("ui_battlemain_in").length;
        skillTimer = TimerManager.instance.AddTimerAction(animLegth, (obj) => {
            for (int i = 0; i < itemList.Count; i++)
            {
                itemList[i].gameObject.SetActive(true);
            }
            itemList[0].b_selecetImg.gameObject.SetActive(true);
            TimerManager.instance.AddFrameTimerAction(1, (data_item) => {
                GlobalFunction.SendNotification(ENotificationIDs.guide_sub_anima_end, "ui_battlemain_in");
            }, null, false);
        }, null, false);
    }

    /// <summary>
    /// Opens the small tip above a skill that cannot be cast. The message starts from string 1159
    /// and is replaced by the text for the specific reason when the switch has a case for it. The
    /// position is the icon's canvas-local position raised by one grid cell height.
    /// </summary>
    void CanNotCastShotTip(GameObject item, ui_battlemain.skillIcon icon)
    {
        int id = icon.id;
        TDStruct.BattleSkill tdbs = BattleSkillConfig.instance.Get(id);
        Vector3 pos = GetPostionFromCanvas(item.transform);
        Vector2 size = b_skillGrid.cellSize;
        pos.y += size.y;
        string str = Singleton<CommonMsgConfig>.instance.GetString(1159);
        switch (icon.reason)
        {
            case Battle.SkillUnreleasableReason.NotActive:
            str = Singleton<CommonMsgConfig>.instance.GetString(1160);
            break;
            case Battle.SkillUnreleasableReason.NoTarget:
            str =  Singleton<CommonMsgConfig>.instance.GetString(1161);
            break;
            case Battle.SkillUnreleasableReason.NotEnoughLingh:
            str = Singleton<CommonMsgConfig>.instance.GetString(1162);
            break;
            case Battle.SkillUnreleasableReason.StillInCD:
            str = Singleton<CommonMsgConfig>.instance.GetString(1163);
            break;
            case Battle.SkillUnreleasableReason.NotEnoughtHp:
            str = Singleton<CommonMsgConfig>.instance.GetString(1164);
            break;
            case Battle.SkillUnreleasableReason.Sealed:
            str = Singleton<CommonMsgConfig>.instance.GetString(1165);
            break;
        }
        ui_tips_small.TipsSmallInfo info = new ui_tips_small.TipsSmallInfo();
        info.title = icon.skillType == Battle.SkillType.ActorActive ? tdbs.Name : Singleton<CommonMsgConfig>.instance.GetString(1166) + tdbs.Name;
        info.content = str;
        info.pos = pos;
        OpenPanelMsg msg = new OpenPanelMsg("ui_tips_small", true, null, info);
        GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL, msg);
        notCastShotTipOpened = true;
    }

    /// <summary>
    /// Press/release handler for every skill icon. Pressing an active skill that cannot be cast
    /// shows the reason at once. Any other press starts a 0.5 s hold timer that opens the
    /// description tip. A release within 0.5 s cancels that timer and, for a castable active skill,
    /// casts it like a click. Every release asks the tip to close after a delay.
    /// </summary>
    void OnShowSkillTips(GameObject item, bool isDown)
    {
        ui_battlemain.skillIcon icon = item.GetComponent<ui_battlemain.skillIcon>();
        int id = icon.id;
        Debug.Log(string.Format("id:{0} isDown:{1}", id, isDown));
        if (isDown)
        {
            if (!icon.canCast && icon.skillType == Battle.SkillType.ActorActive)
            {
                CanNotCastShotTip(item, icon);
            }
            else
            {
                tipsTime = Time.fixedTime;
                // The skill id is passed as the timer payload and read back as o, while item and
                // icon are captured from this press.
                tipsTimer = TimerManager.instance.AddTimerAction(0.5f, (o) =>
                {
                    int iid = (int)o;
                    TDStruct.BattleSkill tdbs = BattleSkillConfig.instance.Get(iid);
                    Vector3 pos = GetPostionFromCanvas(item.transform);
                    Vector2 size = b_skillGrid.cellSize;
                    pos.y += size.y;
                    ui_tips_small.TipsSmallInfo info = new ui_tips_small.TipsSmallInfo();
                    info.title = icon.skillType == Battle.SkillType.ActorActive ? tdbs.Name : Singleton<CommonMsgConfig>.instance.GetString(1167) + tdbs.Name;
                    info.content = tdbs.Desc;
                    info.pos = pos;
                    OpenPanelMsg msg = new OpenPanelMsg("ui_tips_small", true, null, info);
                    GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL, msg);
                }, id, false);
            }
           
        }
        else
        {
            // Compares against tipsTime, which is only set on the hold path, so a quick tap counts
            // as a tap and a longer hold only shows the tip.
            if(Time.fixedTime - tipsTime < 0.5f)
            {
                if(tipsTimer > 0)
                {
                    TimerManager.instance.RemoveTimer(tipsTimer);
                }
                tipsTimer = 0;
                if (icon.canCast && icon.skillType == Battle.SkillType.ActorActive)
                {
                    OnClickSkill(item.GetComponent<Button>());
                }
            }
            GlobalFunction.SendNotification(ENotificationIDs.ui_tips_small_delay_close, null);
        }
    }

    /// <summary>
    /// Adds up localPosition from trans upward until it reaches a transform whose parent has a
    /// Canvas, giving a position in that canvas's local space. For example, an icon at (10, 0)
    /// inside a grid at (100, -300) directly under the canvas gives (110, -300). Parent scale and
    /// rotation are not applied.
    /// </summary>
    Vector3 GetPostionFromCanvas(Transform trans)
    {
        Transform _parent = trans.parent;
        if (_parent.GetComponent<Canvas>() == null)
        {
            return trans.localPosition + GetPostionFromCanvas(_parent);
        }
        else
        {
            return trans.localPosition;
        }
     
    }

    /// <summary>
    /// Sends the cast request with the skill id, then moves the selection border and the raised
    /// animation offset to this icon alone.
    /// </summary>
    void OnClickSkill(Button btn)
    {
        ResetSkillSelectBorder();
        ui_battlemain.skillIcon icon = btn.transform.GetComponent<ui_battlemain.skillIcon>();
        Debug.Log(Singleton<CommonMsgConfig>.instance.GetString(1168) + icon.id);
        GlobalFunction.SendNotification(ENotificationIDs.ui_battlemain_cast_skill, icon.id);

        icon.b_selecetImg.gameObject.SetActive(true);
        icon.b_aniContainer.transform.localPosition = skillItemAnimPos;
    }

    void ResetSkillSelectBorder()
    {
        Transform tb_skillContainer = b_skillGrid.transform;
        ui_battlemain.skillIcon item;
        for (int i = 0; i < tb_skillContainer.childCount; i++)
        {
            item = tb_skillContainer.GetChild(i).GetComponent<ui_battlemain.skillIcon>();
            item.b_selecetImg.gameObject.SetActive(false);
            item.b_aniContainer.transform.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// The maximum is only stored here; it appears in the text the next time SetRound runs, so it
    /// should arrive first.
    /// </summary>
    void SetRoundMax(INotification notification)
    {
        max_rount = (int)notification.Body;
    }

    void SetRound(INotification notification)
    {
        int round = (int)notification.Body;
        b_roundTxt.text = string.Format(Singleton<CommonMsgConfig>.instance.GetString(1169), round, max_rount);
        b_roundTxt.gameObject.SetActive(true);
    }

    /// <summary>
    /// Queues the new target and starts playing only if no animation is running. Otherwise the
    /// running chain picks the value up when it finishes its current target.
    /// </summary>
    void SetEnergy(INotification notification)
    {
        int energy = (int)notification.Body;
        energyQueue.Enqueue(energy);
        if (!isEnergyAnim)
        {
            RefreshEnergy();
        }
    }

    void SetEnergyTip(INotification notification)
    {
        // The body is an int[2] and is kept in linghuoMsg for OnLinghuoTipClicked. The pip count
        // is capped at 5 because exactly five children of b_xingdong are toggled.
        linghuoMsg = notification.Body as int[];
        int rawNum = linghuoMsg[0];
        int needNum = linghuoMsg[1];
        if (rawNum > 5)
        {
            rawNum = 5;
        }
        for(int i=0; i < 5; i++)
        {
            b_xingdong.transform.GetChild(i).GetChild(0).gameObject.SetActive(rawNum > i);
        }
        b_linghuo_num.text = string.Format("+{0}", needNum);
    }

    /// <summary>
    /// Ends the chain when the queue is empty. Otherwise it takes the next target and steps toward
    /// it; the isEnergyAnim flag tells SetEnergy whether a chain is already running.
    /// </summary>
    void RefreshEnergy()
    {
        if (energyQueue.Count == 0)
        {
            isEnergyAnim = false;
            return;
        }
        isEnergyAnim = true;
        curEnergy = energyQueue.Dequeue();
        ShowEnergyAnim();
    }

    /// <summary>
    /// Moves the lit count one pip toward curEnergy per call, waiting on a timer between steps.
    /// With 2 pips lit and a queue of [4, 1], it lights pips 3 and 4 (0.5 s each), then turns off
    /// 4, 3 and 2 (1.2 s each). When the counts match it moves on to the next target. b_energyGrid
    /// needs at least as many children as the largest target.
    /// </summary>
    void ShowEnergyAnim()
    {
        Transform tb_energyGrid = b_energyGrid.transform;
        if (visbleEnergy < curEnergy)
        {
            visbleEnergy++;
            // visbleEnergy is incremented first, so the newly lit pip is child visbleEnergy - 1;
            // on the way down the pip turned off is child visbleEnergy after the decrement.
            AddEnergyAnimIn(tb_energyGrid.GetChild(visbleEnergy - 1));
        }
        else if(visbleEnergy > curEnergy)
        {
            visbleEnergy--;
            AddEnergyAnimOut(tb_energyGrid.GetChild(visbleEnergy));
        }
        else
        {
            RefreshEnergy();
        }
    }

    void AddEnergyAnimIn(Transform item)
    {
        item.transform.Find("e_ui_linghuo_xunhuan1").gameObject.SetActive(true);
        if (energyTimer > 0)
        {
            TimerManager.instance.RemoveTimer(energyTimer);
        }
        energyTimer = TimerManager.instance.AddTimerAction(0.5f, (o) =>
        {
            energyTimer = 0;
            ShowEnergyAnim();
        }, null, false);
    }

    void AddEnergyAnimOut(Transform item)
    {
        item.transform.Find("e_ui_linghuo_xunhuan1").gameObject.SetActive(false);
        if (energyTimer > 0)
        {
            TimerManager.instance.RemoveTimer(energyTimer);
        }
        energyTimer = TimerManager.instance.AddTimerAction(1.2f, (o) =>
        {
            energyTimer = 0;
            ShowEnergyAnim();
        }, null, false);
    }

    /// <summary>
    /// Updates the button and also sends the auto-fight notification, unlike OnlySetAutoFight,
    /// which only updates the sprite.
    /// </summary>
    void ForceAutoFight(INotification noti)
    {
        bool isAuto = (bool)noti.Body;
        SetAutoBtnState(isAuto);
    }

    void OnlySetAutoFight(INotification noti)
    {
        bool isAuto = (bool)noti.Body;
        SetAutoBtnState(isAuto, false);
    }

    void OnShowBoss(INotification notification)
    {
        Battle.VOBattleActor p_info = notification.Body as Battle.VOBattleActor;
        b_boss.gameObject.SetActive(true);

        // Guards against a zero or negative maximum; the bar is filled only when hpMax > 0.
        float hpMax = (float)p_info.hpMax;
        if(hpMax > 0)
        {
            b_boss_hp_bar.fillAmount = (float)p_info.hp / (float)p_info.hpMax;
        }
        else
        {
            b_boss_hp_bar.fillAmount = 0;
        }
        b_boss_hp_txt.text = (int)p_info.hp + "/" + (int)p_info.hpMax;
        GlobalFunction.ChangeRawImage(b_bossicon, string.Format("headicon/{0}.png", p_info.Icon), false, false);
        b_bosslevel.text = p_info.level.ToString();
        // Starting a new boss rebuilds its skill icons; buffs are left as they are until
        // OnSetBossBuff arrives.
        BossSkillReset(p_info);
    }

    void OnHideBoss(INotification notification)
    {
        b_boss.gameObject.SetActive(false);
    }

    void OnSetBossBuff(INotification notification)
    {
        // A null list leaves the existing buff icons in place, while an empty list clears them.
        List<bloodbar_buff_info> p_info = (List<bloodbar_buff_info>)notification.Body;
        if (p_info == null)
        {
            return;
        }
        BossBuffReset(p_info);
    }

    void OnSetBossHp(INotification notification)
    {
        // The body is [current, max]; the bar fill is current / max as a float.
        int[] arr = (int[])notification.Body;
        int p_curHp = arr[0];
        int p_maxHp = arr[1];
        b_boss_hp_txt.text = p_curHp + "/" + p_maxHp;
        if (b_boss_hp_bar != null)
        {
            b_boss_hp_bar.fillAmount = (float)p_curHp / p_maxHp;
        }
    }

    void OnShowWave(INotification notification)
    {
        if (b_time != null)
        {
            b_time.gameObject.SetActive(true);
        }
        int[] arr = (int[])notification.Body;
        int p_wave = arr[0];
        int p_totalWave = arr[1];
        // The wave index is shown plus one, so arr = [0, 3] reads "1/3".
        b_time.text = (p_wave + 1) + "/" + p_totalWave;
    }

    void OnHideWave(INotification notification)
    {
        if (b_time != null)
        {
            b_time.gameObject.SetActive(false);
        }
    }

    void OnShowCoin(INotification notification)
    {
        if (b_golddungeon != null)
        {
            b_golddungeon.gameObject.SetActive(true);
            int coin = (int)notification.Body;
            b_text.text = coin.ToString();
        }
    }
    void OnHideCoin(INotification notification)
    {
        if (b_golddungeon != null)
        {
            b_golddungeon.gameObject.SetActive(false);
        }
    }
    void OnHideChat(INotification noti)
    {
        if (b_chatBtn != null)
        {
            b_chatBtn.gameObject.SetActive(false);
        }
    }
    void OnHideAuto(INotification noti)
    {
        if (b_autoBtn != null)
        {
            b_autoBtn.gameObject.SetActive(false);
        }
    }
    void OnHideSped(INotification noti)
    {
        if (b_speedBtn != null)
        {
            b_speedBtn.gameObject.SetActive(false);
        }
    }
    void OnExitBtnClicked()
    {
        // Exit and auto are ignored until the guide reports group STARTPVE done through step 20;
        // speed checks step 21.
        if (!Proxy<GuideProxy>.Instance.IsGuideGroupFinish((int)GuideType.STARTPVE, 20))
        {
            return;
        }
        ui_setting.OpenPanel(null, ui_setting.UIType.eBattle);
    }
    void OnChatBtnClicked()
    {
        GlobalFunction.OpenPanel("ui_messagebox");
    }

    void OnAutoBtnClicked()
    {
        if (!Proxy<GuideProxy>.Instance.IsGuideGroupFinish((int)GuideType.STARTPVE, 20))
        {
            return;
        }
        bool isAuto = Battle.BattleManager.instance.AutoBattle;
        SetAutoBtnState(!isAuto);
    }

    /// <summary>
    /// If the auto-fight system is not active the button is hidden and nothing is sent. Otherwise
    /// the sprite shows the requested state, and when isSend is true the state is also sent as
    /// ui_battlemain_auto_fight.
    /// </summary>
    public void SetAutoBtnState(bool isAuto, bool isSend = true)
    {
        if (!Proxy<SystemActiveProxy>.Instance.IsSystemActive(SystemType.e_auto_fight))
        {
            b_autoBtn.gameObject.SetActive(false);
            Debug.Log(Singleton<CommonMsgConfig>.instance.GetString(1343));
            return;
        }
        Image image = b_autoBtn.GetComponent<Image>();
        string str = isAuto ? "ui_zhandou_button_zidong02" : "ui_zhandou_button_zidong01";
        GlobalFunction.ChangeSprite(image, str);
        if (isSend)
        {
            GlobalFunction.SendNotification(ENotificationIDs.ui_battlemain_auto_fight, isAuto);
        }
    }

    void OnSpeedBtnClicked()
    {
        if (!Proxy<GuideProxy>.Instance.IsGuideGroupFinish((int)GuideType.STARTPVE, 21))
        {
            return;
        }
        GlobalFunction.SendNotification(ENotificationIDs.ui_battlemain_speed);
    }

    void OnChangeSpeed(INotification noti)
    {
        int speed = (int)noti.Body;
        SetBattleSpeed(speed);
    }

    /// <summary>
    /// Shows the tip with the needed amount from the last SetEnergyTip and hides it after 1 s; a
    /// second click restarts the timer instead of stacking another.
    /// </summary>
    void OnLinghuoTipClicked()
    {
        b_linhuo_tip_panel.gameObject.SetActive(true);
        b_tip_txt.text = string.Format(Singleton<CommonMsgConfig>.instance.GetString(1170), linghuoMsg[1]);
        if (linghuoTipTimer > 0)
        {
            TimerManager.instance.RemoveTimer(linghuoTipTimer);
        }
        linghuoTipTimer = TimerManager.instance.AddTimerAction(1, (o) =>
        {
            b_linhuo_tip_panel.gameObject.SetActive(false);
        }, null, false);
    }

    /// <summary>
    /// Clamps speed to 1..3 before indexing the sprite list, so 0 shows x1 and 5 shows x3. A hidden
    /// speed button is left unchanged.
    /// </summary>
    public void SetBattleSpeed(int speed)
    {
        if (speed > 3)
        {
            speed = 3;
        }
        if (speed < 1)
        {
            speed = 1;
        }
        string[]  _list = {
            "ui_zhandou_button_x1",
            "ui_zhandou_button_x2",
            "ui_zhandou_button_x3"
        };
        if (!b_speedBtn.gameObject.activeSelf)
        {
            return;
        }
        Image image = b_speedBtn.GetComponent<Image>();
        GlobalFunction.ChangeSprite(image, _list[speed - 1]);
    }

    void OnSettingBtnClicked()
    {
        GlobalFunction.OpenPanel("ui_messagebox");
        Battle.BattleBuffsControl.instance.PrintAllBuffs();
        Battle.BattleInfoCheckControl.instance.PrintAllPVPErrors();
    }

    /// <summary>
    /// Any value of 0 or below hides the countdown.
    /// </summary>
    void CountDown(INotification noti)
    {
        int sec = (int)noti.Body;
        if(sec > 0)
        {
            b_countdownTxt.gameObject.SetActive(true);
            b_countdownTxt.text = sec.ToString();
        }
        else
        {
            b_countdownTxt.gameObject.SetActive(false);
        }
    }

	public override void Reflush()
	{

	}

    /// <summary>
    /// Clears the strip and energy state, destroys every pool group, kills the last tween and
    /// cancels every pending timer, then closes the panels this screen may have opened.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
        curSeq = null;
        visbleEnergy = 0;
        curEnergy = 0;
        if (skillPoolGroup != null) skillPoolGroup.Destroy();
        if (seqPoolGroup != null) seqPoolGroup.Destroy();
        PoolDelete();
        if(tweener != null)
        {
            tweener.Kill();
        }
        if(timer > 0)
        {
            TimerManager.instance.RemoveTimer(timer);
            timer = 0;
        }
        // A pending hold timer means a tip may be about to open, so a delayed close is sent as
        // well as removing the timer.
        if(tipsTimer > 0)
        {
            GlobalFunction.SendNotification(ENotificationIDs.ui_tips_small_delay_close);
            TimerManager.instance.RemoveTimer(tipsTimer);
            tipsTimer = 0;
        }
        
        if(skillTimer > 0)
        {
            TimerManager.instance.RemoveTimer(skillTimer);
            skillTimer = 0;
        }
        if(energyTimer > 0)
        {
            TimerManager.instance.RemoveTimer(energyTimer);
            energyTimer = 0;
        }
        if(linghuoTipTimer > 0)
        {
            TimerManager.instance.RemoveTimer(linghuoTipTimer);
            linghuoTipTimer = 0;
        }
        GlobalFunction.ClosePanel("ui_dungeon_boss");
        GlobalFunction.ClosePanel("ui_messagebox");
        GlobalFunction.ClosePanel("ui_tips_small");
        GlobalFunction.ClosePanel("ui_setting");
    }

    /// <summary>
    /// Cancels a pending hold tip, sends its delayed close, and then closes the tip panel at once.
    /// </summary>
    public void CloseTips()
    {
        if (tipsTimer > 0)
        {
            GlobalFunction.SendNotification(ENotificationIDs.ui_tips_small_delay_close);
            TimerManager.instance.RemoveTimer(tipsTimer);
            tipsTimer = 0;
        }
        GlobalFunction.ClosePanel("ui_tips_small");
    }
    // ----- boss -------------
    PoolGroup bossSkillPoolGroup;
    PrefabPool bossSkillPool;
    int boss_id;

    /// <summary>
    /// Stores the boss's config id for OnClickBossSkill and creates the boss-skill pool on first
    /// use. Every call clears the old icons. Only the boss's skills whose id appears in the
    /// monster's comma-separated Show_skills list get an icon. A missing monster config leaves the
    /// grid empty.
    /// </summary>
    void BossSkillReset(Battle.VOBattleActor p_info)
    {
        boss_id = p_info.battleActorInfo.cfgId;
        if (bossSkillPoolGroup == null)
        {
            bossSkillPoolGroup = PoolManager.PoolManager.groups.Create("boss_skill");
            bossSkillPool = new PrefabPool();
            bossSkillPool.logMessages = false;
            bossSkillPool.prefab = b_t_boss_skill_icon.transform;
            bossSkillPoolGroup.CreatePool(bossSkillPool);
        }
        bossSkillPoolGroup.DespawnAll();
        TDStruct.Monster tdm = MonsterConfig.instance.Get(p_info.battleActorInfo.cfgId);
        if (tdm == null)
        {
            return;
        }
        string[] s_skills = tdm.Show_skills.Split(',');
        List<int> skill_list = new List<int>();
        for (int j = 0; j < s_skills.Length; j++)
        {
            int temp = 0;
            // A piece that does not parse adds 0 to the list, so "101,,102" yields [101, 0, 102].
            int.TryParse(s_skills[j], out temp);
            skill_list.Add(temp);
        }
        for (int i = 0; i < p_info.skills.Count; i++)
        {
            if (!skill_list.Contains(p_info.skills[i].id))
            {
                continue;
            }
            boss_skill_icon item = bossSkillPoolGroup.Spawn(b_t_boss_skill_icon.transform, b_boss_skill_grid.transform).GetComponent<boss_skill_icon>();
            item.transform.SetParent(b_boss_skill_grid.transform, false);
            item.transform.SetAsLastSibling();
            GlobalFunction.ChangeRawImage(item.GetComponent<YYRawImage>(), string.Format("skill/{0}.png", p_info.skills[i].cfgSkill.Icon), false, false);
            // Pooled icons are reused, so old listeners are removed before adding the one that
            // opens the boss detail panel.
            item.GetComponent<Button>().onClick.RemoveAllListeners();
            Utility.AddButtonEvent(item.GetComponent<Button>(), OnClickBossSkill);
        }
    }
    void OnClickBossSkill()
    {
        ui_dungeon_boss.DungeonBossData info = new ui_dungeon_boss.DungeonBossData();
        info.boss_id = boss_id;
        GlobalFunction.OpenPanel("ui_dungeon_boss", info);
    }
    PoolGroup bossBuffPoolGroup;
    PrefabPool bossBuffPool;
    /// <summary>
    /// Creates the buff pool on first use, then replaces every buff icon with one per entry,
    /// showing each buff's icon and remaining turns.
    /// </summary>
    void BossBuffReset(List<bloodbar_buff_info> p_info)
    {
        if (bossBuffPoolGroup == null)
        {
            bossBuffPoolGroup = PoolManager.PoolManager.groups.Create("boss_buff");
            bossBuffPool = new PrefabPool();
            bossBuffPool.logMessages = false;
            bossBuffPool.prefab = b_t_bufficon.transform;
            bossBuffPoolGroup.CreatePool(bossBuffPool);
        }
        bossBuffPoolGroup.DespawnAll();
        for (int i = 0; i < p_info.Count; i++)
        {
            bufficon item = bossBuffPoolGroup.Spawn(b_t_bufficon.transform, b_boss_buff_grid.transform).GetComponent<bufficon>();
            item.transform.SetParent(b_boss_buff_grid.transform, false);
            item.transform.SetAsLastSibling();
            GlobalFunction.ChangeRawImage(item.GetComponent<YYRawImage>(), string.Format("buff/{0}.png", p_info[i].icon), false, false);
            item.b_turn.text = p_info[i].turns.ToString();
        }
    }
    /// <summary>
    /// Called from OnDestroy to remove the boss pool groups, which are only created if a boss was
    /// shown.
    /// </summary>
    void PoolDelete()
    {
        if (bossSkillPoolGroup != null) bossSkillPoolGroup.Destroy();
        if (bossBuffPoolGroup != null) bossBuffPoolGroup.Destroy();
    }
}
