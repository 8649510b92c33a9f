/*
 * Drives the realtime PvP event panel: it asks RealtimePvpProxy for event info and redraws itself
 * when proxy notifications arrive, so the UI changes only in response to server replies.
 * OnRefreshPanel builds the reward pool, hides both content nodes and sends the info request.
 * OnInit then picks the layout from the event state and the sign flag, and starts a countdown and,
 * in the later states, a rank-polling loop. Rank replies fill a virtualised list whose rows draw
 * their rewards from the pool. Three timer IDs, where 0 means none, are cleared by StopAllTimer on
 * re-init, disable and destroy.
 */
using Assets.Game.Proxy.Player;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 巅峰对决主界面
/// </summary>
class ui_realtime_pvp_main : BaseUIPanel
{
    //close
    private Button b_close;

    //游戏规则
    private Transform b_rule_node;
    /// <summary>
    /// Sign button on the rules node; OnBtnSign decides per event state whether it sends a request
    /// or only shows a tip.
    /// </summary>
    private Button b_sign_btn;
    private Image b_sign_txt;
    private TMPro.TextMeshProUGUI b_sign_time;
    private TMPro.TextMeshProUGUI b_play_rule;

    //排行榜
    private rank_item b_t_rank_item;
    /// <summary>
    /// One template serves two paths: it is cloned directly into the player's own reward grid and
    /// is also the prefab behind mRewardPrefabPool for the rank rows.
    /// </summary>
    private reward_item b_t_reward_item;
    /// <summary>
    /// Cloned once for the main actor and once for each filled formation slot by InitMyPartner.
    /// </summary>
    private partner_item b_t_partner_item;

    private Transform b_rank_node;
    // 我的
    private Transform b_my_rank_item;
    private TMPro.TextMeshProUGUI b_my_rank;
    private Text b_my_name;
    private TMPro.TextMeshProUGUI b_my_point;
    private TMPro.TextMeshProUGUI b_my_mostV;
    private TMPro.TextMeshProUGUI b_my_curV;
    private GridLayoutGroup b_my_reward_grid;
    // 他人
    private YYUIWarpContent b_other_rank_view;
    /// <summary>
    /// Scroll content that the warp view fills; each row carries a rank_item component.
    /// </summary>
    private Transform b_rank_grid;
    // 我的战斗阵容
    private Transform b_my_partner;
    private Button b_partner_config_btn;
    private GridLayoutGroup b_partner_grid;
    /// <summary>
    /// Toggles between starting and cancelling a match; the visible state changes only when the
    /// start or cancel notification comes back.
    /// </summary>
    private Button b_match_btn;
    private Image b_match_txt;
    private TMPro.TextMeshProUGUI b_match_time;
    private TMPro.TextMeshProUGUI b_activity_time;
    /// <summary>
    /// Timer IDs returned by TimerManager; 0 means no timer is running, and every Stop method
    /// resets the ID to 0 so it can be called twice.
    /// </summary>
    private int mMatchTimerID = 0;
    private int mActivityTimerID = 0;
    private int mRequestDataTimerID = 0;
    private Vector3 mGridOffset;
    /// <summary>
    /// Page the five-second poll re-requests; the row callback in OnRank keeps it in step with the
    /// last row drawn.
    /// </summary>
    private int mCurRankPage = 1;
    // 对象池
    private PoolManager.PoolGroup mRewardPoolGroup;

    private PoolManager.PrefabPool mRewardPrefabPool;

    /// <summary>
    /// PanelName comes from the runtime type name, so it matches the string this panel registers as
    /// no-close in OnStartMatch and the name ClosePanel uses.
    /// </summary>
    public override void SetPanlAttribite()
    {
        PanelName = this.GetType().ToString();
        IsInStack = true;
        IsInStackAndFullScreen = true;
    }

