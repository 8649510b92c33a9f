/*
 * Client side of the PVP protocol. The c2s methods fill one request message each and send it
 * through NSocket. Init registers one handler per server message, plus an observer that starts
 * record playback. The handlers mostly forward fields to BattleManager or show config strings in a
 * message box. ConvertBattlInfo turns the server's battle description into a BattleInfo with the
 * local player always on the left. It builds each actor through Convert_Actor_info, which wraps
 * the stats in AttribInfo_c_hero.
 */
using System.Collections.Generic;
using Assets.Game.Proxy.Player;
using Assets.Game.Proxy.PVP;
using Battle;
using Game;
using Game.MainMenuScene;
using NetProtocal;
using ProtoBuf;
using TDStruct;
using UnityEngine;

class PVPProxy : Proxy<PVPProxy>
{
    public PVPProxy() : base()
    {
    }

    /// <summary>
    /// is_auto is sent as given. The incoming s2c_pvp_autofight treats only 1 as on.
    /// </summary>
    public void c2s_pvp_autofight(int is_auto)
    {
        c2s_pvp_autofight c = new c2s_pvp_autofight();
        c.is_auto = is_auto;
		NSocket.GetInstance().SendData(serviceNo.c2s_pvp_autofight, c);
    }

    public void c2s_pvp_changespeed(int speed)
    {
        c2s_pvp_change_speed c = new c2s_pvp_change_speed();
        c.speed = speed;
        NSocket.GetInstance().SendData(serviceNo.c2s_pvp_change_speed, c);
    }
    /// <summary>
    /// Copies the VOBattleCommand fields into the wire message. ConvertBattleCommand maps the
    /// incoming command message back into a VOBattleCommand.
    /// </summary>
    public void c2s_pvp_battle_command(VOBattleCommand voBattleCommand)
    {
        c2s_pvp_battle_command c = new c2s_pvp_battle_command();
        c.releaser_battle_id = voBattleCommand.releaser_id;
        c.skill_id = voBattleCommand.skill_id;
        c.click_target_battle_id = voBattleCommand.click_target_battle_id;
        c.target_battle_ids = voBattleCommand.target_battle_ids;
        c.client_index = voBattleCommand.client_index;
        NSocket.GetInstance().SendData(serviceNo.c2s_pvp_battle_command, c);
    }

    public void c2s_pvp_loading_complete()
    {
        c2s_pvp_loading_complete c = new c2s_pvp_loading_complete();
        NSocket.GetInstance().SendData(serviceNo.c2s_pvp_loading_complete, c);
    }
    public void c2s_pvp_loading_progress(int Progress)
    {
        c2s_pvp_loading_progress c = new c2s_pvp_loading_progress();
        c.progress = Progress;
        NSocket.GetInstance().SendData(serviceNo.c2s_pvp_loading_progress, c);
    }
    public void c2s_pvp_quit()
    {
        c2s_pvp_quit c = new c2s_pvp_quit();
        NSocket.GetInstance().SendData(serviceNo.c2s_pvp_quit, c);
    }
    public void c2s_pvp_record(long recordId)
    {
        c2s_pvp_record c = new c2s_pvp_record();
        c.reocord_id = recordId;
        NSocket.GetInstance().SendData(serviceNo.c2s_pvp_record, c);
    }

