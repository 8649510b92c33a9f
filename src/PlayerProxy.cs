/*
 * Keeps the client's copy of the player's account state and moves it between the game server, a
 * local SQLite-backed store and the UI. Init pairs each server message number with a handler here.
 * Each c2s_ method sends a request through NSocket, and the matching s2c_ handler either writes
 * the reply into the single PlayerInfo object or reports an error code and raises notifications.
 * Handlers that receive whole lists have a public two-argument form: the registered one-argument
 * overload passes isLocal false, so server data is saved through SqliteProxy, while isLocal true
 * loads stored data without writing it back. Skin ownership and hidden partners live in three side
 * collections, and Clear replaces all four containers together.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using NetProtocal;
using Assets.Game.Proxy.Player;
using Assets.Game.Proxy;
using System.Platform;

/// <summary>
/// One instance, reached as PlayerProxy.Instance, owns _playerInfo, the two skin indexes and the
/// hidden-partner list; every handler below reads or writes these shared objects.
/// </summary>
public class PlayerProxy : Proxy<PlayerProxy>
{
	/// <summary>
	/// 锁状态
	/// </summary>
    private bool m_is_lock;

    /// <summary>
    /// Holds the most recent pet level-up request so the reply handler can tell whether the
    /// upgraded pet is the one currently equipped.
    /// </summary>
    private c2s_pet_up_lv m_c2s_pet_up_lv;
    private PlayerInfo _playerInfo = new PlayerInfo();
    /// <summary>
    /// Maps a partner config id (PartnerSkin.Partner_id) to the skin ids owned for it, each id
    /// once; filled only through AddSkin.
    /// </summary>
    private Dictionary<int, List<int>> partnerSkinDic = new Dictionary<int, List<int>>();
    /// <summary>
    /// Same layout as partnerSkinDic but keyed by MajorSkin.Major_id; filled only through
    /// AddMajorSkin.
    /// </summary>
    private Dictionary<int, List<int>> majorSkinDic = new Dictionary<int, List<int>>();
    /// <summary>
    /// Partners that the server flagged with is_pve_partner == 1; they stay out of
    /// PlayerInfo.partnerList until UnlockNewPartner moves one in.
    /// </summary>
    private List<NetProtocal.p_partner> _lockedPartnerList = new List<p_partner>();


    public PlayerInfo PlayerInfo
    {
        get
        {
            return _playerInfo;
        }
    }

    /// <summary>
    /// Every server message this class handles must be registered here; a handler that is written
    /// but not listed is never called for that message number.
    /// </summary>
    public override void Init()
    {
        RegisterNetMsg<s2c_get_player_info>(serviceNo.s2c_get_player_info, s2c_get_player_info);
        RegisterNetMsg<s2c_refresh_player_attr>(serviceNo.s2c_refresh_player_attr, s2c_refresh_player_attr);
        RegisterNetMsg<s2c_five_refresh>(serviceNo.s2c_five_refresh, s2c_five_refresh);
        RegisterNetMsg<s2c_zero_refresh>(serviceNo.s2c_zero_refresh, s2c_zero_refresh);
        RegisterNetMsg<s2c_update_score>(serviceNo.s2c_update_score, s2c_update_score);
        RegisterNetMsg<s2c_offline_code>(serviceNo.s2c_offline_code, s2c_offline_code);

        //主角
        RegisterNetMsg<s2c_get_major_list>(serviceNo.s2c_get_major_list, s2c_get_major_list);
        RegisterNetMsg<s2c_add_major>(serviceNo.s2c_add_major, s2c_add_major);
        RegisterNetMsg<s2c_major_switch>(serviceNo.s2c_major_switch, s2c_major_switch);
        RegisterNetMsg<s2c_major_skill_switch>(serviceNo.s2c_major_skill_switch, s2c_major_skill_switch);
        RegisterNetMsg<s2c_major_switch_skin>(serviceNo.s2c_major_switch_skin, s2c_major_switch_skin);
        RegisterNetMsg<s2c_major_add_skin>(serviceNo.s2c_major_add_skin, s2c_major_add_skin);
        RegisterNetMsg<s2c_major_equip_skin>(serviceNo.s2c_major_equip_skin, s2c_major_equip_skin);


        //伙伴
        RegisterNetMsg<s2c_get_partner_list>(serviceNo.s2c_get_partner_list, s2c_get_partner_list);
        RegisterNetMsg<s2c_get_pet_list>(serviceNo.s2c_get_pet_list, s2c_get_pet_list);
        RegisterNetMsg<s2c_add_pet_notice>(serviceNo.s2c_add_pet_notice, s2c_add_pet_notice);
        RegisterNetMsg<s2c_pet_switch>(serviceNo.s2c_pet_switch, s2c_pet_switch);
        RegisterNetMsg<s2c_pet_up_lv>(serviceNo.s2c_pet_up_lv, s2c_pet_up_lv);
        RegisterNetMsg<s2c_update_pet_lv_exp>(serviceNo.s2c_update_pet_lv_exp, s2c_update_pet_lv_exp);
        RegisterNetMsg<s2c_partner_up_lv>(serviceNo.s2c_partner_up_lv, s2c_partner_up_lv);
        RegisterNetMsg<s2c_partner_up_star>(serviceNo.s2c_partner_up_star, s2c_partner_up_star);
        RegisterNetMsg<s2c_partner_del_ids>(serviceNo.s2c_partner_del_ids, s2c_partner_del_ids);
        RegisterNetMsg<s2c_partner_change_notice>(serviceNo.s2c_partner_change_notice, s2c_partner_change_notice);
        RegisterNetMsg<s2c_update_partner_notice>(serviceNo.s2c_update_partner_notice, s2c_update_partner_notice);
        RegisterNetMsg<s2c_partner_lock>(serviceNo.s2c_partner_lock, s2c_partner_lock);
        RegisterNetMsg<s2c_update_partner_skill_notice>(serviceNo.s2c_update_partner_skill_notice, s2c_update_partner_skill_notice);
        RegisterNetMsg<s2c_partner_wake>(serviceNo.s2c_partner_wake, s2c_partner_wake);
        RegisterNetMsg<s2c_partner_switch_skin>(serviceNo.s2c_partner_switch_skin, s2c_partner_switch_skin);
        RegisterNetMsg<s2c_partner_add_skin>(serviceNo.s2c_partner_add_skin, s2c_partner_add_skin);
        RegisterNetMsg<s2c_compose_partner>(serviceNo.s2c_compose_partner, s2c_compose_partner);
        RegisterNetMsg<s2c_get_wonderland_list>(serviceNo.s2c_get_wonderland_list, s2c_get_wonderland_list);
    }

    /// <summary>
    /// Only TotalExp grows; within this class Level is written only by the lv case of
    /// s2c_refresh_player_attr, so adding exp never changes the level here.
    /// </summary>
    public void AddPlayerExp(int exp)
    {
        _playerInfo.TotalExp += exp;
    }

    /// <summary>
    /// 从当前等级开始经验 
    /// </summary>
    /// <returns></returns>
    public int GetCurExp()
    {
        PlayerExpConfig config = Singleton<PlayerExpConfig>.instance;
        // Subtracts the threshold returned for the previous level, for example TotalExp 1250 at
        // Level 5 with GetNextLevelExp(4) = 1000 gives 250 exp into the current level.
        int lastLvExp = config.GetNextLevelExp(_playerInfo.Level - 1);
        return _playerInfo.TotalExp - lastLvExp;
    }

    /// <summary>
    /// Returns the list object held by PlayerInfo, not a copy, so s2c_update_score changes show up
    /// in lists already handed out.
    /// </summary>
    public List<NetProtocal.p_score> ScoreList
    {
        get
        {
            if(_playerInfo == null)
            {
                return null;
            }

            return _playerInfo.score_list;
        }
    }

    /// <summary>
    /// Width of the current level in exp: with GetNextLevelExp(5) = 1600 and GetNextLevelExp(4) =
    /// 1000 this returns 600, so together with GetCurExp the player is 250 of 600 through level 5.
    /// </summary>
    public int GetNextLevelExp()
    {
        PlayerExpConfig config = Singleton<PlayerExpConfig>.instance;
        int lastLvExp = config.GetNextLevelExp(_playerInfo.Level - 1);
        int curLvExp = config.GetNextLevelExp(_playerInfo.Level);
        return curLvExp - lastLvExp;
    }

    #region 玩家数据
    public void c2s_get_player_info()
    {
        // The request has no body; the reply arrives at s2c_get_player_info.
        NSocket.GetInstance().SendData(serviceNo.c2s_get_player_info, null);
    }

    /// <summary>
    /// Overwrites the scalar fields and lists with the message's values, but skin ids are merged
    /// into the existing skin dictionaries rather than replacing them. Level is not part of this
    /// message and keeps its previous value.
    /// </summary>
    public void s2c_get_player_info(s2c_get_player_info s2c, bool isLocal)
    {
        _playerInfo.id = s2c.id;
        _playerInfo.name = s2c.nickname;
        _playerInfo.Gold = s2c.gold;
        _playerInfo.CurActorId = s2c.major_id;
        _playerInfo.CurSoulPetId = s2c.pet_unique_id;
        _playerInfo.randomId = s2c.major_skill_template_id;
        _playerInfo.Energy = s2c.energy;
        _playerInfo.TotalExp = s2c.exp;

        // The message's list object itself is stored, so later score updates modify the same list
        // that was received.
        _playerInfo.score_list = s2c.score_list;

        _playerInfo.Lingshi = s2c.lingshi;
        _playerInfo.Spell = s2c.spell;
        _playerInfo.SupperSpell = s2c.super_spell;

        // Stores the message's list itself; s2c_update_partner_notice later appends new
        // partner_ids to it.
        _playerInfo.PartnerHistory = s2c.partner_id_list;

        //伙伴皮肤列表
        List<int> soulList = s2c.partner_skin_list;
        // Each id goes through AddSkin, which drops ids missing from the config and ids already
        // recorded, so loading the same list twice leaves the dictionary unchanged.
        for (int i = 0; i < soulList.Count; i++)
        {
            AddSkin(soulList[i]);
        }
        //主角皮肤列表
        List<int> actorList = s2c.major_skin_list;
        for (int i = 0; i < actorList.Count; i++)
        {
            AddMajorSkin(actorList[i]);
        }

        // Only data that came from the server is written to the store; replaying stored data with
        // isLocal true does not write it back.
        if (!isLocal)
        {
            SqliteProxy.Instance.s2c_get_player_info(s2c);
        }

        // Attributes are recomputed only after every field and skin above has been assigned, and
        // the EnterGame platform event then reports the name, the id as a string, a fixed "0" and
        // the current Level.
        PlayerInfo info = PlayerProxy.Instance.PlayerInfo;
        info.RefreshActorsAttrib();
        info.RefreshPartnersAttrib();
        PlatformAPI.Instance.PostEvent(APIEvent.EnterGame, new APIEnterGame(PlayerProxy.Instance.PlayerInfo.name, PlayerProxy.Instance.PlayerInfo.id.ToString(), "0", PlayerProxy.Instance.PlayerInfo.Level.ToString()));
    }

    /// <summary>
    /// Registered overload: a live server reply, so isLocal is false and the data is saved.
    /// </summary>
    void s2c_get_player_info(s2c_get_player_info s2c)
    {
        s2c_get_player_info(s2c, false);
    }

    /// <summary>
    /// Each entry carries one key with its value as a string. Keys without a case here are ignored,
    /// and the player info is saved once after the whole list.
    /// </summary>
    public void s2c_refresh_player_attr(s2c_refresh_player_attr s2c)
    {
        for (int i = 0; i < s2c.attrs.Count; i++)
        {
            switch (s2c.attrs[i].attr_key)
            {
                case attr_key.major_id:
                    int curActorID = _playerInfo.CurActorId;
                    // The current value is loaded into the out variable first, but int.TryParse
                    // sets it to 0 when parsing fails, so an unparsable value stores 0 rather than
                    // keeping the old value; every case below behaves the same way.
                    int.TryParse(s2c.attrs[i].attr_value, out curActorID);
                    _playerInfo.CurActorId = curActorID;
                    break;
                case attr_key.pet_unique_id:
                    long petId = _playerInfo.CurSoulPetId;
                    long.TryParse(s2c.attrs[i].attr_value, out petId);
                    _playerInfo.CurSoulPetId = petId;
                    break;
                case attr_key.lingshi:
                    int lingshi = _playerInfo.Lingshi;
                    int.TryParse(s2c.attrs[i].attr_value, out lingshi);
                    _playerInfo.Lingshi = lingshi;
                    break;
                case attr_key.energy:
                    int energy = _playerInfo.Energy;
                    int.TryParse(s2c.attrs[i].attr_value, out energy);
                    _playerInfo.Energy = energy;
                    break;
                case attr_key.gold:
                    int gold = _playerInfo.Gold;
                    int.TryParse(s2c.attrs[i].attr_value, out gold);
                    _playerInfo.Gold = gold;
                    break;
                case attr_key.lv:
                    int lv = _playerInfo.Level;
                    int.TryParse(s2c.attrs[i].attr_value, out lv);
                    _playerInfo.Level = lv;
                    break;
                case attr_key.exp:
                    int exp = _playerInfo.TotalExp;
                    int.TryParse(s2c.attrs[i].attr_value, out exp);
                    _playerInfo.TotalExp = exp;
                    break;

                case attr_key.spell:
                    int spell = _playerInfo.Spell;
                    int.TryParse(s2c.attrs[i].attr_value, out spell);
                    _playerInfo.Spell = spell;
                    break;
                case attr_key.super_spell:
                    int super_spell = _playerInfo.SupperSpell;
                    int.TryParse(s2c.attrs[i].attr_value, out super_spell);
                    _playerInfo.SupperSpell = super_spell;
                    break;
            }
        }

        // Runs even when no key matched, so the store is rewritten for every refresh message.
        SqliteProxy.Instance.SavePlayerInfo();
    }

    /// <summary>
    /// Scores are keyed by score_type: an unknown type is appended and a known type has its score
    /// overwritten in place. score_list must already be set, normally by s2c_get_player_info,
    /// because Find is called on it directly.
    /// </summary>
    void s2c_update_score(s2c_update_score s2c)
    {
        p_score lastScorePara = _playerInfo.score_list.Find((info) =>
        {
            return info.score_type == s2c.score_info.score_type;
        });
        if (lastScorePara == null)
        {
            _playerInfo.score_list.Add(s2c.score_info);
        }
        else
        {
            lastScorePara.score = s2c.score_info.score;
        }
        GlobalFunction.SendNotification(ENotificationIDs.ui_arena_shop);
    }

    void s2c_offline_code(s2c_offline_code s2c)
    {
        // Network use and all updates are stopped before the tip is shown, so nothing else runs in
        // the three seconds before the application quits.
        LoginProxy.Instance.NeedNetwork = false;
        Main.Instance.StopAllUpdate = true;
        // The reason code is shifted by a fixed offset to pick the text, for example reason 2
        // reads message entry 1366.
        GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString((int)(s2c.reason + 1364)));
        Singleton<TimerManager>.instance.AddTimerAction(3f, (object obj) =>
        {
            Application.Quit();
        });
    }

    /// <summary>
    /// Re-requests sign-in info and the energy purchase count, and resets the shop's daily limits;
    /// no PlayerInfo field is touched.
    /// </summary>
    void s2c_five_refresh(s2c_five_refresh s2c)
    {
        SignInProxy.Instance.c2s_get_sign_info();
        ShopProxy.Instance.RefreshDayLimit();
        EnergyProxy.Instance.c2s_get_buy_energy_count();
    }
    /// <summary>
    /// Only closes two panels by name; no player data changes.
    /// </summary>
    void s2c_zero_refresh(s2c_zero_refresh s2c)
    {
        GlobalFunction.ClosePanel("ui_record");
        GlobalFunction.ClosePanel("ui_deseno_give");
    }
    #endregion 玩家数据


    #region 主角数据

    //通过角色actorId取得Player中该角色的Info
    public ActorInfo GetActorInfo(long actorId)
    {
        // Compares after widening info.id to long; returns null when the player has no actor with
        // that id.
        return _playerInfo.actorList.Find((ActorInfo info) => { return (long)info.id == actorId; });
    }

    /// <summary>
    /// Builds a bare actor carrying the player's randomId and id and adds it without checking for
    /// an existing entry with the same id; nothing is sent to the server.
    /// </summary>
    public void AddActor(int actorId)
    {
        ActorInfo info = new ActorInfo()
        {
            id = actorId,
            randomId = _playerInfo.randomId,
            playerId = _playerInfo.id,
        };
        info.RefreshAttrib();
        _playerInfo.actorList.Add(info);
    }

    /// <summary>
    /// Copies the server's fields, then refreshes attributes before skills. No duplicate check is
    /// done here: s2c_add_major looks the id up first, and s2c_get_major_list clears the list
    /// before adding.
    /// </summary>
    public void AddActor(p_major socketInfo)
    {
        ActorInfo info = new ActorInfo()
        {
            id = socketInfo.major_id,
            randomId = _playerInfo.randomId,
            playerId = _playerInfo.id,
            quality = socketInfo.quality,
            EquipSkillList = socketInfo.skills,
            cur_skin_id = socketInfo.skin_id,
            skill_all_list = socketInfo.skill_all_list,
            curHp = socketInfo.curHp
        };
        info.RefreshAttrib();
        info.RefreshSkills();
        _playerInfo.actorList.Add(info);
    }

    /// <summary>
    /// Local change only; no request is sent.
    /// </summary>
    public void EquipActor(int actorId)
    {
        _playerInfo.CurActorId = actorId;
    }

    /// <summary>
    /// An unknown actor id is ignored silently.
    /// </summary>
    public void EquipSkillToActor(int actorId, int skillId, int index)
    {
        ActorInfo info = GetActorInfo(actorId);
        if (null == info)
        {
            return;
        }
        info.EquipSkill(skillId, index);
    }

    /// <summary>
    /// 请求主角信息
    /// </summary>
    public void c2s_get_major_list()
    {
        NSocket.GetInstance().SendData(serviceNo.c2s_get_major_list, null);
    }

    /// <summary>
    /// Before the list is rebuilt, each incoming actor that already exists locally takes the local
    /// curHp. For example, actor 3 at 40 HP here keeps 40 whatever value the message carried. The
    /// message is changed in place, so the copy passed to SqliteProxy also holds the local HP
    /// values.
    /// </summary>
    public void s2c_get_major_list(s2c_get_major_list s2c, bool isLocal)
    {
        List<p_major> list = s2c.major_list;
        for (int i = 0; i < list.Count; i++)
        {
            ActorInfo localInfo = _playerInfo.actorList.Find((ActorInfo info) => { return info.id == list[i].major_id; });
            if (localInfo != null)
            {
                list[i].curHp = localInfo.curHp;
            }
        }
        // Clearing after the HP copy is required; the lookups above need the old entries.
        _playerInfo.actorList.Clear();

        for (int i = 0; i < list.Count; i++)
        {
            AddActor(list[i]);
        }

        if (!isLocal)
        {
            SqliteProxy.Instance.s2c_get_major_list(s2c);
        }
    }

    void s2c_get_major_list(s2c_get_major_list s2c)
    {
        s2c_get_major_list(s2c, false);
    }

    /// <summary>
    /// 请求切换主角
    /// </summary>
    /// <param name="actorId"></param>
    public void c2s_major_switch(int actorId)
    {
        c2s_major_switch msg = new c2s_major_switch();
        msg.major_id = actorId;
        NSocket.GetInstance().SendData(serviceNo.c2s_major_switch, msg);
    }

    /// <summary>
    /// 返回切换主角消息
    /// </summary>
    /// <param name="s2c"></param>
    public void s2c_major_switch(s2c_major_switch s2c)
    {
        // On success this handler does not change CurActorId; in this class that field follows the
        // major_id key of s2c_refresh_player_attr or a call to EquipActor.
        if (s2c.code == NetProtocal.e_code.ok)
        {
            Debug.Log(Singleton<CommonMsgConfig>.instance.GetString(35));
            _playerInfo.RefreshActorsAttrib();
            GlobalFunction.SendNotification(ENotificationIDs.role_update);
            GlobalFunction.ClosePanel("ui_role_change");
        }
        else
        {
            ErrorMsg.ShowErrMsg(s2c.code);
        }
    }
    /// <summary>
    /// 请求切换技能
    /// </summary>
    /// <param name="actorId">主角Id</param>
    /// <param name="pos">技能槽位置</param>
    /// <param name="skillId">技能Id</param>
    public void c2s_major_skill_switch(int actorId, int pos, int skillId)
    {
        c2s_major_skill_switch msg = new c2s_major_skill_switch();
        msg.major_id = actorId;
        msg.pos = pos;
        msg.skill_id = skillId;
        NSocket.GetInstance().SendData(serviceNo.c2s_major_skill_switch, msg);
    }

    /// <summary>
    /// 返回换技能消息
    /// </summary>
    /// <param name="s2c"></param>
    public void s2c_major_skill_switch(s2c_major_skill_switch s2c)
    {
        // The skill slots are not updated here; only a notification is raised, or the error is
        // shown.
        if (s2c.code == NetProtocal.e_code.ok)
        {
            Debug.Log(Singleton<CommonMsgConfig>.instance.GetString(36));
            GlobalFunction.SendNotification(ENotificationIDs.role_update);
        }
        else
        {
            ErrorMsg.ShowErrMsg(s2c.code);
        }
    }

    /// <summary>
    /// A message without major_info is dropped. A new actor is added and marked with a red point, a
    /// known one is reset from the message, and the message is saved in either case.
    /// </summary>
    public void s2c_add_major(s2c_add_major s2c)
    {
        if (s2c.major_info == null)
        {
            return;
        }
        ActorInfo info = GetActorInfo(s2c.major_info.major_id);
        if (info == null)
        {
            AddActor(s2c.major_info);
            // 增加红点提示
            RedPointProxy.Instance.AddRedPoint(RedPointEnum.e_role, s2c.major_info.major_id);
        }
        else
        {
            info.ResetActorInfo(s2c.major_info);
        }

        SqliteProxy.Instance.s2c_add_major(s2c);
    }
    /// <summary>
    /// c2s主角切皮肤
    /// </summary>
    public void c2s_major_switch_skin(int p_skin_id)
    {
        c2s_major_switch_skin msg = new c2s_major_switch_skin();
        msg.skin_id = p_skin_id;
        NSocket.GetInstance().SendData(serviceNo.c2s_major_switch_skin, msg, false);
    }

    /// <summary>
    /// On success nothing changes here; the equipped skin is written by s2c_major_equip_skin when
    /// it names the current actor.
    /// </summary>
    void s2c_major_switch_skin(s2c_major_switch_skin s2c)
    {
        if (s2c.code != e_code.ok)
        {
            ErrorMsg.ShowErrMsg(s2c.code);
            return;
        }
    }

    /// <summary>
    /// The skin is recorded first, and a red point is added unless the config entry's Get_type is
    /// 1. The id is expected to exist in ActorSkinConfig, since the returned entry is used without
    /// a null check here and in AddMajorSkin.
    /// </summary>
    void s2c_major_add_skin(s2c_major_add_skin s2c)
    {
        AddMajorSkin(s2c.skin_id);

        TDStruct.MajorSkin majorSkin = Singleton<ActorSkinConfig>.instance.Get(s2c.skin_id);

        if (majorSkin.Get_type != 1)
        {
            // 增加红点提示
            RedPointProxy.Instance.AddRedPoint(RedPointEnum.e_role_skin, s2c.skin_id);
        }
    }

    /// <summary>
    /// Groups skins by the actor config id from ActorSkinConfig, creating the list on first use.
    /// Skins 101 and 102 of major 1 give majorSkinDic[1] = [101, 102], and adding 101 again changes
    /// nothing.
    /// </summary>
    void AddMajorSkin(int skinId)
    {
        TDStruct.MajorSkin majorSkin = Singleton<ActorSkinConfig>.instance.Get(skinId);

        List<int> skinList;
        if (!majorSkinDic.TryGetValue(majorSkin.Major_id, out skinList))
        {
            skinList = new List<int>();
            majorSkinDic[majorSkin.Major_id] = skinList;
        }
        if (skinList.IndexOf(skinId) == -1)
        {
            skinList.Add(skinId);
        }
    }

    /// <summary>
    /// Returns null when no skin is recorded for that id, because TryGetValue sets the out value to
    /// null. Otherwise it returns the stored list itself, so callers must not modify it.
    /// </summary>
    public List<int> GetMajorSkinList(int p_major_cfg_id)
    {
        List<int> skinList;
        majorSkinDic.TryGetValue(p_major_cfg_id, out skinList);
        return skinList;
    }

    /// <summary>
    /// 主角：推送切换皮肤
    /// </summary>
    /// <param name="s2c"></param>
    void s2c_major_equip_skin(s2c_major_equip_skin s2c)
    {
        Debug.LogError("s2c_major_equip_skin msg...");
        if (s2c.major_id == PlayerInfo.CurActorId)
        {
            PlayerInfo.CurActorInfo.cur_skin_id = s2c.skin_id;
            PlayerInfo.CurActorInfo.RefreshAttrib();
            GlobalFunction.SendNotification(ENotificationIDs.role_update);
        }
    }
    #endregion 主角数据

    #region 伙伴数据

    #region 公共函数


    /// <summary>
    /// Searches only partnerList, so partners still held in _lockedPartnerList are not found;
    /// returns null when there is no match.
    /// </summary>
    public PartnerInfo GetPartnerInfo(long partnerId)
    {
        return _playerInfo.partnerList.Find((PartnerInfo info) => { return info.id == partnerId; });
    }

    /// <summary>
    /// Matches on the config id rather than the unique id. For example, three partners of config 7
    /// with one locked give three results by default and two with includeLock false.
    /// </summary>
    public List<PartnerInfo> GetPartnerListByCfgId(int partnerId, bool includeLock = true)
    {
        return _playerInfo.partnerList.FindAll((PartnerInfo info) =>
        {
            if (includeLock)
            {
                return info.cfg.Partner_id == partnerId;
            }
            else
            {
                return info.cfg.Partner_id == partnerId && !info.isLock;
            }
        });
    }

    #endregion 公共函数

    /// <summary>
    /// Local only: the new partner starts at the config's Init_star and gets its attributes
    /// computed before it is added.
    /// </summary>
    public void AddPartner(int cfgId)
    {
        PartnerInfo info = new PartnerInfo(cfgId);
        info.star = info.cfg.Init_star;
        info.RefreshAttrib();
        _playerInfo.partnerList.Add(info);
    }

    //请求伙伴列表
    public void c2s_get_partner_list()
    {
        NSocket.GetInstance().SendData(serviceNo.c2s_get_partner_list, null);
    }
    //返回伙伴列表
    public void s2c_get_partner_list(s2c_get_partner_list s2c, bool isLocal)
    {
        List<p_partner> list = s2c.partner_list;

        for (int i = 0; i < list.Count; i++)
        {
            PartnerInfo localInfo = _playerInfo.partnerList.Find((PartnerInfo info) => { return info.id == list[i].id; });
            if (localInfo != null)
            {
                list[i].curHp = localInfo.curHp;
            }
        }
        _playerInfo.partnerList.Clear();
        // The hidden list is rebuilt from scratch as well, so a partner unlocked earlier but still
        // flagged in this message becomes hidden again.
        _lockedPartnerList.Clear();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].is_pve_partner == 1)
            {
                _lockedPartnerList.Add(list[i]);
            }
            else
            {
                _playerInfo.partnerList.Add(new PartnerInfo(list[i]));
            }
        }
        PlayerProxy.Instance.PlayerInfo.RefreshPartnersAttrib();

        if (!isLocal)
        {
            SqliteProxy.Instance.s2c_get_partner_list(s2c);
        }

        // Runs last, after both lists are rebuilt and the message is saved.
        SystemActiveProxy.Instance.CheckAllUnlockPartner();
    }

    void s2c_get_partner_list(s2c_get_partner_list s2c)
    {
        s2c_get_partner_list(s2c, false);
    }

    #region  伙伴升级
    /// <summary>
    /// partnerList carries the unique ids spent as cost. The reply handler only raises
    /// notifications; in this class partner levels change only through s2c_partner_change_notice
    /// and s2c_update_partner_notice, and removals only through s2c_partner_del_ids.
    /// </summary>
    public void c2s_partner_up_lv(long partnerId, List<long> partnerList)
    {
        c2s_partner_up_lv msg = new c2s_partner_up_lv();
        msg.id = partnerId;
        msg.cost_id_list = partnerList;
        NSocket.GetInstance().SendData(serviceNo.c2s_partner_up_lv, msg, false);
    }

    public void s2c_partner_up_lv(s2c_partner_up_lv s2c)
    {
        if (s2c.code == NetProtocal.e_code.ok)
        {
            Debug.Log(Singleton<CommonMsgConfig>.instance.GetString(37));
            GlobalFunction.SendNotification(ENotificationIDs.patrner_lv_up);
            GlobalFunction.SendNotification(ENotificationIDs.role_update);
            GlobalFunction.SendNotification(ENotificationIDs.patrner_update);
        }
        else
        {
            ErrorMsg.ShowErrMsg(s2c.code);
        }
    }
    #endregion

    #region  伙伴升星
    public void c2s_partner_up_star(long partnerId, List<long> partnerList)
    {
        c2s_partner_up_star msg = new c2s_partner_up_star();
        msg.id = partnerId;
        msg.cost_id_list = partnerList;
        NSocket.GetInstance().SendData(serviceNo.c2s_partner_up_star, msg, false);
    }
    #endregion

    /// <summary>
    /// Like the level-up reply, this changes no partner data and only raises a notification or
    /// shows the error.
    /// </summary>
    public void s2c_partner_up_star(s2c_partner_up_star s2c)
    {
        if (s2c.code == NetProtocal.e_code.ok)
        {
            Debug.Log(Singleton<CommonMsgConfig>.instance.GetString(38));
            GlobalFunction.SendNotification(ENotificationIDs.patrner_star_up);
        }
        else
        {
            ErrorMsg.ShowErrMsg(s2c.code);
        }
    }

    #region  伙伴觉醒
    public void c2s_partner_wake(long partnerId)
    {
        c2s_partner_wake msg = new c2s_partner_wake();
        msg.id = partnerId;
        NSocket.GetInstance().SendData(serviceNo.c2s_partner_wake, msg, false);
    }
    #endregion
    /// <summary>
    /// Only notifies on success; awakened partner data comes through the partner notice handlers.
    /// </summary>
    public void s2c_partner_wake(s2c_partner_wake s2c)
    {
        if (s2c.code == NetProtocal.e_code.ok)
        {
            Debug.Log(Singleton<CommonMsgConfig>.instance.GetString(39));
            GlobalFunction.SendNotification(ENotificationIDs.partner_wake_success);
            GlobalFunction.SendNotification(ENotificationIDs.patrner_update);
            GlobalFunction.SendNotification(ENotificationIDs.role_update);
        }
        else
        {
            ErrorMsg.ShowErrMsg(s2c.code);
        }
    }

    #region  伙伴换肤
    public void c2s_partner_switch_skin(long partnerId, int skinId)
    {
        c2s_partner_switch_skin msg = new c2s_partner_switch_skin();
        msg.id = partnerId;
        msg.skin_id = skinId;
        NSocket.GetInstance().SendData(serviceNo.c2s_partner_switch_skin, msg, false);
    }
    #endregion

    /// <summary>
    /// The partner's skin field is not set here; the skin attribute of s2c_partner_change_notice
    /// sets it through SetCurSkin.
    /// </summary>
    public void s2c_partner_switch_skin(s2c_partner_switch_skin s2c)
    {
        if (s2c.code == NetProtocal.e_code.ok)
        {
            Debug.Log(Singleton<CommonMsgConfig>.instance.GetString(40));
            GlobalFunction.SendNotification(ENotificationIDs.partner_change_skin_success);
            //刷新伙伴列表
            GlobalFunction.SendNotification(ENotificationIDs.patrner_update);
            GlobalFunction.SendNotification(ENotificationIDs.role_update);
        }
        else
        {
            ErrorMsg.ShowErrMsg(s2c.code);
        }
    }
    
    #region  伙伴锁定
    /// <summary>
    /// 伙伴锁定状态
    /// </summary>
    public void c2s_partner_lock(long partnerId, bool islock)
    {
        // Saved so s2c_partner_lock can choose the tip text. Only one value is kept, the one from
        // the most recent request, and op is sent as 1 to lock and 0 to unlock.
        m_is_lock = islock;

        c2s_partner_lock msg = new c2s_partner_lock();
        msg.id = partnerId;
        msg.op = islock ? 1 : 0;
        NSocket.GetInstance().SendData(serviceNo.c2s_partner_lock, msg, false);
        Debug.Log(Singleton<CommonMsgConfig>.instance.GetString(1109) + islock.ToString());
    }
    #endregion

    /// <summary>
    /// The tip comes from m_is_lock rather than the reply. The partner's own isLock flag is set
    /// only by the lock attribute of s2c_partner_change_notice.
    /// </summary>
    public void s2c_partner_lock(s2c_partner_lock s2c)
    {
        if (s2c.code == NetProtocal.e_code.ok)
        {
            Debug.Log(Singleton<CommonMsgConfig>.instance.GetString(41));

            if (m_is_lock == true)
            {
                GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(42));
            }
            else
            {
                GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(43));
            }

            //伙伴解锁成功后更新伙伴列表
            GlobalFunction.SendNotification(ENotificationIDs.patrner_update);
            GlobalFunction.SendNotification(ENotificationIDs.role_partner_lock);
        }
        else
        {
            ErrorMsg.ShowErrMsg(s2c.code);
        }
    }

    /// <summary>
    /// Attributes are applied in message order, and RefreshAttrib runs once after all of them, so a
    /// message with both level and exp recomputes from the final values.
    /// </summary>
    public void s2c_partner_change_notice(s2c_partner_change_notice s2c)
    {
        PartnerInfo info = GetPartnerInfo(s2c.id);
        // A partner this client does not hold yet (its list comes later) has nothing to change,
        // and the cache writes the in-memory partner, so the notice is skipped.
        if (info == null)
        {
            return;
        }

        for (int i = 0; i < s2c.attrs.Count; i++)
        {
            switch (s2c.attrs[i].attr_type)
            {
                case e_partner_attr.lv:
                    info.Level = s2c.attrs[i].attr_value;
                    break;
                case e_partner_attr.star:
                    // A star change also refreshes the exp room, once for each star entry in the
                    // message.
                    info.star = s2c.attrs[i].attr_value;
                    GlobalFunction.SendNotification(ENotificationIDs.ui_exp_room_refresh);
                    break;
                case e_partner_attr.skin:
                    info.SetCurSkin(s2c.attrs[i].attr_value);
                    break;
                case e_partner_attr.@lock:
                    // Any value other than 1 counts as unlocked.
                    info.isLock = s2c.attrs[i].attr_value == 1;
                    break;
                case e_partner_attr.exp:
                    info.TotalExp = s2c.attrs[i].attr_value;
                    break;
            }
        }

        info.RefreshAttrib();

        SqliteProxy.Instance.s2c_partner_change_notice(s2c);
    }

    /// <summary>
    /// Registered overload: a live server push, so new partners get red points.
    /// </summary>
    void s2c_update_partner_notice(s2c_update_partner_notice s2c)
    {
        s2c_update_partner_notice(s2c, false);
    }

    /// <summary>
    /// A partner already held is replaced by a new PartnerInfo object, so references held elsewhere
    /// still point to the old one. Unknown partners are appended, added to PartnerHistory once, and
    /// marked with a red point only for server pushes. Unlike the list handlers, the message is
    /// saved even when isLocal is true.
    /// </summary>
    void s2c_update_partner_notice(s2c_update_partner_notice s2c, bool isLocal)
    {
        for (int i = 0; i < s2c.partner_list.Count; i++)
        {
            p_partner pathnerInfo = s2c.partner_list[i];
            bool isExist = false;
            for (int j = 0; j < _playerInfo.partnerList.Count; j++)
            {
                if (_playerInfo.partnerList[j].id == pathnerInfo.id)
                {
                    _playerInfo.partnerList[j] = new PartnerInfo(pathnerInfo);
                    isExist = true;
                    break;
                }
            }
            if (isExist)
            {
                continue;
            }
            // Only newly added partners reach the history and red-point steps; replaced ones skip
            // them through the continue above.
            _playerInfo.partnerList.Add(new PartnerInfo(pathnerInfo));

            if (null != _playerInfo.PartnerHistory)
            {
                if (!_playerInfo.PartnerHistory.Contains(pathnerInfo.partner_id))
                {
                    _playerInfo.PartnerHistory.Add(pathnerInfo.partner_id);
                }
            }

            if (!isLocal)
            {
                // 增加红点提示
                RedPointProxy.Instance.AddRedPoint(RedPointEnum.e_partner, pathnerInfo.id);
            }
        }

        SqliteProxy.Instance.s2c_update_partner_notice(s2c);
    }
    /// <summary>
    /// 解锁新伙伴
    /// </summary>
    /// <param name="partnerId"></param>
    public void UnlockNewPartner(int partnerId)
    {
        // Looks up by config partner_id, not unique id, and takes the first match; an id with no
        // hidden partner does nothing.
        int index = _lockedPartnerList.FindIndex((p_partner info) => { return info.partner_id == partnerId; });
        if (index == -1)
        {
            return;
        }
        // Replayed as a one-item local notice, so it is added and saved without a red point. The
        // RemoveAt comes afterwards, so the index is still valid when the entry is read.
        s2c_update_partner_notice(new s2c_update_partner_notice() { partner_list = new List<p_partner>() { _lockedPartnerList[index] } }, true);
        _lockedPartnerList.RemoveAt(index);
    }

    /// <summary>
    /// Returns the hidden partner's server record by config id, or null when none is held.
    /// </summary>
    public p_partner GetLockedPartner(int partnerId)
    {
        int index = _lockedPartnerList.FindIndex((p_partner info) => { return info.partner_id == partnerId; });
        if (index != -1)
        {
            return _lockedPartnerList[index];
        }
        return null;
    }

    void s2c_update_partner_skill_notice(s2c_update_partner_skill_notice s2c)
    {
        PartnerInfo info = GetPartnerInfo(s2c.id);
        // A partner this client does not hold yet has no skills to set; the cache still takes them.
        if (info != null)
        {
            info.SkillList = s2c.skills;
        }

        SqliteProxy.Instance.s2c_update_partner_skill_notice(s2c);
    }

    /// <summary>
    /// Records the skin, then adds a red point unless the config entry's Des1 is 1.
    /// </summary>
    public void s2c_partner_add_skin(s2c_partner_add_skin s2c)
    {
        AddSkin(s2c.skin_id);

        TDStruct.PartnerSkin skin = Singleton<PartnerSkinConfig>.instance.Get(s2c.skin_id);
        if (skin.Des1 != 1)
        {
            // 增加红点提示
            RedPointProxy.Instance.AddRedPoint(RedPointEnum.e_partner_skin, s2c.skin_id);
        }
    }

    /// <summary>
    /// Ids missing from PartnerSkinConfig are ignored; otherwise skins are grouped by the config
    /// Partner_id and each id is kept once, as in AddMajorSkin.
    /// </summary>
    void AddSkin(int skinId)
    {
        TDStruct.PartnerSkin skin = Singleton<PartnerSkinConfig>.instance.Get(skinId);
        if (skin == null)
        {
            return;
        }
        List<int> skinList;
        if (!partnerSkinDic.TryGetValue(skin.Partner_id, out skinList))
        {
            skinList = new List<int>();
            partnerSkinDic[skin.Partner_id] = skinList;
        }
        if (skinList.IndexOf(skinId) == -1)
        {
            skinList.Add(skinId);
        }
    }

    /// <summary>
    /// Returns null when nothing is recorded for that partner config id, otherwise the stored list
    /// itself.
    /// </summary>
    public List<int> GetPartnerSkinList(int p_partner_cfg_id)
    {
        List<int> skinList;
        partnerSkinDic.TryGetValue(p_partner_cfg_id, out skinList);
        return skinList;
    }

    #region 吞噬
    /// <summary>
    /// Removes the first partner with each unique id; ids that are not held are skipped, and the
    /// message is saved regardless.
    /// </summary>
    void s2c_partner_del_ids(s2c_partner_del_ids s2c)
    {
        List<long> partnerIdList = s2c.ids;

        for (int i = 0; i < partnerIdList.Count; i++)
        {
            int index = _playerInfo.partnerList.FindIndex((PartnerInfo info) => { return info.id == partnerIdList[i]; });
            if (index != -1)
            {
                _playerInfo.partnerList.RemoveAt(index);
            }
        }

        SqliteProxy.Instance.s2c_partner_del_ids(s2c);
    }
    #endregion 吞噬

    #region 合成
    /// <summary>
    /// Sends the goods id together with the unique ids of the partners used. On success the reply
    /// passes the new partner's unique id to both notifications.
    /// </summary>
    public void c2s_compose_partner(int goodsId, List<long> partnerList)
    {
        c2s_compose_partner msg = new c2s_compose_partner();
        msg.goods_id = goodsId;
        msg.partner_unique_id_list = partnerList;
        NSocket.GetInstance().SendData(serviceNo.c2s_compose_partner, msg, false);
    }

    void s2c_compose_partner(s2c_compose_partner s2c)
    {
        if (s2c.code == NetProtocal.e_code.ok)
        {
            Debug.Log(Singleton<CommonMsgConfig>.instance.GetString(44));
            GlobalFunction.SendNotification(ENotificationIDs.partner_compose_success, s2c.reward_partner_unique_id);
            GlobalFunction.SendNotification(ENotificationIDs.patrner_update, s2c.reward_partner_unique_id);
        }
        else
        {
            ErrorMsg.ShowErrMsg(s2c.code);
        }
    }
    #endregion 合成

    #endregion

    #region 魂宠数据

    #region 公共函数

    /// <summary>
    /// Local only, with no check for an existing pet with the same id.
    /// </summary>
    public void AddSoulPet(int soulPetId, int level)
    {
        _playerInfo.soulPetList.Add(new SoulPetInfo(soulPetId, level));
    }

    /// <summary>
    /// Local only; the pet_unique_id key of s2c_refresh_player_attr writes the same field from the
    /// server.
    /// </summary>
    public void EquipSoulPet(long soulPetId)
    {
        _playerInfo.CurSoulPetId = soulPetId;
    }

    /// <summary>
    /// Returns null when the player has no pet with that id.
    /// </summary>
    public SoulPetInfo GetSoulPetInfo(long petId)
    {
        return _playerInfo.soulPetList.Find((SoulPetInfo info) => { return info.id == petId; });
    }

    #endregion 公共函数

    #region 接收服务器消息

    //请求魂宠列表
    public void c2s_get_pet_list()
    {
        NSocket.GetInstance().SendData(serviceNo.c2s_get_pet_list, null);
    }

    /// <summary>
    /// Replaces the whole pet list. Unlike actors and partners, no local value is carried over into
    /// the new entries.
    /// </summary>
    public void s2c_get_pet_list(s2c_get_pet_list s2c, bool isLocal)
    {
        _playerInfo.soulPetList.Clear();
        for (int i = 0; i < s2c.pet_list.Count; i++)
        {
            _playerInfo.soulPetList.Add(new SoulPetInfo(s2c.pet_list[i]));
        }

        if (!isLocal)
        {
            SqliteProxy.Instance.s2c_get_pet_list(s2c);
        }
    }

    void s2c_get_pet_list(s2c_get_pet_list s2c)
    {
        s2c_get_pet_list(s2c, false);
    }

    #region  魂宠切换
    public void c2s_pet_switch(long petId)
    {
        c2s_pet_switch msg = new c2s_pet_switch();
        msg.id = petId;
        NSocket.GetInstance().SendData(serviceNo.c2s_pet_switch, msg);
    }
    #endregion 魂宠切换

    /// <summary>
    /// On success the current actor's attributes are recomputed after the notification.
    /// CurSoulPetId itself is not set here.
    /// </summary>
    public void s2c_pet_switch(s2c_pet_switch s2c)
    {
        if (s2c.code == NetProtocal.e_code.ok)
        {
            Debug.Log(Singleton<CommonMsgConfig>.instance.GetString(45));
            GlobalFunction.SendNotification(ENotificationIDs.role_update);
            PlayerInfo.CurActorInfo.RefreshAttrib();
        }
        else
        {
            ErrorMsg.ShowErrMsg(s2c.code);
        }
    }

    #region  魂宠升级
    public void c2s_pet_up_lv(long petId, List<int> costList)
    {
        // A new request object is stored each time, replacing the previous one.
        m_c2s_pet_up_lv = new c2s_pet_up_lv();
        m_c2s_pet_up_lv.id = petId;
        m_c2s_pet_up_lv.cost_id_list = costList;
        NSocket.GetInstance().SendData(serviceNo.c2s_pet_up_lv, m_c2s_pet_up_lv, false);
    }
    #endregion

    public void s2c_pet_up_lv(s2c_pet_up_lv s2c)
    {
        if (s2c.code == NetProtocal.e_code.ok)
        {
            Debug.Log(Singleton<CommonMsgConfig>.instance.GetString(46));
            GlobalFunction.SendNotification(ENotificationIDs.role_pet_qh_success);

            // Attributes are recomputed only when the pet in the latest request is the one
            // equipped; upgrading another pet changes no actor stats.
            if (m_c2s_pet_up_lv != null)
            {
                if (PlayerProxy.Instance.PlayerInfo.CurSoulPetId == m_c2s_pet_up_lv.id)
                {
                    PlayerInfo.CurActorInfo.RefreshAttrib();
                }
            }
        }
        else
        {
            ErrorMsg.ShowErrMsg(s2c.code);
        }
    }
    /// <summary>
    /// 新增魂宠
    /// </summary>
    /// <param name="s2c"></param>
    public void s2c_add_pet_notice(s2c_add_pet_notice s2c)
    {
        // Appended without a duplicate check; a pet already in the list would appear twice.
        _playerInfo.soulPetList.Add(new SoulPetInfo(s2c.pet_info));

        SqliteProxy.Instance.s2c_add_pet_notice(s2c);
        // 增加红点提示
        RedPointProxy.Instance.AddRedPoint(RedPointEnum.e_role_pet, s2c.pet_info.id);
    }
    /// <summary>
    /// 推送魂宠经验
    /// </summary>
    /// <param name="s2c"></param>
    public void s2c_update_pet_lv_exp(s2c_update_pet_lv_exp s2c)
    {
        // Every entry with that id is updated, not just the first, and the message is saved even
        // if none matched.
        for (int i = 0; i < _playerInfo.soulPetList.Count; i++)
        {
            if (_playerInfo.soulPetList[i].id == s2c.id)
            {
                _playerInfo.soulPetList[i].TotalExp = s2c.exp;
                _playerInfo.soulPetList[i].RefreshAttrib(0);
            }
        }

        SqliteProxy.Instance.s2c_update_pet_lv_exp(s2c);
    }
    #endregion 接收服务器消息

    #endregion 魂宠数据

    #region 伙伴之界

    public void c2s_get_wonderland_list()
    {
        NSocket.GetInstance().SendData(serviceNo.c2s_get_wonderland_list, null);
    }

    /// <summary>
    /// The message's list object is stored directly, and it is saved only when it came from the
    /// server.
    /// </summary>
    public void s2c_get_wonderland_list(s2c_get_wonderland_list s2c, bool isLocal)
    {
        _playerInfo.wonderlandList = s2c.wonderland_list;

        if (!isLocal)
        {
            SqliteProxy.Instance.s2c_get_wonderland_list(s2c);
        }
    }

    /// <summary>
    /// The UI refresh is raised only for live server replies, after the list is stored.
    /// </summary>
    void s2c_get_wonderland_list(s2c_get_wonderland_list s2c)
    {
        s2c_get_wonderland_list(s2c, false);

        GlobalFunction.SendNotification(ENotificationIDs.ui_wonder_entry_refresh);
    }

    #endregion

    /// <summary>
    /// Installs new containers instead of emptying the old ones, so lists obtained earlier, such as
    /// from GetMajorSkinList, keep their old contents.
    /// </summary>
    public override void Clear()
    {
        _playerInfo = new PlayerInfo();
        partnerSkinDic = new Dictionary<int, List<int>>();
        majorSkinDic = new Dictionary<int, List<int>>();
        _lockedPartnerList = new List<p_partner>();
    }
}