    /// <summary>
    /// Every handler is driven by proxy replies; ALL_INFO_UPDATE is treated as a reconnect and
    /// clears any local matching display.
    /// </summary>
    public override void RegNotifacationAndHandler()
    {
        RegNotifacationAndHandler(ENotificationIDs.ui_realtime_pvp_init, OnInit);
        RegNotifacationAndHandler(ENotificationIDs.ui_realtime_pvp_rank, OnRank);
        RegNotifacationAndHandler(ENotificationIDs.ui_realtime_pvp_sign, OnSign);
        RegNotifacationAndHandler(ENotificationIDs.ui_realtime_pvp_start_match, OnStartMatch);
        RegNotifacationAndHandler(ENotificationIDs.ui_realtime_pvp_cancel_match, OnCancelMatch);
        RegNotifacationAndHandler(ENotificationIDs.ui_realtime_pvp_match_timeout, OnMatchTimeOut);
        RegNotifacationAndHandler(ENotificationIDs.ui_realtime_pvp_refresh_partner, OnRefreshPartner);
        RegNotifacationAndHandler(ENotificationIDs.ALL_INFO_UPDATE, OnReconnect);
    }

    public override void AddComponentEvents()
    {
        Utility.AddButtonEvent(b_close, OnBtnClose);
        Utility.AddButtonEvent(b_sign_btn, OnBtnSign);
        Utility.AddButtonEvent(b_partner_config_btn, OnBtnPartnerConfig);
        Utility.AddButtonEvent(b_match_btn, OnBtnSignupMatch);
    }

    /// <summary>
    /// Order matters: the pool must exist before any rank row draws, and InitUI hides both nodes so
    /// nothing shows until the server state arrives through OnInit.
    /// </summary>
    public override void OnRefreshPanel(object obj)
    {
        PoolCreate();
        InitUI();
        RequestData();
    }

    public override void OnRestoreUI()
    {
        base.OnRestoreUI();
    }

    public void RequestData()
    {
        Proxy<RealtimePvpProxy>.Instance.c2s_get_realtime_pvp_info();
    }

    public void InitUI()
    {
        // Resets the proxy's cached data before the new request, so a reopened panel does not
        // briefly show the last session's state.
        Proxy<RealtimePvpProxy>.Instance.InitData();
        b_rule_node.gameObject.SetActive(false);
        b_rank_node.gameObject.SetActive(false);
    }

