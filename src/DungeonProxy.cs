/*
 * Keeps the client side of the dungeon feature: it sends dungeon requests over NSocket, caches the
 * server's dungeon list in m_dungeon_cache_data, patches that cache as replies arrive and raises
 * UI notifications so views refresh. Request methods store their arguments in reused message
 * fields. The matching reply handler reads those fields back, so each reply is applied to the
 * dungeon type of the latest request. Per-type lock-team and auto-fight settings live in a
 * protobuf file loaded by ReadData2Local. CallBattle combines both stores with PlayerProxy data
 * into a BattleInfo to start a fight.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 副本.
/// </summary>
class DungeonProxy : Proxy<DungeonProxy>
{
    /// <summary>
    /// Rewards from the last winning challenge reply, held until the battle-win view opens and
    /// OnBattleWinOpen forwards them.
    /// </summary>
    List<NetProtocal.p_reward_msg> t_cache_reward_msg;
    /// <summary>
    /// Reused for every challenge request, and s2c_challenge reads type_id back from it. A second
    /// c2s_challenge before the reply would therefore apply the reply to the newer type.
    /// </summary>
    private NetProtocal.c2s_challenge t_c2s_challenge_msg = new NetProtocal.c2s_challenge();
    /// <summary>
    /// True while a dungeon-time request is outstanding; c2s_get_dungeon_time ignores calls until
    /// s2c_get_dungeon_time clears it.
    /// </summary>
    private bool b_c2s_get_dungeon_time = false;
    /// <summary>
    /// Its type_id tells s2c_get_dungeon_time which cached dungeon receives the time.
    /// </summary>
    private NetProtocal.c2s_get_dungeon_time t_c2s_get_dungeon_time_msg = new NetProtocal.c2s_get_dungeon_time();

    /// <summary>
    /// Number of challenges being bought. Only the type goes into the request, so the count waits
    /// here until s2c_buy_dungeon_challenge_count adds it on success.
    /// </summary>
    private int t_challenge_msg_count;
    private NetProtocal.c2s_buy_dungeon_challenge_count t_challenge_msg = new NetProtocal.c2s_buy_dungeon_challenge_count();

    /// <summary>
    /// 服务器数据.
    /// </summary>
    private NetProtocal.s2c_get_dungeon_info m_dungeon_cache_data = null;

    /// <summary>
    /// Root of the locally saved settings file. The ProtoMember numbers define the file layout, so
    /// changing them makes previously saved files read differently.
    /// </summary>
    [SerializeField]
    [ProtoBuf.ProtoContract]
    public class DungeonData
    {
        [ProtoBuf.ProtoMember (1)]
        public List<DungeonItem> _list_data;

        public DungeonData()
        {
            // Starts empty so ReadData2Local can append the default entries.
            _list_data = new List<DungeonItem>();
        }
    }

    /// <summary>
    /// Settings for one dungeon type, matched by _type_id. In CallBattle, _lock_team feeds
    /// BattleInfo.isSkipWait and _auto_fight feeds isAutoBattle.
    /// </summary>
    [SerializeField]
    [ProtoBuf.ProtoContract]
    public class DungeonItem
    {
        [ProtoBuf.ProtoMember(1)]
        public int _type_id;

        [ProtoBuf.ProtoMember(2)]
        public bool _lock_team;

        [ProtoBuf.ProtoMember(3)]
        public bool _auto_fight;
    }

    /// <summary>
    /// Null until ReadData2Local runs. While it is null, every setter and getter below does nothing
    /// or returns false.
    /// </summary>
    private DungeonData m_local_data = null;

    /// <summary>
    /// Type of the dungeon last started by CallBattle, and the type SetAutoFight writes to. It
    /// starts at 0, which matches none of the default entries 1 to 7, so SetAutoFight changes
    /// nothing before the first CallBattle.
    /// </summary>
    private int t_now_dungeon_type = 0;

    public DungeonProxy()
    {
    }

    /// <summary>
    /// Binds each server reply type to its private handler below, so Init has to run before the
    /// request methods are useful.
    /// </summary>
    public override void Init()
    {
        this.RegisterNetMsg<NetProtocal.s2c_get_dungeon_info>(NetProtocal.serviceNo.s2c_get_dungeon_info, s2c_get_dungeon_info);
        this.RegisterNetMsg<NetProtocal.s2c_save_formation>(NetProtocal.serviceNo.s2c_save_formation, s2c_save_formation);
        this.RegisterNetMsg<NetProtocal.s2c_challenge>(NetProtocal.serviceNo.s2c_challenge, s2c_challenge);
        this.RegisterNetMsg<NetProtocal.s2c_get_dungeon_time>(NetProtocal.serviceNo.s2c_get_dungeon_time, s2c_get_dungeon_time);
        this.RegisterNetMsg<NetProtocal.s2c_buy_dungeon_challenge_count>(NetProtocal.serviceNo.s2c_buy_dungeon_challenge_count, s2c_buy_dungeon_challenge_count);
    }

    /// <summary>
    /// 获取信息.
    /// </summary>
    public void c2s_get_dungeon_info()
    {
        Debug.Log("######## c2s_get_dungeon_info");
        NetProtocal.c2s_get_dungeon_info sendMsg = new NetProtocal.c2s_get_dungeon_info();
        NSocket.GetInstance().SendData<NetProtocal.c2s_get_dungeon_info>(NetProtocal.serviceNo.c2s_get_dungeon_info, sendMsg, true);
    }

    /// <summary>
    /// Replaces the whole cache with the reply. It then sets every formation slot whose partner id
    /// PlayerProxy cannot resolve to 0, so CallBattle later treats that slot as empty.
    /// </summary>
    private void s2c_get_dungeon_info(NetProtocal.s2c_get_dungeon_info s2c)
    {
        Debug.Log("######## s2c_get_dungeon_info");
        m_dungeon_cache_data = s2c;

        for (int i = 0; i < m_dungeon_cache_data.dungeons.Count; i++)
        {
            for (int j = 0; j < m_dungeon_cache_data.dungeons[i].formation.partner_pos.Count; j++)
            {
                long id = m_dungeon_cache_data.dungeons[i].formation.partner_pos[j].partner_unique_id;
                Assets.Game.Proxy.Player.PartnerInfo info = Proxy<PlayerProxy>.Instance.GetPartnerInfo(id);
                if (info == null)
                {
                    m_dungeon_cache_data.dungeons[i].formation.partner_pos[j].partner_unique_id = 0;
                }
            }
        }
    }

    /// <summary>
    /// 保存阵型.
    /// </summary>
    /// <param name="p_type_id">副本类型.</param>
    /// <param name="p_info">阵型信息.</param>
    public void c2s_save_formation(int p_type_id,NetProtocal.p_formation p_info)
    {
        Debug.Log("######## c2s_save_formation");
        // Sends the chosen formation for one dungeon type. The cache is not updated here; the
        // reply handler only reports an error or fires ui_dungeon_change.
        NetProtocal.c2s_save_formation sendMsg = new NetProtocal.c2s_save_formation();
        sendMsg.type_id = p_type_id;
        sendMsg.formation = p_info;
        NSocket.GetInstance().SendData<NetProtocal.c2s_save_formation>(NetProtocal.serviceNo.c2s_save_formation, sendMsg, true);
    }

    private void s2c_save_formation(NetProtocal.s2c_save_formation s2c)
    {
        Debug.Log("######## s2c_save_formation");
        // On any non-ok code the error is shown and no change notification is sent.
        if(s2c.code != NetProtocal.e_code.ok)
        {
            ErrorMsg.ShowErrMsg(s2c.code);
            return;
        }
        GlobalFunction.SendNotification(ENotificationIDs.ui_dungeon_change);
    }

    /// <summary>
    /// 挑战.
    /// </summary>
    public void c2s_challenge(int p_type_id,int p_pos)
    {
        Debug.Log("######## c2s_challenge");
        // Written into the shared message rather than a new one, because s2c_challenge needs
        // type_id after the send.
        t_c2s_challenge_msg.type_id = p_type_id;
        t_c2s_challenge_msg.pos = p_pos;
        NSocket.GetInstance().SendData<NetProtocal.c2s_challenge>(NetProtocal.serviceNo.c2s_challenge, t_c2s_challenge_msg, true);
    }

    private void s2c_challenge(NetProtocal.s2c_challenge s2c)
    {
        Debug.Log("######## s2c_challenge");
        // The codes e_dungeon_failed, ok and e_dungeon_unlock_next all count as a finished
        // attempt. Any other code only shows an error and leaves the cache and notifications
        // untouched.
        if(s2c.code == NetProtocal.e_code.e_dungeon_failed)
        {
        }
        else if(s2c.code == NetProtocal.e_code.ok)
        {
            
        }
        else if (s2c.code == NetProtocal.e_code.e_dungeon_unlock_next)
        {
            // Unlocking the next stage advances pos on the entry for the exact challenged type,
            // not the grouped type used for the count below.
            NetProtocal.p_dungeon_info dungeon = GetDungeonInfo((DungeonType)t_c2s_challenge_msg.type_id);
            dungeon.pos++;
        }
        else
        {
            ErrorMsg.ShowErrMsg(s2c.code);
        }
        if(s2c.code == NetProtocal.e_code.e_dungeon_failed || s2c.code == NetProtocal.e_code.ok
            || s2c.code == NetProtocal.e_code.e_dungeon_unlock_next)
        {
            // The attempt is charged to the grouped entry from GetInfoType. A challenge on
            // e_yuan_shu_huo decrements challenge_count on the cached entry whose type_id is 3.
            NetProtocal.p_dungeon_info info = GetDungeonInfo(
                (DungeonType)GetInfoType((DungeonType)t_c2s_challenge_msg.type_id));
            if (info != null)
            {
                info.challenge_count--;
            }
            
            GlobalFunction.SendNotification(ENotificationIDs.ui_dungeon_choose_refresh);
        }

        // Only wins store rewards and add a one-time observer, so the reward info is sent after
        // ui_battle_win_opened fires; a failed attempt gets none.
        if (s2c.code == NetProtocal.e_code.ok
            || s2c.code == NetProtocal.e_code.e_dungeon_unlock_next)
        {
            t_cache_reward_msg = s2c.rewards;
            Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.ui_battle_win_opened, OnBattleWinOpen);
        }
    }

    void OnBattleWinOpen(INotification noti)
    {
        // Removes itself first, so the rewards are forwarded once for each win that registered it.
        Singleton<NotificationCenter>.instance.RemoveObserver(this, ENotificationIDs.ui_battle_win_opened, OnBattleWinOpen);
        GlobalFunction.SendNotification(ENotificationIDs.ui_battle_win_reward_info, t_cache_reward_msg);
    }

    /// <summary>
    /// 获取内容的类型
    /// </summary>
    public int GetInfoType(DungeonType p_type_id)
    {
        // Maps the four yuan_shu types to the shared info type 3 and passes every other type
        // through unchanged. For example, e_yuan_shu_feng gives 3, while any other type gives its
        // own integer value.
        int info_type = 0;
        switch (p_type_id)
        {
            case DungeonType.e_yuan_shu_di:
            case DungeonType.e_yuan_shu_huo:
            case DungeonType.e_yuan_shu_shui:
            case DungeonType.e_yuan_shu_feng:
                info_type = 3;
                break;
            default:
                info_type = (int)p_type_id;
                break;
        }
        return info_type;
    }

    public void c2s_get_dungeon_time(int p_type)
    {
        // A second call while waiting is dropped, even for a different type, so only one time
        // request is outstanding at once.
        if(b_c2s_get_dungeon_time == true)
        {
            return;
        }
        b_c2s_get_dungeon_time = true;
        Debug.Log("######## c2s_get_dungeon_time");
        t_c2s_get_dungeon_time_msg.type_id = p_type;
        NSocket.GetInstance().SendData<NetProtocal.c2s_get_dungeon_time>(NetProtocal.serviceNo.c2s_get_dungeon_time, t_c2s_get_dungeon_time_msg, true);
    }

    private void s2c_get_dungeon_time(NetProtocal.s2c_get_dungeon_time s2c)
    {
        Debug.Log("######## s2c_get_dungeon_time");
        // Cleared before the null check, so a reply that arrives before dungeon info is cached
        // still unblocks later requests.
        b_c2s_get_dungeon_time = false;
        if(m_dungeon_cache_data == null)
        {
            return;
        }
        // Every cached entry with the requested type_id receives the time, and the notification
        // carries that type.
        for (int i = 0; i < m_dungeon_cache_data.dungeons.Count; i++)
        {
            if(t_c2s_get_dungeon_time_msg.type_id == m_dungeon_cache_data.dungeons[i].type_id)
            {
                m_dungeon_cache_data.dungeons[i].time = s2c.time;
            }
        }
        GlobalFunction.SendNotification(ENotificationIDs.ui_dungeon_refresh, t_c2s_get_dungeon_time_msg.type_id);
    }

    /// <summary>
    /// 购买副本挑战次数.
    /// </summary>
    /// <param name="p_type">副本类型.</param>
    /// <param name="p_count">购买次数.</param>
    public void c2s_buy_dungeon_challenge_count(int p_type,int p_count)
    {
        t_challenge_msg_count = p_count;
        t_challenge_msg.type_id = p_type;
        NSocket.GetInstance().SendData<NetProtocal.c2s_buy_dungeon_challenge_count>(NetProtocal.serviceNo.c2s_buy_dungeon_challenge_count, t_challenge_msg,false);
    }

    private void s2c_buy_dungeon_challenge_count(NetProtocal.s2c_buy_dungeon_challenge_count s2c)
    {
        // On failure only the error is shown and the cached counts stay as they were.
        if(s2c.code != NetProtocal.e_code.ok)
        {
            ErrorMsg.ShowErrMsg(s2c.code);
            return;
        }
        GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(1095));
        // Looks up the exact bought type, not the grouped type from GetInfoType.
        NetProtocal.p_dungeon_info dungeon = GetDungeonInfo((DungeonType)t_challenge_msg.type_id);
        // Adds the locally remembered count. After c2s_buy_dungeon_challenge_count(type, 2)
        // succeeds, challenge_count rises by 2 while buy_count rises by 1.
        dungeon.challenge_count += t_challenge_msg_count;
        dungeon.buy_count++;

        GlobalFunction.SendNotification(ENotificationIDs.ui_dungeon_choose_refresh);
    }

    /// <summary>
    /// 获取上次缓存数据.
    /// </summary>
    public NetProtocal.s2c_get_dungeon_info GetCacheData()
    {
        // Returns null before the first s2c_get_dungeon_info reply and after Clear.
        return m_dungeon_cache_data;
    }

    /// <summary>
    /// 上次获取.
    /// </summary>
    public NetProtocal.p_dungeon_info GetDungeonInfo(DungeonType p_type)
    {
        // Returns the first cached entry with a matching type_id. It returns null when nothing is
        // cached or no entry matches.
        if(m_dungeon_cache_data == null)
        {
            return null;
        }
        for(int i = 0;i < m_dungeon_cache_data.dungeons.Count;i++)
        {
            if(m_dungeon_cache_data.dungeons[i].type_id == (int)p_type)
            {
                return m_dungeon_cache_data.dungeons[i];
            }
        }
        return null;
    }

    public bool HaveCacheData(NetProtocal.p_dungeon_info p_info)
    {
        // A formation counts as saved only when its major_id is nonzero. A null entry or major_id
        // 0 makes CallBattle build a default team.
        if(p_info == null)
        {
            return false;
        }
        if(p_info.formation.major_id == 0)
        {
            return false;
        }
        return true;
    }

    private bool IsNeedChange(NetProtocal.c2s_save_formation p_info)
    {
        NetProtocal.p_dungeon_info info = GetDungeonInfo((DungeonType)p_info.type_id);
        if (info.formation.major_id != p_info.formation.major_id)
        {
            return false;
        }
        if (info.formation.partner_pos.Count == p_info.formation.partner_pos.Count)
        {
            for (int j = 0; j < info.formation.partner_pos.Count; j++)
            {
                if (info.formation.partner_pos[j].formation_pos != p_info.formation.partner_pos[j].formation_pos
                    || info.formation.partner_pos[j].partner_unique_id != p_info.formation.partner_pos[j].partner_unique_id)
                {
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// 存储本地信息.
    /// </summary>
    public void SaveData2Local()
    {
        // Writes the whole settings list to the file named dungeon. It does nothing until
        // ReadData2Local has loaded or created the data, and the result of the save is ignored.
        if(m_local_data == null)
        {
            return;
        }
        Tools.SaveLocal.ProtoBufSerialize<DungeonData>(m_local_data, "dungeon");
    }

    /// <summary>
    /// 读取本地数据.
    /// </summary>
    public void ReadData2Local()
    {
        // Loads at most once; later calls keep the in-memory copy.
        if (m_local_data != null)
        {
            return;
        }
        m_local_data = Tools.SaveLocal.ProtoBufDeserialize<DungeonData>("dungeon");
        // When no file can be read, defaults for types 1 to 7 are created with both flags false
        // and written out at once, so the next start reads them from disk.
        if (m_local_data == null)
        {
            //初始化
            m_local_data = new DungeonData();
            for (int i = 1; i <= 7 ; i++)
            {
                m_local_data._list_data.Add(new DungeonItem() { _type_id = i, _auto_fight = false, _lock_team = false });
            }

            SaveData2Local();
        }
    }

    /// <summary>
    /// 设置锁定队伍.
    /// </summary>
    public void SetLockTeam(int p_type,bool p_state)
    {
        if (m_local_data == null)
        {
            return;
        }
        // Writes to disk only when the flag actually changes; an unknown type is ignored.
        for (int i = 0; i < m_local_data._list_data.Count; i++)
        {
            if (m_local_data._list_data[i]._type_id == p_type)
            {
                if(m_local_data._list_data[i]._lock_team == p_state)
                {
                    return;
                }
                m_local_data._list_data[i]._lock_team = p_state;
                SaveData2Local();
                return;
            }
        }
    }

    public bool GetLockTeam(int p_type)
    {
        if (m_local_data == null)
        {
            return false;
        }
        // Unknown types and unloaded settings both read as false.
        for (int i = 0; i < m_local_data._list_data.Count; i++)
        {
            if (m_local_data._list_data[i]._type_id == p_type)
            {
                return m_local_data._list_data[i]._lock_team;
            }
        }
        return false;
    }

    public void SetAutoFight(bool p_state)
    {
        if (m_local_data == null)
        {
            return;
        }
        // Targets the type stored by CallBattle rather than taking a type argument, so it applies
        // to the battle most recently started.
        for (int i = 0; i < m_local_data._list_data.Count; i++)
        {
            if (m_local_data._list_data[i]._type_id == t_now_dungeon_type)
            {
                if (m_local_data._list_data[i]._auto_fight == p_state)
                {
                    return;
                }
                m_local_data._list_data[i]._auto_fight = p_state;
                SaveData2Local();
                return;
            }
        }
    }

    public bool GetAutoFight(int p_type)
    {
        if (m_local_data == null)
        {
            return false;
        }
        for (int i = 0; i < m_local_data._list_data.Count; i++)
        {
            if (m_local_data._list_data[i]._type_id == p_type)
            {
                return m_local_data._list_data[i]._auto_fight;
            }
        }
        return false;
    }

    //战斗.

    public void CallBattle(DungeonType p_type,int battleId)
    {
        // No battle starts unless dungeon info is cached and contains this type.
        if(m_dungeon_cache_data == null)
        {
            return;
        }
        NetProtocal.p_dungeon_info info = GetDungeonInfo(p_type);
        if(info == null)
        {
            return;
        }
        // Remembered for SetAutoFight, which has no type parameter.
        t_now_dungeon_type = (int)p_type;
        // The battle config supplies the reward, the scene and the enemy waves used below.
        TDStruct.BattleFights battleFights = Singleton<BattleFightsConfig>.instance.Get(battleId);

        BattleInfo battleInfo = new BattleInfo();

        battleInfo.rewardTemplateIds = new List<int>() { battleFights.Reward_id };
        battleInfo.battleType = BattleType.Dungeon_Battle;
        battleInfo.battleSceneCfg = Singleton<BattleSceneConfig>.instance.GetBattleScene(battleFights.Scene_cfg_id);
        battleInfo.isSkipWait = GetLockTeam((int)p_type);
        battleInfo.isAutoBattle = GetAutoFight((int)p_type);
        // Without a saved formation, the left side is the current actor plus the first partner in
        // the player's list, if any.
        if (!HaveCacheData(info))
        {
            battleInfo.actorInfosLeft = new List<BattleActorInfo>() { new BattleActorInfo(Proxy<PlayerProxy>.Instance.PlayerInfo.CurActorInfo, Battle.BattleSideType.Left) };
            if (Proxy<PlayerProxy>.Instance.PlayerInfo.partnerList.Count > 0)
            {
                Assets.Game.Proxy.Player.PartnerInfo partner = Proxy<PlayerProxy>.Instance.GetPartnerInfo(Proxy<PlayerProxy>.Instance.PlayerInfo.partnerList[0].id);
                battleInfo.actorInfosLeft.Add(new BattleActorInfo(partner, Battle.BattleSideType.Left, false));
            }
        }
        else
        {
            // With a saved formation, the major comes first if it resolves, then slots are added
            // in order. An empty slot or a downed partner adds null, and a nonzero id that
            // PlayerProxy cannot resolve adds no entry.
            battleInfo.actorInfosLeft = new List<BattleActorInfo>();
            if (info.formation.major_id > 0)
            {
                Assets.Game.Proxy.Player.ActorInfo actor = Proxy<PlayerProxy>.Instance.GetActorInfo((int)info.formation.major_id);
                if (actor != null)
                {
                    battleInfo.actorInfosLeft.Add(new BattleActorInfo(actor, Battle.BattleSideType.Left));
                }
            }
            for (int j = 0; j < info.formation.partner_pos.Count; j++)
            {
                if (info.formation.partner_pos[j].partner_unique_id == 0)
                {
                    battleInfo.actorInfosLeft.Add(null);
                }
                else
                {
                    Assets.Game.Proxy.Player.PartnerInfo partner = 
                        Proxy<PlayerProxy>.Instance.GetPartnerInfo(info.formation.partner_pos[j].partner_unique_id);
                    if (partner != null)
                    {
                        // A partner with curHp at or below 0 still occupies its slot, as null.
                        if(partner.curHp <= 0)
                        {
                            battleInfo.actorInfosLeft.Add(null);
                            continue;
                        }
                        battleInfo.actorInfosLeft.Add(new BattleActorInfo(partner, Battle.BattleSideType.Left, false));
                    }
                }
            }
        }

        // Skills of the current soul pet, if one is set, are added to the major's extra skill
        // list.
        battleInfo.majorOtherSkillList = new List<int>();
        Assets.Game.Proxy.Player.SoulPetInfo soulPetInfo = Proxy<PlayerProxy>.Instance.PlayerInfo.CurSoulPetInfo;
        if (soulPetInfo != null)
        {
            battleInfo.majorOtherSkillList.AddRange(soulPetInfo.SkillIds);
        }

        //敌方.
        battleInfo.actorInfosRightList = BattleFightsConfigEx.GetWaveList(battleFights);

        //好友.
        battleInfo.partnerList = new List<BattleActorInfo>();
        // ResetHp runs on every partner and actor only after the left side was built, so the curHp
        // check above sees the values from before this reset.
        List<Assets.Game.Proxy.Player.PartnerInfo> partnerList = Proxy<PlayerProxy>.Instance.PlayerInfo.partnerList;
        for (int i = 0; i < partnerList.Count; i++)
        {
            partnerList[i].ResetHp();
            battleInfo.partnerList.Add(new BattleActorInfo(partnerList[i], Battle.BattleSideType.Left, false));
        }
        //幻化.
        battleInfo.majorList = new List<BattleActorInfo>();
        List<Assets.Game.Proxy.Player.ActorInfo> actorList = Proxy<PlayerProxy>.Instance.PlayerInfo.actorList;
        for (int i = 0; i < actorList.Count; i++)
        {
            actorList[i].ResetHp();
            battleInfo.majorList.Add(new BattleActorInfo(actorList[i], Battle.BattleSideType.Left));
        }


        // The battle is announced before the main menu scene is disposed.
        GlobalFunction.SendNotification(ENotificationIDs.battle_start, battleInfo);
        Game.MainMenuScene.MainMenuSceneManager.Instance.Dispose();
    }

    public void BattleEnd()
    {

    }

    public override void Clear()
    {
        // Only the server cache is dropped; local settings, the pending time-request flag and the
        // remembered battle type stay.
        m_dungeon_cache_data = null;
    }
}
