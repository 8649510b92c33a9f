/*
 * Routes trigger messages to one handler per message type, and runs the full cycle of a battle
 * started by a trigger. The battle builders fill a BattleInfo with the player's actors, partners,
 * formation, rewards and enemy waves, then hand it off through a battle_start notification. When
 * the battle_end notification comes back, OnBattleEnd saves the formation and sends the outcome to
 * the matching PVE, branch task, trial, Wonderland, dungeon or online PVP logic. It then restores
 * the UI. Init must run before OnTrigger, or the handler table is empty and every message is
 * dropped. The auto-battle flags and the battle speed read by the builders are written back when a
 * battle ends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Trigger;
using TDStruct;
using Assets.Game.Proxy.Player;
using Game.PVE;
using Battle;
using Game;
using Game.Graph;
using Game.MainMenuScene;
using Game.Wonderland;

/// <summary>
/// Holds the handler table and the auto-battle and speed settings that carry from one battle to the
/// next. Init fills the table and registers the battle_end observer, and Clear resets part of the
/// state.
/// </summary>
class TriggerMsgProxy : Proxy<TriggerMsgProxy>
{
    /// <summary>
    /// Set to the newly built BattleInfo by each of the four battle builders just before
    /// battle_start is sent, so it holds the most recently started battle. Clear sets it back to
    /// null.
    /// </summary>
    public BattleInfo mBattleInfo = null;

    /// <summary>
    /// Copied from isAutoBattle of every ended battle in OnBattleEnd, whatever its type. Only
    /// TriggerBranchTaskBattle reads it, so a branch task battle inherits the auto setting of
    /// whatever battle ended last.
    /// </summary>
    private bool m_is_auto_battle = false;

    /// <summary>
    /// Maps a trigger message type to its handler. Init fills it through the indexer, so a second
    /// Init call overwrites the entries instead of throwing on duplicate keys.
    /// </summary>
    private Dictionary<MessageType, Action<TriggerInfo, object>> dic = new Dictionary<MessageType, Action<TriggerInfo, object>>();

    /// <summary>
    /// Auto-battle choice for ordinary PVE battles. It is written back only when a PVE_Battle ends
    /// and is read by TriggerBattle for the next one.
    /// </summary>
    bool mPveAutoBattle = false;
    
    public bool _PveAutoBattle {
        get { 
            return mPveAutoBattle;
        }
        set{
            mPveAutoBattle = value;
        }
    }

    /// <summary>
    /// Battle speed for ordinary PVE battles, starting at 1. It is saved from each ended
    /// PVE_Battle, and Clear does not reset it, unlike the auto flags.
    /// </summary>
    int mPveBattleSpeed = 1;

    public int _PveBattleSpeed {
        get {
            return mPveBattleSpeed;
        }
        set {
            mPveBattleSpeed = value;
        }
    }

    /// <summary>
    /// Registers nine message handlers and the battle_end observer. Without this call, OnTrigger
    /// finds no entries and OnBattleEnd is never reached.
    /// </summary>
    public override void Init()
    {
        dic[MessageType.Story] = OnTriggerStory;
        dic[MessageType.Battle] = OnTriggerBattle;
        dic[MessageType.TrainBattle] = OnTriggerTrainBattle;
        dic[MessageType.BubbleShow] = OnBubbleShow;
        dic[MessageType.SocketSend] = OnSocketSend;
        dic[MessageType.Callback] = OnCallback;
        dic[MessageType.BubbleFunction] = OnBubbleFunction;
        dic[MessageType.BubbleStory] = OnBubbleStory;
        dic[MessageType.CreateMonster] = OnCreateMonster;

        Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.battle_end, OnBattleEnd);
    }

    /// <summary>
    /// Looks up the handler by info.msg and calls it with both arguments. A message type with no
    /// entry is ignored silently, with no log. None of the handlers here reads obj.
    /// </summary>
    public void OnTrigger(TriggerInfo info, object obj)
    {
        Action<TriggerInfo, object> callback;
        if (dic.TryGetValue(info.msg, out callback))
        {
            callback(info, obj);
        }
    }

    private void OnTriggerStory(TriggerInfo info, object obj)
    {
        // info.param must be a plain integer story id. int.Parse throws FormatException otherwise,
        // and the story and the traveller stop are then both skipped.
        int iStoryId = int.Parse(info.param);

        Proxy<GameStoryProxy>.Instance.StartStory(iStoryId);

        // Stops the player's PVE traveller only after the story starts. Both null checks let this
        // handler run outside the PVE scene, where it just starts the story.
        if (PVEManager.Instance != null && PVEManager.Instance.PlayerTraveller != null)
        {
            PVEManager.Instance.PlayerTraveller.Stop();
        }
    }

    private void OnTriggerBattle(TriggerInfo info, object obj)
    {
        LogHelper.Log("OnTriggerBattle ==> PVE");

        // The traveller is stopped before the battle id is parsed, so it halts even when a bad
        // param makes int.Parse throw.
        if (PVEManager.Instance != null && PVEManager.Instance.PlayerTraveller != null)
        {
            PVEManager.Instance.PlayerTraveller.Stop();
        }

        int iBattleId = int.Parse(info.param);

        // scene_monster_id becomes pveAttachment. On a win, OnPVEBattleWin deletes the scene
        // attachment with that id, unless the id is 0.
        TriggerBattle(iBattleId, info.id, info.scene_monster_id);
    }

    /// <summary>
    /// 加载完成后，进入战斗效果
    /// </summary>
    /// <param name="info">Info.</param>
    private void OnPveBattleLoadingComplete(BattleInfo info)
    {
        // 截图并创建截图效果物体
        Singleton<CBattleEnterEffect>.instance.ScreenShot();
        // The three steps run in this order: capture the screen, build the step-two effect object
        // from it, then play that effect.
        Singleton<CBattleEnterEffect>.instance.CreateStep2("screenshoteffect");

        // 播放第二步动画效果
        Singleton<CBattleEnterEffect>.instance.PlayStep2();
    }

    /// <summary>
    /// Builds the left-side lineup from a saved formation. It returns a list in which null entries
    /// are empty slots.
    /// </summary>
    List <BattleActorInfo> SetBattleFormation(List<CTrialManager.CBattleRole> posInfoList)
    {
        List<BattleActorInfo> battleList;

        // With no saved formation, or an empty one, the lineup is just the player's current actor.
        if (posInfoList == null || posInfoList.Count <= 0) {
            //Step2. 默认使用角色阵容。
            battleList = new List<BattleActorInfo> ();
            BattleActorInfo member = new BattleActorInfo (Proxy<PlayerProxy>.Instance.PlayerInfo.CurActorInfo, BattleSideType.Left);
            battleList.Add (member);
        } else {
            //Step1. 主角优先，保证[0]始终为主角。
            battleList = new List<BattleActorInfo>();

            //Step2. 创建战斗阵容。
            for (int p = 0; p < posInfoList.Count; ++p) {
                CTrialManager.CBattleRole cbRole = posInfoList [p];
                // A null role keeps its position as a null slot, so later members stay in the same
                // places.
                if (cbRole == null) {
                    battleList.Add (null);
                } else {
                    // A Major entry replaces the whole list with the current actor. Anything added
                    // before it is dropped, so the current actor ends up at [0]. For example,
                    // [Partner A, null, Major, Partner B] becomes [current actor, B]. The role's
                    // lID is not used for the major.
                    if (cbRole.eType == BattleActorType.Major) {
                        battleList = new List<BattleActorInfo> ();
                        BattleActorInfo member = new BattleActorInfo (Proxy<PlayerProxy>.Instance.PlayerInfo.CurActorInfo, BattleSideType.Left);
                        battleList.Add (member);
                    } else if (cbRole.eType == BattleActorType.Partner) {
                        // A partner id the player no longer has adds nothing, so later members
                        // move forward one slot. A partner with curHp at or below 0 keeps its slot
                        // as null. Roles that are neither Major nor Partner are skipped.
                        PartnerInfo partnerInfo = Proxy<PlayerProxy>.Instance.GetPartnerInfo (cbRole.lID);
                        if (partnerInfo != null) {
                            if (partnerInfo.curHp <= 0) {
                                battleList.Add (null);
                            } else {
                                BattleActorInfo member = new BattleActorInfo (partnerInfo, BattleSideType.Left, false);
                                battleList.Add (member);
                            }
                        }
                    }
                }
            }
        }
        return battleList;
    }

    /// <summary>
    /// Builds an ordinary PVE battle from a BattleFights config row. The row supplies the reward,
    /// scene, waves and round limit. triggerId is kept so that OnBattleEnd can record history and
    /// rewards.
    /// </summary>
    public void TriggerBattle(int battleId, int triggerId, int pveAttachment = 0)
    {
        BattleFights battleFightsInfo = Singleton<BattleFightsConfig>.instance.Get(battleId);
        BattleInfo triggerBattle = new BattleInfo();
		mBattleInfo = triggerBattle;
        triggerBattle.triggerId = triggerId;
        triggerBattle.battleId = battleId;
        triggerBattle.pveAttachment = pveAttachment;
        // A single reward template id. OnBattleEnd reads only element [0] when a PVE battle is
        // won.
        triggerBattle.rewardTemplateIds = new List<int>() { battleFightsInfo.Reward_id };
        triggerBattle.battleType = BattleType.PVE_Battle;
        triggerBattle.battleSceneCfg = Singleton<BattleSceneConfig>.instance.GetBattleScene(battleFightsInfo.Scene_cfg_id);
        triggerBattle.isUseCustomLoading = false;            
        // Auto mode and speed come from the last ended PVE_Battle, because OnBattleEnd writes them
        // back.
        triggerBattle.isAutoBattle = _PveAutoBattle;
        triggerBattle.battleSpeed = _PveBattleSpeed;
        triggerBattle.majorOtherSkillList = new List<int>();
        {
            // The `as` cast gives null when the current pet is not a SoulPetInfo. In that case no
            // extra major skills are added.
            SoulPetInfo soulPetInfo = Proxy<PlayerProxy>.Instance.PlayerInfo.CurSoulPetInfo as SoulPetInfo;
            if (soulPetInfo != null)
            {
                // 添加守护兽技能。
                triggerBattle.majorOtherSkillList.AddRange(soulPetInfo.SkillIds);
            }
        }
        triggerBattle.actorInfosRightList = battleFightsInfo.GetWaveList();
        triggerBattle.partnerList = new List<BattleActorInfo>();
        List<PartnerInfo> partnerList = Proxy<PlayerProxy>.Instance.PlayerInfo.partnerList;
        // ResetHp is called on the player's own PartnerInfo objects before they are wrapped, so
        // the reset applies to player data and not just to this battle.
        for (int i = 0; i < partnerList.Count; ++i)
        {
            partnerList[i].ResetHp();
            BattleActorInfo member = new BattleActorInfo(partnerList[i], BattleSideType.Left, false);
            triggerBattle.partnerList.Add(member);
        }
        triggerBattle.majorList = new List<BattleActorInfo>();
        // Every owned actor is HP-reset and listed in majorList, while actorInfosLeft holds only
        // the formation built below.
        List<ActorInfo> actorInfoList = Proxy<PlayerProxy>.Instance.PlayerInfo.actorList;
        for (int i = 0; i < actorInfoList.Count; ++i)
        {
            actorInfoList[i].ResetHp();
            BattleActorInfo member = new BattleActorInfo (actorInfoList [i], BattleSideType.Left);
            triggerBattle.majorList.Add (member);
        }
        List<CTrialManager.CBattleRole> cbList;
        // TryGetValue leaves cbList null when no formation is saved for PVE_Battle.
        // SetBattleFormation then falls back to the current actor.
        BattleManager.instance.FormationDic.TryGetValue (BattleType.PVE_Battle, out cbList);
        triggerBattle.actorInfosLeft = SetBattleFormation (cbList);
        triggerBattle.max_turns = battleFightsInfo.Max_rounds;


        // This notification is the only hand-off to the battle. The result returns later through
        // battle_end to OnBattleEnd.
        GlobalFunction.SendNotification(ENotificationIDs.battle_start, triggerBattle);
    }

	/// <summary>
	/// Builds a branch task battle. triggerId is fixed to 0, auto mode comes from m_is_auto_battle,
	/// and no battleSpeed is set. The builder can also add NPC allies from the config row.
	/// </summary>
	public void TriggerBranchTaskBattle(int battleId, int pveAttachment)
	{
        BattleFights battleFightsInfo = Singleton<BattleFightsConfig>.instance.Get(battleId);
        BattleInfo branchTaskBattle = new BattleInfo();
        mBattleInfo = branchTaskBattle;
        branchTaskBattle.triggerId = 0;
        branchTaskBattle.battleId = battleId;
        branchTaskBattle.pveAttachment = pveAttachment;
        branchTaskBattle.rewardTemplateIds = new List<int>() { battleFightsInfo.Reward_id };
        branchTaskBattle.battleType = BattleType.PVE_BranchTask;
        branchTaskBattle.battleSceneCfg = Singleton<BattleSceneConfig>.instance.GetBattleScene(battleFightsInfo.Scene_cfg_id);
        branchTaskBattle.isUseCustomLoading = false;
        branchTaskBattle.isAutoBattle = m_is_auto_battle;
        branchTaskBattle.majorOtherSkillList = new List<int>();
        {
            SoulPetInfo soulPetInfo = Proxy<PlayerProxy>.Instance.PlayerInfo.CurSoulPetInfo as SoulPetInfo;
            if (soulPetInfo != null)
            {
                // 添加守护兽技能。
                branchTaskBattle.majorOtherSkillList.AddRange(soulPetInfo.SkillIds);
            }
        }
        branchTaskBattle.actorInfosRightList = battleFightsInfo.GetWaveList();
        branchTaskBattle.partnerList = new List<BattleActorInfo>();
        List<PartnerInfo> partnerList = Proxy<PlayerProxy>.Instance.PlayerInfo.partnerList;
        for (int i = 0; i < partnerList.Count; ++i)
        {
            partnerList[i].ResetHp();
            BattleActorInfo member = new BattleActorInfo(partnerList[i], BattleSideType.Left, false);
            branchTaskBattle.partnerList.Add(member);
        }
        branchTaskBattle.majorList = new List<BattleActorInfo>();
        List<ActorInfo> actorInfoList = Proxy<PlayerProxy>.Instance.PlayerInfo.actorList;
        for (int i = 0; i < actorInfoList.Count; ++i)
        {
            actorInfoList[i].ResetHp();
            BattleActorInfo member = new BattleActorInfo(actorInfoList[i], BattleSideType.Left);
            branchTaskBattle.majorList.Add(member);
        }
        List<CTrialManager.CBattleRole> cbList;
        // Reads the formation stored under the PVE_Battle key, the same one TriggerBattle uses.
        BattleManager.instance.FormationDic.TryGetValue(BattleType.PVE_Battle, out cbList);
        branchTaskBattle.actorInfosLeft = SetBattleFormation(cbList);
        branchTaskBattle.max_turns = battleFightsInfo.Max_rounds;

        // Actor_left_ids holding just {0} means no NPC allies. The flag is set in that case and
        // the loop is skipped. Any other non-empty array, {0, 5} included, creates one NPC per id.
        if (battleFightsInfo.Actor_left_ids.Length > 0)
        {
            bool actorLeftHasActor = false;
            if (battleFightsInfo.Actor_left_ids.Length == 1 && battleFightsInfo.Actor_left_ids[0] == 0)
            {
                actorLeftHasActor = true;
            }

            if (!actorLeftHasActor)
            {
                for (int i = 0; i < battleFightsInfo.Actor_left_ids.Length; i++ )
                {
                    Monster monsterInfo = Singleton<MonsterConfig>.instance.Get(battleFightsInfo.Actor_left_ids[i]);
                    if (branchTaskBattle.actorInfosNPC == null)
                    {
                        branchTaskBattle.actorInfosNPC = new List<BattleActorInfo>();
                    }
                    BattleActorInfo battleActorInfo = new BattleActorInfo(monsterInfo);
                    // GetPartnerHp returns -1 to keep the config HP. Any other value overrides the
                    // current HP; for example, 120 sets curHp to Fix64(120).
                    int m_hp = Proxy<BranchTaskProxy>.Instance.GetPartnerHp(battleFightsInfo.Actor_left_ids[i]);
                    if (m_hp != -1)
                    {
                        battleActorInfo.attribInfo.curHp = new Battle.Fix64(m_hp);
                    }
                    branchTaskBattle.actorInfosNPC.Add(battleActorInfo);
                }

                // Turns on the bit with value 4 and keeps the other bits. This happens only when
                // NPC allies were added.
                branchTaskBattle.battle_over_rules |= 4;
            }
        }

        GlobalFunction.SendNotification(ENotificationIDs.battle_start, branchTaskBattle);
    }


    // 无限乱斗的战斗
    public void TriggerWonderlandBattle(int battleId)
    {
        // Builds a Wonderland battle. Unlike the PVE builders, it sets no triggerId,
        // pveAttachment, auto mode, speed or turn limit.
        LogHelper.Log("TriggerMsgProxy.TriggerWonderlandBattle( " + battleId + " )");
        BattleFights battleFightsInfo = Singleton<BattleFightsConfig>.instance.Get(battleId);
        
        BattleInfo triggerBattle = new BattleInfo();
        mBattleInfo = triggerBattle;
        
        triggerBattle.battleType = BattleType.Wonderland_Battle;
        triggerBattle.rewardTemplateIds = new List<int>();
        triggerBattle.rewardTemplateIds.Add(battleFightsInfo.Reward_id);
        triggerBattle.battleSceneCfg = Singleton<BattleSceneConfig>.instance.GetBattleScene(battleFightsInfo.Scene_cfg_id);
        
        // WonderlandManager.BattleRole is refilled from the final formation after each Wonderland
        // battle. Each battle therefore starts with the lineup the last one ended with.
        if (WonderlandManager.Instance.BattleRole.Count <= 0) {
            // Step2. 默认使用角色阵容。
            triggerBattle.actorInfosLeft = new List<BattleActorInfo> ();
            BattleActorInfo member = new BattleActorInfo (Proxy<PlayerProxy>.Instance.PlayerInfo.CurActorInfo, BattleSideType.Left);
            triggerBattle.actorInfosLeft.Add (member);
        } else {
            //Step1.创建战斗阵容。
            triggerBattle.actorInfosLeft = new List<BattleActorInfo>();
            for (int p = 0; p < WonderlandManager.Instance.BattleRole.Count; ++p) {
                CTrialManager.CBattleRole cbRole = WonderlandManager.Instance.BattleRole [p];
                if (cbRole == null) {
                    triggerBattle.actorInfosLeft.Add (null);
                } else {
                    // Unlike SetBattleFormation, a Major role is looked up by its own lID and
                    // added in place. The list is not reset. An id that finds no actor adds
                    // nothing.
                    if (cbRole.eType == BattleActorType.Major) {
                        ActorInfo actorInfo = Proxy<PlayerProxy>.Instance.GetActorInfo((int)cbRole.lID);
                        if (actorInfo != null)
                        {
                            BattleActorInfo member = new BattleActorInfo (actorInfo, BattleSideType.Left);
                            triggerBattle.actorInfosLeft.Add (member);
                        }
                    } else if (cbRole.eType == BattleActorType.Partner) {
                        PartnerInfo partnerInfo = Proxy<PlayerProxy>.Instance.GetPartnerInfo (cbRole.lID);
                        if (partnerInfo != null) {
                            // A dead partner keeps its slot as null. A missing partner adds
                            // nothing, which moves later members forward.
                            if (partnerInfo.curHp <= 0) {
                                triggerBattle.actorInfosLeft.Add (null);
                            } else {
                                BattleActorInfo member = new BattleActorInfo (partnerInfo, BattleSideType.Left, false);
                                triggerBattle.actorInfosLeft.Add (member);
                            }
                        }
                    }
                }
            }
          
        }
        
        triggerBattle.majorOtherSkillList = new List<int>();
        {
            SoulPetInfo soulPetInfo = Proxy<PlayerProxy>.Instance.PlayerInfo.CurSoulPetInfo as SoulPetInfo;
            if (soulPetInfo != null)
            {
                // 添加守护兽技能。
                triggerBattle.majorOtherSkillList.AddRange(soulPetInfo.SkillIds);
            }
        }
        triggerBattle.actorInfosRightList = battleFightsInfo.GetWaveList();
        triggerBattle.partnerList = new List<BattleActorInfo>();
        
        // Partners come from WonderlandManager's static id list, with no ResetHp. HP therefore
        // carries over between Wonderland battles.
        for (int i = 0; i < WonderlandManager.m_partner_id_list.Count; ++i)
        {
            long partnerId = WonderlandManager.m_partner_id_list[i];
            PartnerInfo partnerInfo = Proxy<PlayerProxy>.Instance.GetPartnerInfo(partnerId);
            BattleActorInfo member = new BattleActorInfo(partnerInfo, BattleSideType.Left, false);
            triggerBattle.partnerList.Add(member);
        }
        triggerBattle.majorList = new List<BattleActorInfo>();
        List<ActorInfo> actorInfoList = Proxy<PlayerProxy>.Instance.PlayerInfo.actorList;
        // Majors are also wrapped without ResetHp, so they keep their current HP.
        for (int i = 0; i < actorInfoList.Count; ++i)
        {
            BattleActorInfo member = new BattleActorInfo (actorInfoList [i], BattleSideType.Left);
            triggerBattle.majorList.Add (member);
        }
        
        // When the current major died earlier, buff id 11 is attached at battle start, keyed by
        // CurActorId. Otherwise beginBuffs is left unset.
        if (WonderlandManager.Instance.CurrentMajorIsDead) {
            List<int> addBuff = new List<int> ();
            addBuff.Add(11);

            triggerBattle.beginBuffs = new Dictionary<long, List<int>>();
            triggerBattle.beginBuffs.Add(Proxy<PlayerProxy>.Instance.PlayerInfo.CurActorId, addBuff);
        }

        GlobalFunction.SendNotification(ENotificationIDs.battle_start, triggerBattle); 
    }

    private void OnTriggerTrainBattle(TriggerInfo info, object obj)
    {   
        // Stops the trial traveller before anything else, including before the param parse that
        // may throw.
        Singleton<CTrialManager>.instance.StopPlayerTraveller();
        
        BattleInfo triggerBattle = new BattleInfo();
		mBattleInfo = triggerBattle;
        
        triggerBattle.battleType = BattleType.PVP_Trial;
        
        // param is "floor,difficulty". For example, "12,3" gives floor 12 and difficulty 3, so
        // Difficulty_mon_3 of floor 12 is used. Fewer than two fields throws
        // IndexOutOfRangeException.
        string[] param = info.param.Split(',');
        int floorId = int.Parse(param[0]);
        int difficultId = int.Parse(param[1]);
        TDStruct.TrialFloorMon trialFloorMonInfo = Singleton<TrialFloorConfig>.instance.GetTrialFloorMonById(floorId);
        if (trialFloorMonInfo == null) {
            UnityEngine.Debug.LogError ("OnTriggerTrainBattle -> invalid iFloorId value : " + floorId.ToString ());
        }
        
        TDStruct.BattleFights battleFightsInfo = null;
        // Difficulty 1, 2 and 3 pick the matching monster column, and 4 picks the boss column.
        // Missing rows and other values are only logged, and execution continues.
        switch (difficultId) {
        case 1: //普通
            battleFightsInfo = Singleton<BattleFightsConfig>.instance.Get(trialFloorMonInfo.Difficulty_mon_1);
            if (battleFightsInfo == null) {
                UnityEngine.Debug.LogError("OnTriggerTrainBattle -> not found battleFightsInfo id : " + trialFloorMonInfo.Difficulty_mon_1.ToString());
            }
            break;
        case 2: //困难
            battleFightsInfo = Singleton<BattleFightsConfig>.instance.Get(trialFloorMonInfo.Difficulty_mon_2);
            if (battleFightsInfo == null) {
                UnityEngine.Debug.LogError("OnTriggerTrainBattle -> not found battleFightsInfo id : " + trialFloorMonInfo.Difficulty_mon_2.ToString());
            }
            break;
        case 3: //地狱
            battleFightsInfo = Singleton<BattleFightsConfig>.instance.Get(trialFloorMonInfo.Difficulty_mon_3);
            if (battleFightsInfo == null) {
                UnityEngine.Debug.LogError("OnTriggerTrainBattle -> not found battleFightsInfo id : " + trialFloorMonInfo.Difficulty_mon_3.ToString());
            }
            break;
        case 4: //噩梦
            battleFightsInfo = Singleton<BattleFightsConfig>.instance.Get(trialFloorMonInfo.Difficulty_mon_boss);
            if (battleFightsInfo == null) {
                UnityEngine.Debug.LogError("OnTriggerTrainBattle -> not found battleFightsInfo id : " + trialFloorMonInfo.Difficulty_mon_boss.ToString());
            }
            break;
        default:
            UnityEngine.Debug.LogError("OnTriggerTrainBattle -> invalid difficulty value : " + difficultId.ToString());
            break;
        }
        
        triggerBattle.rewardTemplateIds = new List<int>();
        triggerBattle.rewardTemplateIds.Add(battleFightsInfo.Reward_id);
        triggerBattle.battleSceneCfg = Singleton<BattleSceneConfig>.instance.GetBattleScene(battleFightsInfo.Scene_cfg_id);
        
        // The trial lineup comes from CTrialManager.BattleRole, which OnBattleEnd rebuilds after
        // each trial battle. When it is empty, only the trial's current major fights.
        if (Singleton<CTrialManager>.instance.BattleRole.Count <= 0) {
            // Step2. 默认使用角色阵容。
            ActorInfo majorInfo = Proxy<PlayerProxy>.Instance.GetActorInfo(Singleton<CTrialManager>.instance.CurrentMajorID);
            triggerBattle.actorInfosLeft = new List<BattleActorInfo> ();
            BattleActorInfo member = new BattleActorInfo (majorInfo, BattleSideType.Left);
            triggerBattle.actorInfosLeft.Add (member);
        } else {
            //Step1.创建战斗阵容。
            triggerBattle.actorInfosLeft = new List<BattleActorInfo>();
            for (int p = 0; p < Singleton<CTrialManager>.instance.BattleRole.Count; ++p) {
                CTrialManager.CBattleRole cbRole = Singleton<CTrialManager>.instance.BattleRole [p];
                if (cbRole == null) {
                    triggerBattle.actorInfosLeft.Add (null);
                } else {
                    if (cbRole.eType == BattleActorType.Major) {
                        ActorInfo actorInfo = Proxy<PlayerProxy>.Instance.GetActorInfo((int)cbRole.lID);
                        if (actorInfo != null)
                        {
                            BattleActorInfo member = new BattleActorInfo (actorInfo, BattleSideType.Left);
                            triggerBattle.actorInfosLeft.Add (member);
                        }
                    } else if (cbRole.eType == BattleActorType.Partner) {
                        PartnerInfo partnerInfo = Proxy<PlayerProxy>.Instance.GetPartnerInfo (cbRole.lID);
                        if (partnerInfo != null) {
                            if (partnerInfo.curHp <= 0) {
                                triggerBattle.actorInfosLeft.Add (null);
                            } else {
                                BattleActorInfo member = new BattleActorInfo (partnerInfo, BattleSideType.Left, false);
                                triggerBattle.actorInfosLeft.Add (member);
                            }
                        }
                    }
                }
            }
        }
        
        triggerBattle.majorOtherSkillList = new List<int>();
        {
            SoulPetInfo soulPetInfo = Proxy<PlayerProxy>.Instance.PlayerInfo.CurSoulPetInfo as SoulPetInfo;
            if (soulPetInfo != null)
            {
                // 添加守护兽技能。
                triggerBattle.majorOtherSkillList.AddRange(soulPetInfo.SkillIds);
            }
        }
        // The enemy waves come from the trial's current node. In this builder, the BattleFights
        // row supplies only the reward and the scene.
        triggerBattle.actorInfosRightList = Singleton<CTrialManager>.instance.GetCurrentNodeBatchList();
        triggerBattle.partnerList = new List<BattleActorInfo>();
        // Partners not found for the player are skipped, so partnerList may be shorter than the
        // Partners array.
        long[] partners = Singleton<CTrialManager>.instance.Partners;
        for (int i = 0; i < partners.Length; ++i)
        {
            PartnerInfo partnerInfo = Proxy<PlayerProxy>.Instance.GetPartnerInfo(partners[i]);
            if (partnerInfo != null)
            {
                BattleActorInfo member = new BattleActorInfo(partnerInfo, BattleSideType.Left, false);
                triggerBattle.partnerList.Add(member);
            }
        }
        triggerBattle.majorList = new List<BattleActorInfo>();
        // majorList holds only the trial's current major, not every owned actor as in the PVE
        // builders.
        ActorInfo majorActorInfo = Proxy<PlayerProxy>.Instance.GetActorInfo(Singleton<CTrialManager>.instance.CurrentMajorID);
        BattleActorInfo majorMember = new BattleActorInfo(majorActorInfo, BattleSideType.Left);
        triggerBattle.majorList.Add(majorMember);
        
        // Trial blessings and antiques become battle buffs for the left side. The first set
        // applies to all members, and the second is stored as random buffs.
        triggerBattle.leftAllBuffs = Singleton<CTrialManager>.instance.Package.GetBlessingIDsConvertBattleBuffIDs();
        triggerBattle.leftRandomBuffs = Singleton<CTrialManager>.instance.Package.GetAntiqueBattleBuffIDs();
        // The dead flag is set by OnBattleEnd when a trial battle is lost. With curHp at 1 or
        // less, buff 11 is added. With a higher curHp, such as 50, the flag is cleared and no buff
        // is added.
        if (Singleton<CTrialManager>.instance.CurrentMajorIsDead) {
            //上次战斗主角死亡
            if (majorActorInfo.curHp <= 1) {
                //如果死亡，这次战斗开始时附加一个Buff：燃热之躯。
                List<int> addBuff = new List<int> ();
                addBuff.Add(11);
                
                triggerBattle.beginBuffs = new Dictionary<long, List<int>>();
                triggerBattle.beginBuffs.Add(Singleton<CTrialManager>.instance.CurrentMajorID, addBuff);
            } else {
                //上次战斗主角未死亡,则本次战斗为成功，清理已死亡标识。
                Singleton<CTrialManager>.instance.CurrentMajorIsDead = false;
            }
        }
        triggerBattle.isUseCustomLoading = false;
        //将试炼场动态触发器绑定到战斗信息中
        Singleton<CTrialManager>.instance.CreateDynamicTrigger();
        GlobalFunction.SendNotification(ENotificationIDs.battle_start, triggerBattle); 
    }

    /// <summary>
    /// Shows a trigger bubble. In a trial, when the traveller's start-moving node equals its
    /// attached node, the handler returns early. The bubble is then not shown and
    /// OnTriggerCompleted is not called.
    /// </summary>
    void OnBubbleShow(TriggerInfo info, object obj)
    {
        if (LoadingProxy.IsInTrial())
        {
            INode startMovingNode = Singleton<CTrialManager>.instance.CurrentScene.
                PlayerTraveller.TravellerNavigator.StartMovingNode;
            INode attached = Singleton<CTrialManager>.instance.CurrentScene.PlayerTraveller.AttachedNode;
            if (startMovingNode == attached)
            {
                return;
            }
        }

        // param is "functionId,text,showTime". The text cannot contain commas, and a non-numeric
        // id or time makes Convert.ToInt32 throw FormatException.
        string[] param = info.param.Split(',');
        int functionId = Convert.ToInt32(param[0]);
        string text = param[1];
        int showTime = Convert.ToInt32(param[2]);
        InteractionBubble bubble = new InteractionBubble(functionId, text, showTime, null, false);
        GlobalFunction.SendNotification(ENotificationIDs.graph_show_interaction_bubble__trigger, bubble);
        // Reports the trigger as done with type none right after the bubble notification, without
        // waiting for the bubble to close.
        Proxy<TriggerProxy>.Instance.OnTriggerCompleted(TDStruct.TriggerType.none, null);
       
        // After the bubble, a trial traveller that is still away from its start node is stopped.
        if (LoadingProxy.IsInTrial())
        {
            INode startMovingNode = Singleton<CTrialManager>.instance.CurrentScene.
                PlayerTraveller.TravellerNavigator.StartMovingNode;
            INode attached = Singleton<CTrialManager>.instance.CurrentScene.PlayerTraveller.AttachedNode;
            if (startMovingNode != attached)
            {
                Singleton<CTrialManager>.instance.StopPlayerTraveller();
            }
        }
      
    }

    void OnBubbleFunction(TriggerInfo info, object obj)
    {
        string[] param = info.param.Split(',');
        int functionId = Convert.ToInt32(param[0]);
        string text = param[1];
        int showTime = Convert.ToInt32(param[2]);
        // An optional fourth field is passed through as extra data, and fields after it are
        // ignored. For example, "3,Hello,5,abc" gives the extra "abc", while "3,Hello,5" gives
        // null.
        object extra_param = ((param.Length>3)? param[3]:null);
        InteractionBubble bubble = new InteractionBubble(functionId, text, showTime, extra_param,false);
        GlobalFunction.SendNotification(ENotificationIDs.graph_show_interaction_bubble__default_action, bubble);
        Proxy<TriggerProxy>.Instance.OnTriggerCompleted(TDStruct.TriggerType.none, null);
    }
    
    
    void OnBubbleStory(Trigger.TriggerInfo info, object obj)
    {
        string[] param = info.param.Split(',');
        int functionId = Convert.ToInt32(param[0]);
        string text = param[1];
        int showTime = Convert.ToInt32(param[2]);
        // Uses the non-short-circuit `|`, which gives the same result as `||` here. id 42 gives
        // true. id 2000000 with isSave false gives false.
        bool isSave = (info.id < 1000000) | info.isSave;
        InteractionBubble bubble = new InteractionBubble(functionId, text, showTime, null, isSave);
        // Unlike the other bubble handlers, this one does not call OnTriggerCompleted.
        GlobalFunction.SendNotification(ENotificationIDs.graph_show_interaction_bubble__story, bubble);
    }

    void OnSocketSend(TriggerInfo info, object obj)
    {
        // Sends the trigger's stored service number and payload through the socket, then completes
        // the trigger at once without waiting for a reply.
        NSocket.GetInstance().SendData(info.serviceNo, info.socketParam, true);
        Proxy<TriggerProxy>.Instance.OnTriggerCompleted(TDStruct.TriggerType.none, null);
    }

    void OnCreateMonster(Trigger.TriggerInfo info, object obj)
    {
        if (!string.IsNullOrEmpty(info.param))
        {
            // param is a comma list of scene instance ids. Each one is added to the section
            // manager of its own chapter. An empty or null param only completes the trigger.
            string[] createMonsterIds = info.param.Split(',');
            foreach (var id in createMonsterIds)
            {
                SceneInstanceCfg instanceData = Singleton<SceneInstanceConfig>.instance.GetInfoById(Convert.ToInt32(id));
                
                IAttachment attachment = PVEManager.Instance.GetSectionManager(instanceData.OwnerDotChapterId).AddAttachment(instanceData,true);
                // A view is created only when the new attachment's chapter equals the default
                // section's chapter. Attachments in other chapters are added without a view.
                if (PVEManager.DecomposeChapterId(attachment.NodeId) == PVEManager.Instance.DefaultSectionManager.ChapterId)
                {
                    attachment.CreateView(PVEManager.Instance.GetLayerGo(LayerEnum.Attachment_Logic));
                }
            }
        }
        Proxy<TriggerProxy>.Instance.OnTriggerCompleted(TDStruct.TriggerType.none, null);
    }

    private void OnCallback(TriggerInfo info, object obj)
    {
        // The callback runs before completion. If it throws, OnTriggerCompleted is skipped.
        info.callback();
        Proxy<TriggerProxy>.Instance.OnTriggerCompleted(TDStruct.TriggerType.none, null);
    }

    private void OnPVEBattleWin(int pveAttachment)
    {
        LogHelper.Log("OnPVEBattleWin()");
        
        int iPveAttachment = pveAttachment;
        // A pveAttachment of 0 means there is no scene attachment to remove, such as for branch
        // task battles started without one.
        if (0 != iPveAttachment)
        {
            PVEManager.Instance.DeleteAttachment(iPveAttachment);
        }
    }

    private void OnPVEBattleLose()
    {
        LogHelper.Log("OnPVEBattleLose()");
        
        // Revives the player through PVEManager. If there is no manager, an error is logged
        // instead.
        if (PVEManager.GetInstance != null)
        {
            PVEManager.Instance.OnRevivePlayer(null);
        }
        else
        {
            LogHelper.LogError("PVEManager is null.");
        }
    }

    // 试炼场战斗成功结果处理
    private void OnTriggerTrainBattleWin()
    {
        // The node is marked captured before OnBattleSuccess runs.
        Singleton<CTrialManager>.instance.SetCurrentNodeCaptured(true);
        Singleton<CTrialManager>.instance.OnBattleSuccess();
    }

    private void OnTriggerTrainBattleLose()
    {   
        // 战败之后，重新生成新的节点图，并且刷新。回到刷新前的地方         
        GlobalFunction.SendNotification(ENotificationIDs.graph_revive_player, null);
        Singleton<CTrialManager>.instance.SetCurrentNodeCaptured(false);
        Singleton<CTrialManager>.instance.LockGroup = -2;
        GlobalFunction.SendNotification(ENotificationIDs.trial_battle_fail, null);
    }

    /// <summary>
    /// Handles battle_end for every battle type. The body must be a BattleInfo. The final formation
    /// is saved under the battle's type before any type-specific handling, and ReSetUI runs after
    /// it.
    /// </summary>
    void OnBattleEnd(INotification notification)
    {
        BattleInfo battleInfo = notification.Body as BattleInfo;
        // Updated from every battle type, so the next branch task battle uses whatever auto mode
        // the last battle ended in.
        m_is_auto_battle = battleInfo.isAutoBattle;
        BattleType battleType = battleInfo.battleType;
        Proxy<SqliteProxy>.Instance.SaveBattleFormation(battleType, battleInfo.actorInfosLeftFormation);

        switch (battleType)
        {
            case BattleType.PVE_Battle:
                {
                    // Collects the ids of partners still in the final formation, skipping null
                    // slots and majors. History and local rewards are recorded against this list.
                    List<long> partnerList = new List<long>();
                    if (null != battleInfo.actorInfosLeftFormation)
                    {
                        for (int i = 0; i < battleInfo.actorInfosLeftFormation.Count; i++)
                        {
                            if ((null != battleInfo.actorInfosLeftFormation[i]) && (battleInfo.actorInfosLeftFormation[i].actorType == BattleActorType.Partner))
                            {
                                partnerList.Add(battleInfo.actorInfosLeftFormation[i].id);
                            }
                        }
                    }
                    // Returns to the PVE scene before the win or loss handling, which uses
                    // PVEManager.
                    PVEManager.EnterPVE();
                    if (battleInfo.result.result == 1)
                    {   //胜利
                        // Battles with triggerId 0 skip the battle history and the local reward.
                        // The reward uses only the first template id.
                        if(battleInfo.triggerId != 0) {                            
                            Proxy<RewardProxy>.Instance.AddBattleHistory(battleInfo.triggerId, battleInfo.battleId, partnerList);
							if(battleInfo.rewardTemplateIds.Count>0){
								Proxy<RewardProxy>.Instance.AddLocalReward(battleInfo.rewardTemplateIds[0], partnerList);
							}
                        }                         
                        OnPVEBattleWin(battleInfo.pveAttachment);
                    }
                    else
                    {   //失败   
                        OnPVEBattleLose();
                    }
                    // Saves auto mode and speed for the next TriggerBattle. It then completes the
                    // Battle trigger with the raw result value, so the trigger chain can branch on
                    // it.
                    _PveAutoBattle = battleInfo.isAutoBattle;
                    _PveBattleSpeed = battleInfo.battleSpeed;
                    Proxy<TriggerProxy>.Instance.OnTriggerCompleted(TDStruct.TriggerType.Battle, battleInfo.result.result);
                }
                break;
            case BattleType.PVE_BranchTask:
                {
                    PVEManager.EnterPVE();
                    // On a win, the attachment is removed and BranchTaskProxy is given the whole
                    // BattleInfo. This case does not call OnTriggerCompleted.
                    if (battleInfo.result.result == 1)
                    {   //胜利
                        OnPVEBattleWin(battleInfo.pveAttachment);
                        Proxy<BranchTaskProxy>.Instance.OnBranchTaskBattleFinish(battleInfo);
                    }
                    else
                    {   //失败   
                        OnPVEBattleLose();
                    }
                }
                break;
            case BattleType.PVP_Trial:
                {
                    // A result of 0 sets the dead flag. The next OnTriggerTrainBattle reads it to
                    // decide on buff 11.
                    if (battleInfo.result.result == 0)
                    {
                        Singleton<CTrialManager>.instance.CurrentMajorIsDead = true;
                    }
                    
                    //最大战位置传回记录至试炼场
                    Singleton<CTrialManager>.instance.BattleRole.Clear();
                    if (null != battleInfo.actorInfosLeftFormation)
                    {
                        for (int i = 0; i < battleInfo.actorInfosLeftFormation.Count; i++)
                        {
                            if (battleInfo.actorInfosLeftFormation [i] != null)
                            {
                                Singleton<CTrialManager>.instance.BattleRole.Add(
                                    new CTrialManager.CBattleRole(battleInfo.actorInfosLeftFormation[i].actorType, battleInfo.actorInfosLeftFormation[i].id));
                            }
                            else
                            {
                                Singleton<CTrialManager>.instance.BattleRole.Add(null);
                            }
                        }
                    }
                    // Starts reloading the current trial floor before the win or loss handling
                    // runs.
                    GlobalFunction.SendNotification(ENotificationIDs.loading, new CTrialLoader(new CTrialLoaderParam(Singleton<CTrialManager>.instance.CurrentTrialID, Singleton<CTrialManager>.instance.CurrentFloorIndex)));

                    if (battleInfo.result.result == 1)
                    {
                        OnTriggerTrainBattleWin();
                    }
                    else
                    {
                        OnTriggerTrainBattleLose();
                    }
                }
                break;
            case BattleType.Wonderland_Battle:
                LogHelper.Log("TriggerMsgProxy.OnBattle( " + battleInfo.result.result + " )");
                // Copies the final formation into WonderlandManager.BattleRole in the same way,
                // for the next TriggerWonderlandBattle. There is no null check on the formation
                // here.
                WonderlandManager.Instance.BattleRole.Clear();
                for (int i = 0; i < battleInfo.actorInfosLeftFormation.Count; i++)
                    {
                    if (battleInfo.actorInfosLeftFormation [i] != null)
                    {
                        WonderlandManager.Instance.BattleRole.Add(
                            new CTrialManager.CBattleRole(battleInfo.actorInfosLeftFormation[i].actorType, battleInfo.actorInfosLeftFormation[i].id));
                    }
                    else
                        {
                        WonderlandManager.Instance.BattleRole.Add(null);
                        }
                    }
                
                // 1 is a win and 0 is a loss. Any other value is logged, with no Wonderland result
                // handling, but ReSetUI still runs.
                if(battleInfo.result.result == 1) {  //战斗胜利                    
                    OnWonderlandBattleResult(true);
                } else if(battleInfo.result.result == 0) {  //战斗失败
                    OnWonderlandBattleResult(false);
                } else {
                    LogHelper.LogError("BattleResult not defined: " + battleInfo.result.result);
                }
                break;
            

            case BattleType.Dungeon_Battle:
                {
                    // Logs common message 1129, then passes the end of the battle to DungeonProxy.
                    UnityEngine.Debug.Log(Singleton<CommonMsgConfig>.instance.GetString(1129));
                    Proxy<DungeonProxy>.Instance.BattleEnd();
                }
                break;
            case BattleType.PVP_Online:
            {
                Proxy<RealtimePvpProxy>.Instance.BattleEnd();
            }
                break;
        }

        // Runs for every battle type, including ones the switch above does not match.
        ReSetUI(battleType);
    }

    /// <summary>
    /// For the four map battle types, ShowAllUI waits for either the end of the running story or
    /// the loading UI finish, depending on whether a story is playing. Other types show the UI at
    /// once and go back to a scene.
    /// </summary>
    void ReSetUI(BattleType battleType)
    {
        switch (battleType)
        {
            case BattleType.PVE_Battle:
            case BattleType.Wonderland_Battle:
            case BattleType.PVE_BranchTask:
            case BattleType.PVP_Trial:
                if (Proxy<GameStoryProxy>.Instance.is_story_playing)
                    Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.guide_sub_story_end, OnStoryEnd);
                else
                    Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.loading_ui_finish, OnLoadingUIFinish);
                break;
            default:
                Singleton<ViewControl>.instance.ShowAllUI();
                BackToSence();
                break;
        }
    }

    void OnLoadingUIFinish(INotification p_noti)
    {
        Singleton<ViewControl>.instance.ShowAllUI();
        // The observer removes itself after one call, so repeated battle ends do not stack
        // handlers.
        Singleton<NotificationCenter>.instance.RemoveObserver(this, ENotificationIDs.loading_ui_finish, OnLoadingUIFinish);
    }

    void OnStoryEnd(INotification p_noti)
    {
        Singleton<ViewControl>.instance.ShowAllUI();
        // Also a one-shot observer, removed on its first call, like OnLoadingUIFinish.
        Singleton<NotificationCenter>.instance.RemoveObserver(this, ENotificationIDs.guide_sub_story_end, OnStoryEnd);
    }

    /// <summary>
    /// Goes back to the PVE scene when a PVEManager exists, and to the main menu otherwise.
    /// </summary>
    void BackToSence()
    {
        if (PVEManager.Instance != null)
        {
            PVEManager.EnterPVE();
        }
        else
        {
            MainMenuSceneManager.Instance.LoadMainMenuScene();
        }
    }

    protected void OnWonderlandBattleResult(bool p_is_win)
    {
        // If every role is dead, the run fails regardless of p_is_win. Otherwise a win is handled
        // by the current Wonderland battle type, and other types do nothing.
        if (!WonderlandManager.Instance.OnCheckRoleAllDead())
        {
            if (p_is_win)
            {
                LogHelper.LogWarnning("Wonderland battle result.");
                switch (WonderlandManager.Instance.BattleInfo.BattleType)
                {
                    case Game.Wonderland.BattleType.MineMonster:
                        Game.Wonderland.Event.TurnFinishEvent.Execute(WonderlandManager.Instance);
                        break;
                    case Game.Wonderland.BattleType.VisibleMonster:
                        // A visible monster win fires the defeat event for that monster's
                        // attachment first, then lets the traveller check for another battle.
                        Game.Wonderland.Event.MonsterDefeatedEvent.Execute(WonderlandManager.Instance, WonderlandManager.Instance.BattleInfo.VisibleMonsterAttachment);
                        Game.Wonderland.Event.TravellerCheckBattleEvent.Execute(WonderlandManager.Instance);
                        break;
                }
            }
            else
            {
                // A loss with roles still alive revives the player, then finishes the turn.
                WonderlandManager.Instance.OnRevivePlayer(null);
                Game.Wonderland.Event.TurnFinishEvent.Execute(WonderlandManager.Instance);
            }
        }
        else
        {
            WonderlandManager.Instance.OnWonderlandFail();
        }
        // The Wonderland view is shown and the role state is refreshed in every branch.
        WonderlandManager.Instance.ShowWonderland();
        GlobalFunction.SendNotification(ENotificationIDs.ui_wonderland_role_state_update, null);
    }

    /// <summary>
    /// Resets the last battle and both auto flags. Battle speed, the handler table and the
    /// battle_end observer stay as they are.
    /// </summary>
    public override void Clear()
    {
        mBattleInfo = null;
        m_is_auto_battle = false;
        mPveAutoBattle = false;
    }
}