    /// <summary>
    /// 活动信息
    /// </summary>
    /// <param name="noti"></param>
    private void OnInit(INotification noti)
    {
        // OnInit runs again whenever a countdown expires and re-requests info, so old timers are
        // stopped first to keep from stacking loops.
        StopAllTimer();
        switch (Proxy<RealtimePvpProxy>.Instance.mPvpInfo.state1)
        {
            // An unknown state leaves the layout untouched, which after InitUI means both nodes
            // stay hidden.
            case NetProtocal.realtime_pvp_state.e_state_unknown:
                break;
            case NetProtocal.realtime_pvp_state.e_state_sign:// 正在报名
                AddActivtyTimer(b_sign_time, Singleton<CommonMsgConfig>.instance.GetString(1261));
                // sign == 1 marks the player as signed up and selects the second label sprite; any
                // other value shows the unsigned label.
                if (Proxy<RealtimePvpProxy>.Instance.mPvpInfo.sign == 1)
                {
                    GlobalFunction.ChangeSprite(b_sign_txt, "ui_qunxiandabi_jiemian_baomingzi2");
                }
                else
                {
                    GlobalFunction.ChangeSprite(b_sign_txt, "ui_qunxiandabi_jiemian_baomingzi");
                }
                b_rule_node.gameObject.SetActive(true);
                b_rank_node.gameObject.SetActive(false);
                break;
            // Same layout as the signing state, but the countdown uses message 1262 and the button
            // only shows a tip.
            case NetProtocal.realtime_pvp_state.e_state_group: // 正在分赛区
                AddActivtyTimer(b_sign_time, Singleton<CommonMsgConfig>.instance.GetString(1262));
                if (Proxy<RealtimePvpProxy>.Instance.mPvpInfo.sign == 1)
                {
                    GlobalFunction.ChangeSprite(b_sign_txt, "ui_qunxiandabi_jiemian_baomingzi2");
                }
                else
                {
                    GlobalFunction.ChangeSprite(b_sign_txt, "ui_qunxiandabi_jiemian_baomingzi");
                }
                b_rule_node.gameObject.SetActive(true);
                b_rank_node.gameObject.SetActive(false);
                break;
            case NetProtocal.realtime_pvp_state.e_state_match: // 开始匹配
                // Rank polling starts even for players who did not sign up, though only signed
                // players see the rank node.
                AddRequestRankDataTimer();
                AddActivtyTimer(b_activity_time, Singleton<CommonMsgConfig>.instance.GetString(1263));
                GlobalFunction.ChangeSprite(b_match_txt, "ui_qunxiandabi_jiemian_pipei");
                if(Proxy<RealtimePvpProxy>.Instance.mPvpInfo.sign == 1)
                {
                    // Page 1 is requested at once so the list fills without waiting for the first
                    // five-second poll.
                    Proxy<RealtimePvpProxy>.Instance.c2s_get_realtime_pvp_rank(1);
                    InitMyRankInfo();
                    InitMyPartner();
                    b_rule_node.gameObject.SetActive(false);
                    b_rank_node.gameObject.SetActive(true);
                    b_my_partner.gameObject.SetActive(true);
                    b_activity_time.gameObject.SetActive(true);
                    b_match_time.gameObject.SetActive(false);
                }
                else
                {
                    GlobalFunction.ChangeSprite(b_sign_txt, "ui_qunxiandabi_jiemian_baomingzi");
                    b_rule_node.gameObject.SetActive(true);
                    b_rank_node.gameObject.SetActive(false);
                    b_sign_time.gameObject.SetActive(false);
                }
                break;
            case NetProtocal.realtime_pvp_state.e_state_end: // 结束8强
                AddRequestRankDataTimer();
                // With an empty title the countdown shows only the time, and for signed players
                // its label is hidden anyway; it still fires the info re-request at zero.
                AddActivtyTimer(b_activity_time, string.Empty);
                if(Proxy<RealtimePvpProxy>.Instance.mPvpInfo.sign == 1)
                {
                    Proxy<RealtimePvpProxy>.Instance.c2s_get_realtime_pvp_rank(1);
                    InitMyRankInfo();
                    GlobalFunction.ChangeSprite(b_match_txt, "ui_qunxiandabi_jiemian_pipei");
                    // In the ended state the match button is greyed, and OnBtnSignupMatch ignores
                    // presses in this state.
                    GlobalFunction.SetImgToGray(b_match_btn.GetComponent<Image>());
                    b_rule_node.gameObject.SetActive(false);
                    b_rank_node.gameObject.SetActive(true);
                    b_my_partner.gameObject.SetActive(false);
                    b_activity_time.gameObject.SetActive(false);
                    b_match_time.gameObject.SetActive(false);
                }
                else
                {
                    GlobalFunction.ChangeSprite(b_sign_txt, "ui_qunxiandabi_jiemian_baomingzi");
                    b_rule_node.gameObject.SetActive(true);
                    b_rank_node.gameObject.SetActive(false);
                    b_sign_time.gameObject.SetActive(false);
                }
                break;
        }
    }

    /// <summary>
    /// Fills the player's own row from mPvpInfo.rank; if rank is null the previous texts and
    /// rewards stay as they are.
    /// </summary>
    public void InitMyRankInfo()
    {
        var rank = Proxy<RealtimePvpProxy>.Instance.mPvpInfo.rank;
        if (rank != null)
        {
            b_my_rank.text = rank.rank.ToString();
            b_my_name.text = rank.name;
            b_my_point.text = rank.score.ToString();
            b_my_mostV.text = rank.max_win_seq.ToString();
            b_my_curV.text = rank.win_seq.ToString();
            // Own rewards are plain instances rather than pooled ones, so the grid is emptied on
            // each call to keep repeated calls from piling up children.
            Utility.RemoveAllChild(b_my_reward_grid.transform);
            for (int i = 0; i < rank.product.Count; i++)
            {
                var reward = UnityEngine.Object.Instantiate<reward_item>(b_t_reward_item);
                reward.transform.SetParent(b_my_reward_grid.transform, false);
                reward.Init(rank.product[i]);
            }
        }
    }

    public void StopRequestRankDataTimer()
    {
        if (mRequestDataTimerID != 0)
        {
            Singleton<TimerManager>.instance.StopTimer(mRequestDataTimerID);
            mRequestDataTimerID = 0;
        }
    }