    /// <summary>
    /// Handlers receive nothing until Init has run. The record observer expects the notification
    /// body to be a boxed long.
    /// </summary>
    public override void Init()
    {
        RegisterNetMsg<s2c_pvp_battle_info>(serviceNo.s2c_pvp_battle_info, s2c_pvp_battle_info);
        RegisterNetMsg<s2c_pvp_loading_progress>(serviceNo.s2c_pvp_loading_progress, s2c_pvp_loading_progress);
        RegisterNetMsg<s2c_pvp_loading_complete>(serviceNo.s2c_pvp_loading_complete, s2c_pvp_loading_complete);
        RegisterNetMsg<s2c_pvp_battle_command>(serviceNo.s2c_pvp_battle_command, s2c_pvp_battle_command);
        RegisterNetMsg<s2c_pvp_battle_command_result>(serviceNo.s2c_pvp_battle_command_result, s2c_pvp_battle_command_result);
        RegisterNetMsg<s2c_pvp_state_change>(serviceNo.s2c_pvp_state_change, s2c_pvp_state_change);
        RegisterNetMsg<s2c_pvp_offline>(serviceNo.s2c_pvp_offline, s2c_pvp_offline);
        RegisterNetMsg<s2c_pvp_result>(serviceNo.s2c_pvp_result, s2c_pvp_result);
        RegisterNetMsg<s2c_pvp_online>(serviceNo.s2c_pvp_online, s2c_pvp_online);
        RegisterNetMsg<s2c_pvp_debug>(serviceNo.s2c_pvp_debug, s2c_pvp_debug);
        RegisterNetMsg<s2c_pvp_autofight>(serviceNo.s2c_pvp_autofight, s2c_pvp_autofight);
        RegisterNetMsg<s2c_pvp_state_now>(serviceNo.s2c_pvp_state_now, s2c_pvp_state_now);
        RegisterNetMsg<s2c_pvp_record>(serviceNo.s2c_pvp_record, s2c_pvp_record);
        RegisterNetMsg<s2c_pvp_save_result>(serviceNo.s2c_pvp_save_result, s2c_pvp_save_result);
        RegisterNetMsg<s2c_pvp_check_md5_result>(serviceNo.s2c_pvp_check_md5_result, s2c_pvp_check_md5_result);
        RegisterNetMsg<s2c_pvp_change_speed>(serviceNo.s2c_pvp_change_speed, s2c_pvp_change_speed);
        Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.ui_pvp_play_record, OnPlayRecord);
    }

    /// <summary>
    /// The UI is told about the new speed first, and then BattleManager applies it.
    /// </summary>
    public void s2c_pvp_change_speed(s2c_pvp_change_speed s2c)
    {
        GlobalFunction.SendNotification(ENotificationIDs.ui_battlemain_change_sped, s2c.speed);
        Battle.BattleManager.instance.ChangeBattleSpeed(s2c.speed);
    }

    /// <summary>
    /// A null or empty result shows message 1110 alone. Any other result shows message 1111 with
    /// the result text appended.
    /// </summary>
    public void s2c_pvp_check_md5_result(s2c_pvp_check_md5_result s2c)
    {
        if (s2c.result == null || s2c.result == string.Empty)
        {
            GlobalFunction.ShowBox1(Singleton<CommonMsgConfig>.instance.GetString(1110), 1);
        }
        else
        {
            GlobalFunction.ShowBox1(Singleton<CommonMsgConfig>.instance.GetString(1111) + s2c.result, 1);
        }
    }

    /// <summary>
    /// A result of 1 shows message 1112 with the pvp_id of the current BattleInfo. Any other code
    /// shows message 1113 with that code appended.
    /// </summary>
    public void s2c_pvp_save_result(s2c_pvp_save_result s2c)
    {
        switch (s2c.result)
        {
            case 1:
                {
                    string battleId = Battle.BattleManager.instance.BattleInfo.pvp_id;
                    GlobalFunction.ShowBox1(Singleton<CommonMsgConfig>.instance.GetString(1112) + battleId, 1);
                }
                break;
            default:
                GlobalFunction.ShowBox1(Singleton<CommonMsgConfig>.instance.GetString(1113) + s2c.result, 1);
                break;
        }
    }

    /// <summary>
    /// The cast unboxes the body, so any body that is not a long throws InvalidCastException. The
    /// request sent is the same as in c2s_pvp_record.
    /// </summary>
    void OnPlayRecord(INotification noti)
    {
        long recordInfo = (long)noti.Body;
        c2s_pvp_record c = new c2s_pvp_record();
        c.reocord_id = recordInfo;
        NSocket.GetInstance().SendData(serviceNo.c2s_pvp_record, c);
    }

    /// <summary>
    /// A result of 0 shows tip 1114. Any other result converts the battle, marks it isRecord, and
    /// hands it to BattleRecordControl; it does not send the battle_start notification.
    /// </summary>
    public void s2c_pvp_record(s2c_pvp_record s2c)
    {
        if (s2c.result == 0)
        {
            GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(1114));
        }
        else
        {
            BattleInfo battleInfo = ConvertBattlInfo(s2c.battle_info);
            battleInfo.isRecord = true;
            Singleton<BattleRecordControl>.instance.Start(battleInfo);
        }
    }

    /// <summary>
    /// Only is_auto 1 counts as auto. The UI button is set first, then BattleManager.
    /// </summary>
    public void s2c_pvp_autofight(s2c_pvp_autofight s2c)
    {
        bool isAuto = s2c.is_auto == 1 ? true : false;
        GlobalFunction.SendNotification(ENotificationIDs.ui_battlemain_only_set_autofight_btn, isAuto);
        Battle.BattleManager.instance.SetAutoFight(isAuto);
    }

    public void s2c_pvp_debug(s2c_pvp_debug s2c)
    {
        Singleton<BattleInfoCheckControl>.instance.CheckDebug(s2c);
    }

    public void s2c_pvp_online(s2c_pvp_online s2c)
    {
        Debug.LogFormat(" ---------------- PVP Player Online Result:{0}", s2c.player_id);
        // The second argument to OnPVPPlayerOnline is always 0 here.
        Battle.BattleManager.instance.OnPVPPlayerOnline(s2c.player_id, 0);
    }

    public void s2c_pvp_result(s2c_pvp_result s2c)
    {
        Debug.LogFormat(" ---------------- PVP Player Over Result:{0}", s2c.pvp_result.result);
        Battle.BattleManager.instance.OnPVPResult(s2c.pvp_result);
    }

    public void s2c_pvp_offline(s2c_pvp_offline s2c)
    {
        Debug.LogFormat(" ---------------- PVP Player Offline:#{0} #{1}", s2c.player_id, s2c.wait_til_time);
        Battle.BattleManager.instance.onPVPPlayerOffline(s2c.player_id, s2c.wait_til_time);
    }

    /// <summary>
    /// Applies the auto flag, then reuses the state-change handler with the embedded state message.
    /// A reconnect snapshot and a live change therefore follow the same path.
    /// </summary>
    public void s2c_pvp_state_now(s2c_pvp_state_now s2c)
    {
        Battle.BattleManager.instance.SetAutoFight(s2c.is_auto == 1 ? true : false);
        s2c_pvp_state_change(s2c.state);
    }

    /// <summary>
    /// The state and turn are applied before the finish time of that state is passed on.
    /// </summary>
    public void s2c_pvp_state_change(s2c_pvp_state_change s2c)
    {
        Debug.LogFormat(" ---------------- PVP State changed:#{0} #{1}", s2c.pvp_state, s2c.pvp_turn_state);
        Battle.BattleManager.instance.OnPVPServerStateChange(s2c.pvp_state, s2c.pvp_turn_state, s2c.turn_index);
        Battle.BattleManager.instance.OnPVPServerStateWillFinish(s2c.state_will_finish_time);
    }

    public void s2c_pvp_battle_command_result(s2c_pvp_battle_command_result s2c)
    {
        Battle.BattleManager.instance.OnPVPBattleCommandResult(s2c.result);
    }

    public void s2c_pvp_battle_command(s2c_pvp_battle_command s2c)
    {
        VOBattleCommand command = ConvertBattleCommand(s2c);
        Battle.BattleManager.instance.OnPVPBattleCommand(command);
    }

    public void s2c_pvp_loading_complete(s2c_pvp_loading_complete s2c)
    {
        Battle.BattleManager.instance.OnPVPLoadingComplete();
    }

    public void s2c_pvp_loading_progress(s2c_pvp_loading_progress s2c)
    {
        Battle.BattleManager.instance.OnPVPLoadingProgress(s2c.player_id, s2c.progress);
    }

    /// <summary>
    /// Converts the battle first, then disposes the main menu scene, then broadcasts battle_start
    /// with the new BattleInfo.
    /// </summary>
    public void s2c_pvp_battle_info(s2c_pvp_battle_info s2c)
    {
        c_battle_info player_battle_info = s2c.battle_info;
        BattleInfo battleInfo = ConvertBattlInfo(s2c.battle_info);
        MainMenuSceneManager.Instance.Dispose();
        GlobalFunction.SendNotification(ENotificationIDs.battle_start, battleInfo);
    }

    /// <summary>
    /// Keeps the server's order, so the index i of the result matches the index i of the input.
    /// </summary>
    List<VOBattleCommand> ConvertBattleCommand(List<s2c_pvp_battle_command> battle_commands)
    {
        List<VOBattleCommand> list = new List<VOBattleCommand>();
        for (int i = 0; i < battle_commands.Count; i++)
        {
            list.Add(ConvertBattleCommand(battle_commands[i]));
        }
        return list;
    }

    VOBattleCommand ConvertBattleCommand(s2c_pvp_battle_command s2c)
    {
        VOBattleCommand command = new VOBattleCommand
        {
            Index = s2c.index,
            player_id = s2c.player_id,
            click_target_battle_id = s2c.click_target_battle_id,
            releaser_id = s2c.releaser_battle_id,
            skill_id = s2c.skill_id,
            target_battle_ids = s2c.target_battle_ids,
            server_time = s2c.server_time,
            next_round = s2c.next_round,
            is_server_auto = s2c.is_server_auto,
            gm_type = s2c.gm_type,
            gm_val = s2c.gm_val,
        };
        return command;
    }
    /// <summary>
    /// Normalises the battle so that the local player is on the left. If the local id equals
    /// player_id_left, the left actors are taken from actor_infos_left, and every right group stays
    /// a separate list. Otherwise the first right group becomes the left side, the left actors
    /// become the single right group, and any further right groups are left out. For example, with
    /// left id 42 and right id 77: a local id of 42 gives leftPlayerName "42" and playerIdRight 77,
    /// and a local id of 77 gives "77" and 42.
    /// </summary>
    BattleInfo ConvertBattlInfo(c_battle_info battle_info)
    {
        BattleInfo br = new BattleInfo();
        if (battle_info.player_id_left == Proxy<PlayerProxy>.Instance.PlayerInfo.id)
        {
            br.actorInfosLeft = Convert_Actor_info(battle_info.actor_infos_left, BattleSideType.Left);
            br.actorInfosRightList = new List<List<BattleActorInfo>>();
            for (int i = 0; i < battle_info.actor_infos_right.Count; i++)
            {
                br.actorInfosRightList.Add(Convert_Actor_info(battle_info.actor_infos_right[i].actor_infos, BattleSideType.Right));
            }
            br.leftPlayerName = battle_info.player_id_left.ToString();
            br.righPlayerName = battle_info.player_id_right.ToString();
            br.playerIdRight = battle_info.player_id_right;
        }
        else
        {
            br.actorInfosLeft = Convert_Actor_info(battle_info.actor_infos_right[0].actor_infos, BattleSideType.Left);
            br.actorInfosRightList = new List<List<BattleActorInfo>>() { Convert_Actor_info(battle_info.actor_infos_left, BattleSideType.Right) };
            br.leftPlayerName = battle_info.player_id_right.ToString();
            br.righPlayerName = battle_info.player_id_left.ToString();
            br.playerIdRight = battle_info.player_id_left;
        }

        // majorList and partnerList both point at the same list as actorInfosLeft.
        br.majorList = br.actorInfosLeft;
        br.partnerList = br.actorInfosLeft;
        br.battleSceneCfg = Singleton<BattleSceneConfig>.instance.GetBattleScene(battle_info.scene_cfg_id);
        // The raw pvp_type is kept as well as its cast to BattleType.
        br.battleType = (BattleType)battle_info.pvp_type;
        br.pvp_type = battle_info.pvp_type;
        br.pvp_id = battle_info.pvp_id;
        br.randomList = battle_info.random_list;
        br.isReconnecting = battle_info.is_reconnect == 1;
        // randomIndex starts at 1, whatever random_list holds.
        br.randomIndex = 1;
        br.serverTime = battle_info.server_time;
        br.battleCommands = ConvertBattleCommand(battle_info.battle_commands);
        br.pvp_result = battle_info.pvp_result;
        br.max_turns = battle_info.max_turns;
        br.leftAllBuffs = battle_info.left_all_buffs;
        br.leftRandomBuffs = battle_info.left_random_buffs;
        br.beginBuffs = Convert_Begin_Buff(battle_info.begin_buffs);
        br.debugs = battle_info.debugs;
        br.battleSpeed = battle_info.speed;
        return br;
    }

    /// <summary>
    /// Maps each role_id to its buff id list, and the list is shared, not copied. Dictionary.Add
    /// throws ArgumentException if a role_id appears twice.
    /// </summary>
    Dictionary<long, List<int>> Convert_Begin_Buff(List<c_begin_buff> beginBuffs)
    {
        Dictionary<long, List<int>> dict = new Dictionary<long, List<int>>();
        for (int i = 0; i < beginBuffs.Count; i++)
        {
            c_begin_buff beginBuff = beginBuffs[i];
            dict.Add(beginBuff.role_id, beginBuff.cfg_buff_ids);
        }
        return dict;
    }

    /// <summary>
    /// Every actor in the list is given the same side, and the input order is kept.
    /// </summary>
    List<BattleActorInfo> Convert_Actor_info(List<c_battle_actor_info> bais, BattleSideType side)
    {
        List<BattleActorInfo> battleActorInfoList = new List<BattleActorInfo>();
        for (int i = 0; i < bais.Count; i++)
        {
            battleActorInfoList.Add(Convert_Actor_info(bais[i], side));
        }
        return battleActorInfoList;
    }
    /// <summary>
    /// Wraps the server stats in AttribInfo_c_hero inside a fresh BaseAttribInfo, then sets Level
    /// and curHp from the same record. Model, icon and chushouIcon are looked up by skin id in a
    /// table chosen by actor type: ActorSkinConfig for Major, PartnerSkinConfig for Partner, and
    /// BattleActorConfig for Monster. Any other type leaves all three empty.
    /// </summary>
    BattleActorInfo Convert_Actor_info(c_battle_actor_info bai, BattleSideType side)
    {
        BaseAttribInfo attribInfo = new BaseAttribInfo();
        AttribInfo_c_hero attriInfoHero = new AttribInfo_c_hero(bai.attrib_info);
        attribInfo.Add(attriInfoHero);
        attribInfo.Level = bai.attrib_info.lv;
        attribInfo.curHp = bai.attrib_info.cur_hp;

        int skinId = bai.attrib_info.skin;
        BattleMonsterType monsterType = BattleMonsterType.Default;
        string AB = string.Empty;
        switch ((BattleActorType)bai.actor_type)
        {
            case BattleActorType.Major:
                AB = Singleton<ActorSkinConfig>.instance.Get(skinId).Model;
                break;
            case BattleActorType.Partner:
                AB = Singleton<PartnerSkinConfig>.instance.Get(skinId).Model;
                break;
            // Only monsters get a monster type, looked up by base_id in MonsterConfig. Every other
            // type keeps Default.
            case BattleActorType.Monster:
                AB = Singleton<BattleActorConfig>.instance.Get(skinId).Model;
                monsterType = (BattleMonsterType)Singleton<MonsterConfig>.instance.Get(bai.attrib_info.base_id).Monster_type;
                break;
        }

        string icon = string.Empty;
        switch ((BattleActorType)bai.actor_type)
        {
            case BattleActorType.Major:
                icon = Singleton<ActorSkinConfig>.instance.Get(skinId).Icon;
                break;
            case BattleActorType.Partner:
                icon = Singleton<PartnerSkinConfig>.instance.Get(skinId).Icon;
                break;
            case BattleActorType.Monster:
                icon = Singleton<BattleActorConfig>.instance.Get(skinId).Icon;
                break;
        }
        string chushouIcon = string.Empty;
        switch ((BattleActorType)bai.actor_type)
        {
            case BattleActorType.Major:
                chushouIcon = Singleton<ActorSkinConfig>.instance.Get(skinId).Chushou_icon;
                break;
            case BattleActorType.Partner:
                chushouIcon = Singleton<PartnerSkinConfig>.instance.Get(skinId).Chushou_icon;
                break;
            // Monsters reuse the config's Icon for chushouIcon.
            case BattleActorType.Monster:
                chushouIcon = Singleton<BattleActorConfig>.instance.Get(skinId).Icon;
                break;
        }
        // When the raw actor_type is 1, id takes the stats' base_id, and otherwise the server id.
        // serverHeroID always keeps the server id. AB and Model carry the same model string.
        return new BattleActorInfo()
        {
            id = bai.actor_type == 1 ? bai.attrib_info.base_id : bai.id,
            serverHeroID = bai.id,
            side = side,
            actorType = (BattleActorType)bai.actor_type,
            battleCfgId = bai.battle_cfg_id,
            cfgId = bai.cfg_id,
            skillIds = bai.skillIds,
            pos_id = bai.pos_id,
            attribInfo = new BattleAttribInfo(attribInfo),
            battle_id = bai.battle_id,
            AB = AB,
            Model = AB,
            icon=icon,
            chushouIcon = chushouIcon,
            monsterType=monsterType,
        };
    }

    /// <summary>
    /// Wraps each c_hero in its own BaseAttribInfo and keeps the input order. Unlike
    /// Convert_Actor_info, it sets neither Level nor curHp.
    /// </summary>
    List<BaseAttribInfo> ConvertC_heros(List<c_hero> cheros)
    {
        List<BaseAttribInfo> list = new List<BaseAttribInfo>();
        for (int i = 0; i < cheros.Count; i++)
        {
            AttribInfo_c_hero attriInfo_c_hero_left = new AttribInfo_c_hero(cheros[i]);
            BaseAttribInfo battleAttribInfo = new BaseAttribInfo();
            battleAttribInfo.Add(attriInfo_c_hero_left);
            list.Add(battleAttribInfo);
        }
        return list;
    }
}