    /// <summary>
    /// Restarts a loop that re-requests mCurRankPage with interval argument 5, where the countdowns
    /// pass 1 and step one second per tick.
    /// </summary>
    public void AddRequestRankDataTimer()
    {
        StopRequestRankDataTimer();
        mRequestDataTimerID = Singleton<TimerManager>.instance.AddLoopTimerAction(5, (obj) =>
        {
            Proxy<RealtimePvpProxy>.Instance.c2s_get_realtime_pvp_rank(mCurRankPage);
        }, null);
    }

    public void StopActivtyTimer()
    {
        if(mActivityTimerID != 0)
        {
            Singleton<TimerManager>.instance.StopTimer(mActivityTimerID);
            mActivityTimerID = 0;
        }
    }

    /// <summary>
    /// Shows timeTitle followed by the time left until next_period_time, updating each tick, and
    /// asks the server for fresh info once the period is over.
    /// </summary>
    public void AddActivtyTimer(TMPro.TextMeshProUGUI text, string timeTitle)
    {
        StopActivtyTimer();
        // Two extra seconds delay expiry past the boundary; with next_period_time 1000 and server
        // time 990, remainTime starts at 12.
        int remainTime = Proxy<RealtimePvpProxy>.Instance.mPvpInfo.next_period_time + 2 - Singleton<TimerManager>.instance.GetServerTime();
        text.text = timeTitle + GlobalFunction.GetSecondString(remainTime);
        mActivityTimerID = Singleton<TimerManager>.instance.AddLoopTimerAction(1, (obj) =>
        {
            // Unity's overloaded null check is false once the panel is destroyed, so the loop then
            // stops itself instead of touching dead text objects.
            if (this != null)
            {
                // The value is shown before it is decremented, so the display reaches 0 and the
                // next tick moves it to -1, which ends the loop.
                text.text = timeTitle + GlobalFunction.GetSecondString(remainTime);
                remainTime--;
                if (remainTime < 0)
                {
                    StopActivtyTimer();
                    // The reply raises ui_realtime_pvp_init again, and OnInit rebuilds the layout
                    // for the new state.
                    Proxy<RealtimePvpProxy>.Instance.c2s_get_realtime_pvp_info();
                }
            }
            else
            {
                StopActivtyTimer();
            }
        }, null);
    }

    public void StopMatchTimer()
    {
        if (mMatchTimerID != 0)
        {
            Singleton<TimerManager>.instance.StopTimer(mMatchTimerID);
            mMatchTimerID = 0;
        }
    }

    /// <summary>
    /// Counts elapsed matching time up from zero, once per tick; after 61 ticks the label shows
    /// GetSecondString(61).
    /// </summary>
    public void AddMatchTimer()
    {
        StopMatchTimer();
        if (mMatchTimerID == 0)
        {
            int useTime = 0;
            b_match_time.text = "00:00:00";
            mMatchTimerID = Singleton<TimerManager>.instance.AddLoopTimerAction(1, (obj) =>
            {
                if (this != null)
                {
                    useTime++;
                    b_match_time.text = GlobalFunction.GetSecondString(useTime);
                }
                else
                {
                    StopMatchTimer();
                }
            }, null);
        }
    }

    /// <summary>
    /// The main actor goes first when major_id &gt; 0, then each slot with partner_unique_id &gt; 0
    /// in list order; empty slots add no cell, so the grid holds only filled entries.
    /// </summary>
    public void InitMyPartner()
    {
        Utility.RemoveAllChild(b_partner_grid);
        var formation = Proxy<RealtimePvpProxy>.Instance.mPvpInfo.formation;
        if (formation != null)
        {
            partner_item partner;
            if (formation.major_id > 0)
            {
                partner = UnityEngine.Object.Instantiate<partner_item>(b_t_partner_item);
                partner.Init(formation.major_id, formation);
                partner.transform.SetParent(b_partner_grid.transform, false);
            }

            var list = formation.partner_pos;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].partner_unique_id > 0)
                {
                    partner = UnityEngine.Object.Instantiate<partner_item>(b_t_partner_item);
                    partner.Init(list[i], formation);
                    partner.transform.SetParent(b_partner_grid.transform, false);
                }
            }
        }
    }

    /// <summary>
    /// When isNeedInit reports that the list needs a rebuild for the current count, the view is
    /// initialised with an item callback and a load-more callback; otherwise only the visible rows
    /// are redrawn.
    /// </summary>
    public void OnRank(INotification noti)
    {
        if (b_other_rank_view.isNeedInit(Proxy<RealtimePvpProxy>.Instance.mRankList.Count))
        {
            b_other_rank_view.Init(Proxy<RealtimePvpProxy>.Instance.mRankList.Count, (GameObject obj, int index) =>
            {
                var item = obj.GetComponent<rank_item>();
                item.Init(Proxy<RealtimePvpProxy>.Instance.mRankList[index], b_t_reward_item, mRewardPoolGroup);
                // Treats rows as pages of five: drawing row index 7 sets mCurRankPage to 7 / 5 + 1
                // = 2, which the poll timer then refreshes.
                mCurRankPage = index / 5 + 1;
            },
            (index) => {
                // Fetches the page after the one holding the given row: index 9 gives (9 + 1) / 5
                // + 1 = 3.
                int page = (index + 1) / 5 + 1;
                Proxy<RealtimePvpProxy>.Instance.c2s_get_realtime_pvp_rank(page);
            });
        }
        else
        {
            b_other_rank_view.RefreshShowItems();
        }
    }

    /// <summary>
    /// Only swaps the label; the rest of the layout updates the next time OnInit runs.
    /// </summary>
    public void OnSign(INotification noti)
    {
        GlobalFunction.ChangeSprite(b_sign_txt, "ui_qunxiandabi_jiemian_baomingzi2");
    }

    /// <summary>
    /// Registers both PvP panel names as no-close while matching, then shows the elapsed-time label
    /// and starts counting from zero.
    /// </summary>
    public void OnStartMatch(INotification noti)
    {
        Singleton<ViewControl>.instance.RegisterNoCloseUI("ui_pvpactive_main");
        Singleton<ViewControl>.instance.RegisterNoCloseUI("ui_realtime_pvp_main");
        GlobalFunction.ChangeSprite(b_match_txt, "ui_qunxiandabi_jiemian_pipeizhong");
        b_match_time.gameObject.SetActive(true);
        AddMatchTimer();
    }

    /// <summary>
    /// Also used for timeout and reconnect, so all three paths end in the same idle display with
    /// the match timer stopped.
    /// </summary>
    public void OnCancelMatch(INotification noti)
    {
        GlobalFunction.ChangeSprite(b_match_txt, "ui_qunxiandabi_jiemian_pipei");
        b_match_time.gameObject.SetActive(false);
        StopMatchTimer();
    }

    public void OnMatchTimeOut(INotification noti)
    {
        OnCancelMatch(null);
    }

    public void OnRefreshPartner(INotification noti)
    {
        InitMyPartner();
    }

    public void OnReconnect(INotification noti)
    {
       OnCancelMatch(null);
    }

    /// <summary>
    /// While matching, closing needs confirmation; confirming sends the cancel request and closes
    /// the panel without waiting for the reply.
    /// </summary>
    public void OnBtnClose()
    {
        if (Proxy<RealtimePvpProxy>.Instance.IsMathing())
        {
            GlobalFunction.ShowBox1(Singleton<CommonMsgConfig>.instance.GetString(1264), 2, false, delegate (MsgBoxData data)
            {
                Proxy<RealtimePvpProxy>.Instance.c2s_realtime_pvp_cancel_match();
                GlobalFunction.ClosePanel(PanelName);
            }, null, "确认", "取消", null, true);
        }
        else
        {
            GlobalFunction.ClosePanel(PanelName);
        }
    }

    /// <summary>
    /// The formation can't be changed while matching; otherwise the dungeon formation panel opens
    /// in realtime PvP mode with the current formation.
    /// </summary>
    public void OnBtnPartnerConfig()
    {
        if (Proxy<RealtimePvpProxy>.Instance.IsMathing())
        {
            GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(1265));
            return;
        }

        NetProtocal.p_dungeon_info param = new NetProtocal.p_dungeon_info();
        param.formation = Proxy<RealtimePvpProxy>.Instance.mPvpInfo.formation;
        param.mGroupType = ui_dungeon_change_GroupType.e_realtime_pvp;
        GlobalFunction.OpenPanel("ui_dungeon_change", param);
    }

    /// <summary>
    /// Only an unsigned player in the signing state sends a request; signed players in the first
    /// two states get no response, and the later states show a tip.
    /// </summary>
    public void OnBtnSign()
    {
        switch (Proxy<RealtimePvpProxy>.Instance.mPvpInfo.state1)
        {
            case NetProtocal.realtime_pvp_state.e_state_sign:
                if (Proxy<RealtimePvpProxy>.Instance.mPvpInfo.sign == 1) // 已经签过名了
                {
                    return;
                }
                Proxy<RealtimePvpProxy>.Instance.c2s_realtime_pvp_sign();
                break;
            case NetProtocal.realtime_pvp_state.e_state_group:
                if (Proxy<RealtimePvpProxy>.Instance.mPvpInfo.sign == 1)
                {
                    return;
                }
                // 报名时间已结束
                GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(1266));
                break;
            case NetProtocal.realtime_pvp_state.e_state_match:
            case NetProtocal.realtime_pvp_state.e_state_end:
                GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(1267));
                break;
        }
    }

    /// <summary>
    /// Uses the proxy's mIsMatch flag to choose cancel or start; in the ended state a press does
    /// nothing.
    /// </summary>
    public void OnBtnSignupMatch()
    {
        switch (Proxy<RealtimePvpProxy>.Instance.mPvpInfo.state1)
        {
            case NetProtocal.realtime_pvp_state.e_state_match:
                if (Proxy<RealtimePvpProxy>.Instance.mPvpInfo.mIsMatch)
                {
                    Proxy<RealtimePvpProxy>.Instance.c2s_realtime_pvp_cancel_match();
                }
                else
                {
                    Proxy<RealtimePvpProxy>.Instance.c2s_realtime_pvp_match();
                }
                break;
            case NetProtocal.realtime_pvp_state.e_state_end:
                break;
        }
    }

    /// <summary>
    /// Timers are stopped before the pool is destroyed so no callback runs against a destroyed pool
    /// or destroyed UI.
    /// </summary>
    public override void OnDestroy()
    {
        StopAllTimer();
        PoolDelete();
        base.OnDestroy();
    }

    /// <summary>
    /// A disabled panel also drops its timers, and OnInit starts them again on the next info reply.
    /// </summary>
    private void OnDisable()
    {
        StopAllTimer();
    }

    private void StopAllTimer()
    {
        StopActivtyTimer();
        StopMatchTimer();
        StopRequestRankDataTimer();
    }

    /// <summary>
    /// A row in the rank list; rows are reused by the warp view, so Init must clear the rewards
    /// left from the row's last index before spawning new ones.
    /// </summary>
    public class rank_item : MonoBehaviour
    {
        public Text b_rank;
        public Text b_name;
        public Text b_point;
        public Text b_mostV;
        public Text b_curV;
        public GridLayoutGroup b_reward_grid;
        public void Init(NetProtocal.p_realtime_pvp_rank rankInfo, reward_item template, PoolManager.PoolGroup rewardPoolGroup)
        {
            if (rankInfo != null)
            {

                b_rank.text = rankInfo.rank.ToString();
                b_name.text = rankInfo.name;
                b_point.text = rankInfo.score.ToString();
                b_mostV.text = rankInfo.max_win_seq.ToString();
                b_curV.text = rankInfo.win_seq.ToString();
                var childCount = b_reward_grid.transform.childCount;
                if (childCount > 0)
                {
                    for (int i = 0; i < childCount; i++)
                    {
                        // Despawned rewards go back to the shared pool rather than being
                        // destroyed, and are reused by later Spawn calls.
                        rewardPoolGroup.Despawn(b_reward_grid.transform.GetChild(i));
                    }
                }
                for (int i = 0; i < rankInfo.product.Count; i++)
                {
                    // Spawns from the pooled template directly under this row's reward grid, one
                    // per product entry.
                    var reward = rewardPoolGroup.Spawn(template.transform, b_reward_grid.transform).GetComponent<reward_item>();
                    reward.Init(rankInfo.product[i]);
                }
            }
        }
    }

    /// <summary>
    /// Shows a single reward either as a partner head, which can be clicked for details, or as a
    /// goods icon with a count.
    /// </summary>
    public class reward_item : MonoBehaviour
    {
        public Transform b_reward_partner;
        public YYRawImage b_icon;
        public Image b_quality_bg;
        public Transform b_gou_yu;
        public Transform b_reward_other;
        public YYRawImage b_reward_icon;
        public Text b_reward_num;
        private NetProtocal.p_reward_msg mRewardInfo;
        public void Init(NetProtocal.p_reward_msg rewardInfo)
        {
            // Only the partner branch stores mRewardInfo and wires the click, so OnBtnReward
            // relies on that branch having run.
            if(rewardInfo.reward_type == NetProtocal.e_reward_type.partner1)
            {
                mRewardInfo = rewardInfo;
                TDStruct.Partner cfg = Singleton<PartnerConfig>.instance.Get((int)rewardInfo.id);
                if (cfg != null)
                {
                    GlobalFunction.ChangeSprite(b_quality_bg, GlobalFunction.GetHeadQualityBg(cfg.Quality));
                    GlobalFunction.SetPartnerStar(b_gou_yu, cfg.Init_star, false);
                    TDStruct.PartnerSkin skin = Singleton<PartnerSkinConfig>.instance.Get(cfg.Skin_id);
                    if (skin != null)
                    {
                        GlobalFunction.ChangeRawImage(b_icon, string.Format("headicon/{0}.png", skin.Icon), false);
                    }
                }
                b_reward_partner.gameObject.SetActive(true);
                b_reward_other.gameObject.SetActive(false);
                Utility.SetButtonEvent(b_icon.gameObject, OnBtnReward);
            }
            else
            {
                b_reward_partner.gameObject.SetActive(false);
                b_reward_other.gameObject.SetActive(true);
                b_reward_num.text = rewardInfo.num.ToString();
                // For non-partner rewards the type and id are mapped to a goods config id; a
                // missing config leaves the icon unchanged but still shows the count.
                int typeId = Convert.ToInt32(RewardProxy.GetTypeId(rewardInfo.reward_type, rewardInfo.id));
                TDStruct.Goods goodCfg = Singleton<GoodsConfig>.instance.Get(typeId);
                if(goodCfg != null)
                {
                    GlobalFunction.ChangeRawImage(b_reward_icon, string.Format("item/{0}", goodCfg.Icon), false);
                }
            }
        }

        /// <summary>
        /// Builds a one-partner module info from the reward's config, with star, skin and skills at
        /// their initial values, and opens the mini partner detail panel for it.
        /// </summary>
        public void OnBtnReward(GameObject obj)
        {
            NetProtocal.c_player_module_info data = new NetProtocal.c_player_module_info();
            NetProtocal.p_partner other_partner = new NetProtocal.p_partner();
            other_partner.id = 1;
            other_partner.partner_id = (int)mRewardInfo.id;
            TDStruct.Partner cfg = Singleton<PartnerConfig>.instance.Get(other_partner.partner_id);
            if (cfg != null)
            {
                other_partner.skin = cfg.Skin_id;
                other_partner.star = cfg.Init_star;
                other_partner.skills.AddRange(cfg.Skills);
            }
            data.partner_list = new List<NetProtocal.p_partner>();
            data.partner_list.Add(other_partner);
            var param = new ui_arena_partnerinformation.PanelParam();
            param.panel_type = ui_arena_partnerinformation.PanelType.mini;
            param.card_type = ui_arena_main.partnerCardBtn.CardType.otherPartner;
            param.player_module_info = data;
            param.other_partner = other_partner;
            ui_arena_partnerinformation.OpenPanel(null, param);
        }
    }

    /// <summary>
    /// A formation cell that has two Init overloads, one for the main actor and one for a partner
    /// slot; both store the formation for the long-press detail view.
    /// </summary>
    public class partner_item : MonoBehaviour
    {
        public Image b_bg;
        public Image b_zhujuebg;
        public YYRawImage b_icon;
        public Image b_quality_bg;
        public Transform b_gou_yu;
        public Image b_zhujue;
        public Text b_hb_lv;
        public Image b_lv_max;
        public Image b_icon_none;
        private NetProtocal.p_formation mFormation;
        /// <summary>
        /// Looks up the actor by formation.major_id and switches the cell to the main-actor frame
        /// and marker.
        /// </summary>
        public void Init(long ActorId, NetProtocal.p_formation formation)
        {
            mFormation = formation;
            ActorInfo actorInfo = Proxy<PlayerProxy>.Instance.GetActorInfo(formation.major_id);
            GlobalFunction.ChangeSprite(b_quality_bg, GlobalFunction.GetHeadQualityBg(actorInfo.quality));
            GlobalFunction.ChangeRawImage(b_icon, string.Format("headicon/{0}.png", actorInfo.SkinCfg.Icon), false);
            b_gou_yu.gameObject.SetActive(false);
            b_hb_lv.transform.parent.gameObject.SetActive(true);
            b_hb_lv.text = actorInfo.Level.ToString();
            b_icon_none.gameObject.SetActive(false);
            b_zhujuebg.gameObject.SetActive(true);
            b_bg.gameObject.SetActive(false);
            GlobalFunction.ChangeSprite(b_bg, "ui_jingjiechang_button_zhujuekuang");
            b_gou_yu.gameObject.SetActive(false);
            b_zhujue.gameObject.SetActive(true);
            Utility.AddLongPressEvent(gameObject, OnLongPress, 0.8f);
        }

        /// <summary>
        /// When the partner's skin config is missing it returns before any visual change, leaving
        /// the cloned template's look in place.
        /// </summary>
        public void Init(NetProtocal.p_partner_pos partner_pos, NetProtocal.p_formation formation)
        {
            mFormation = formation;
            PartnerInfo partnerInfo = Proxy<PlayerProxy>.Instance.GetPartnerInfo(partner_pos.partner_unique_id);
            var skin = Singleton<PartnerSkinConfig>.instance.Get(partnerInfo.SkinCfg.Skin_id);
            if(skin == null)
            {
                return;
            }
            GlobalFunction.ChangeSprite(b_quality_bg, GlobalFunction.GetHeadQualityBg(partnerInfo.cfg.Quality));
            GlobalFunction.ChangeRawImage(b_icon, string.Format("headicon/{0}.png", skin.Icon), false);
            GlobalFunction.SetPartnerStar(b_gou_yu, partnerInfo);
            b_hb_lv.transform.parent.gameObject.SetActive(true);
            b_hb_lv.text = partnerInfo.Level.ToString();
            // The level text shows below the star's level limit and the max badge replaces it at
            // or above it, so exactly one of them is visible.
            int levelLimit = Singleton<PartnerStarLimitLvConfig>.instance.Get(partnerInfo.star);
            b_hb_lv.gameObject.SetActive(partnerInfo.Level < levelLimit);
            b_lv_max.gameObject.SetActive(partnerInfo.Level >= levelLimit);
            b_icon_none.gameObject.SetActive(false);
            b_zhujuebg.gameObject.SetActive(false);
            b_bg.gameObject.SetActive(true);
            GlobalFunction.ChangeSprite(b_bg, "ui_jingjiechang_button_huobankuang");
            b_gou_yu.gameObject.SetActive(true);
            b_zhujue.gameObject.SetActive(false);
            Utility.AddLongPressEvent(gameObject, OnLongPress, 0.8f);
        }

        /// <summary>
        /// Long press opens the current actor's detail panel together with the stored formation.
        /// </summary>
        private void OnLongPress()
        {
            if (mFormation != null)
            {
                ActorInfo info = Proxy<PlayerProxy>.Instance.PlayerInfo.CurActorInfo;
                ui_arena_partnerinformation.OpenActorPanel(info, mFormation);
            }
        }
    }

    /// <summary>
    /// The group name combines PanelName with a fixed suffix, and the single prefab pool uses the
    /// reward template as its prefab.
    /// </summary>
    private void PoolCreate()
    {
        // 创建对象池
        mRewardPoolGroup = PoolManager.PoolManager.groups.Create(PanelName + "mRewardPoolGroup");
        mRewardPrefabPool = new PoolManager.PrefabPool();
        mRewardPrefabPool.logMessages = false;
        mRewardPrefabPool.prefab = b_t_reward_item.transform;
        mRewardPoolGroup.CreatePool(mRewardPrefabPool);
    }

    /// <summary>
    /// Destroying the group disposes of every reward it spawned, including those still under rank
    /// rows.
    /// </summary>
    private void PoolDelete()
    {
        if (mRewardPoolGroup != null)
        {
            mRewardPoolGroup.Destroy();
        }
    }
}
