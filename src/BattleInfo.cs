using Battle;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;


public class BattleInfo
{
    //connfig
    public int triggerId;
    public int battleId;//cfgid
    /// <summary>
    /// Playback speed multiplier, 1 being normal.
    /// </summary>
    public int battleSpeed = 1;
    public BattleType battleType;
    public BattleType recordOrgBattleType;
    public int randomIndex = 1;//随机序列元素
    public bool isBlockSwitchMajor;// open by other modules;block switch major
    public object param1;

    public bool isAutoBattle;//auto battle
    public bool isSkipWait;//skip after battle
    public bool isUseCustomLoading; // use custom loading

    // public action
    [JsonIgnore]
    public Action<BattleInfo> onLoadingComplete;

    public NetProtocal.c_pvp_result pvp_result;
    //接收自服务器//下方皆为参战队形
    /// <summary>
    /// 战斗附加属性
    /// </summary>
    [JsonIgnore]
    public int pveAttachment;
    public int actorMaxLeft = 5;//max actor count in one side.
    public int max_turns = 99;
    public int battle_over_rules = 3;//battle over rules, "2" left. "1" right. "3" both

    public TDStruct.BattleScene battleSceneCfg;
    public List<BattleActorInfo> actorInfosLeft;//list by pos
    public List<BattleActorInfo> actorInfosLeftFormation;//all by formation
    public List<List<BattleActorInfo>> actorInfosRightList;//list by pos combine mulit battle
    public long playerIdRight;//don't trying mulit player battle!
    public List<BattleActorInfo> actorInfosNPC;//for story. not in major of partner member.
    public int rightPosCount;//need for multi battle mode.
    public List<BattleActorInfo> partnerList;//all used in this battle.
    public List<BattleActorInfo> majorList;//all used in this battle.
    public List<int> majorOtherSkillList;
    public List<int> leftRandomBuffs;
    public List<int> rewardTemplateIds;
    public string leftPlayerName = string.Empty;
    public string righPlayerName = string.Empty;

    public Dictionary<long, List<int>> beginBuffs;
    public List<int> randomList;
    /// <summary>
    /// Starts empty instead of null so commands can be appended without a check.
    /// </summary>
    public List<VOBattleCommand> battleCommands = new List<VOBattleCommand>();
    public long serverTime;
    public long clientTime;

    //------record
    public int pvp_type;
    public string pvp_id;
    public bool isReconnecting;
    public bool isRecord; // record_battle
    public int battle_id_index_start;//for record and battle check.
    public List<NetProtocal.s2c_pvp_debug> debugs;
    public List<int> leftAllBuffs;
    public bool isBattleOver;//this "BattleOver" is different with BattleProxy.BattleData.isBattleOver

    public BattleInfo()
    {
        // result is created here and its setter is private, so it is never null for callers.
        result = new BattleResult();
    }
    /// <summary>
    /// 战斗方的记录，上面的都不需要记录，服务器知道 battleId,actor组成
    /// </summary>
    public BattleResult result { get; private set; }
    //Common
    public static TDStruct.BattleScene GetBattleScene(int sceneCfgId)
    {
        return Singleton<BattleSceneConfig>.instance.GetBattleScene(sceneCfgId);
    }

}
public class BattleResult
{
    /// <summary>
    /// 0战斗继续，1服务器暂不处理，2战斗结束
    /// </summary>
    public int result;
    public List<int> resultBuffIds;
}
public class BattleActorInfo
{
    public long id;//ActorInfo.id NetUID, NOT ActorInfo.cfgID
    public Battle.BattleSideType side;//is in left side or right side
    public Battle.BattleActorType actorType;
    public Battle.BattleAttribInfo attribInfo;//beacuse we need count final result
    public int battleCfgId;
    public int cfgId;
    public string name;
    public bool unlocked;
    public int quality;
    public int star;
    public bool inbattle;
    public List<int> skillIds;
    public string icon;
    public string chushouIcon;
    public int pos_id;
    public int battle_id;
    public string AB;
    public string Model;
    public bool is_npc;//not major or partner
    public Assets.Game.Proxy.Player.PartnerInfo partnerInfo;
    public long serverHeroID;//server method need. don't use in client. use id instead. (in client: id = actor.id = server unique id)
    public Battle.BattleMonsterType monsterType = BattleMonsterType.Default;

    public BattleActorInfo()
    {
    }
    /// <summary>
    /// 通过item生成FightActor， 包括远征与所有战役战斗。
    /// 通过xxx.SceneCfg.List可以判断来源
    /// </summary>
    /// <param name="actor"></param>
    /// <param name="sideType"></param>
    public BattleActorInfo(Assets.Game.Proxy.Player.ActorInfo actor, BattleSideType sideType)
    {
        // star, inbattle and pos_id are not set here and keep their defaults of 0, false and 0.
        id = actor.id;
        side = sideType;
        actorType = BattleActorType.Major;
        attribInfo = new BattleAttribInfo(actor);
        battleCfgId = actor.Cfg.Battleactor_id;
        cfgId = actor.Cfg.Major_id;
        name = actor.Cfg.Name;
        unlocked = true;
        quality = actor.quality;
        skillIds = actor.GetEquipSkillIdList();
        icon = actor.SkinCfg.Icon;
        chushouIcon = actor.SkinCfg.Chushou_icon;
        AB = actor.SkinCfg.Model;
        Model = actor.SkinCfg.Model;
    }
    /// <summary>
    /// 通过item生成FightActor， 皆为Major
    /// </summary>
    /// <param name="actor"></param>
    /// <param name="sideType"></param>
    public BattleActorInfo(Assets.Game.Proxy.Player.PartnerInfo partnerInfo, BattleSideType sideType, bool isInbattle = false)
    {
        this.partnerInfo = partnerInfo;
        name = partnerInfo.cfg.Name;
        quality = partnerInfo.cfg.Quality;
        star = partnerInfo.star;
        inbattle = isInbattle;
        unlocked = true;
        attribInfo = new BattleAttribInfo(partnerInfo);
        actorType = BattleActorType.Partner;
        side = sideType;
        skillIds = new List<int>(partnerInfo.SkillList);
        // A SuitSkill of 0 means no suit skill, so it is only appended when set.
        if (partnerInfo.SuitSkill != 0)
        {
            skillIds.Add(partnerInfo.SuitSkill);
        }
        battleCfgId = partnerInfo.cfg.Battleactor_id;
        icon = partnerInfo.SkinCfg.Icon;
        chushouIcon = partnerInfo.SkinCfg.Chushou_icon;
        AB = partnerInfo.SkinCfg.Model;
        Model = partnerInfo.SkinCfg.Model;
        cfgId = partnerInfo.cfg.Partner_id;
        id = partnerInfo.id;
    }
    /// <summary>
    /// 构造一个怪物
    /// </summary>
    /// <param name="monster"></param>
    public BattleActorInfo(TDStruct.Monster monster)
    {
        // The id is the monster config id, so two copies of the same monster share one id.
        id = monster.Monster_id;
        cfgId = monster.Monster_id;
        name = monster.Name;
        icon = monster.Name_icon;//useless
        TDStruct.BattleActor battleActorCfg = Singleton<BattleActorConfig>.instance.Get(monster.Battleactor_id);
        AB = battleActorCfg.Ab;
        Model = battleActorCfg.Model;
        chushouIcon = battleActorCfg.Icon;
        actorType = BattleActorType.Monster;
        attribInfo = new BattleAttribInfo(new Assets.Game.Proxy.Player.MonsterInfo(monster.Monster_id));
        battleCfgId = monster.Battleactor_id;
        unlocked = true;
        inbattle = true;
        skillIds = new List<int>(monster.Skills);
        is_npc = monster.Is_npc == 1;
        // Is_npc == 1 maps to side value 1, anything else to side value 2.
        side = (BattleSideType)((monster.Is_npc == 1) ? 1 : 2);//if npc, left
    }
    public override string ToString()
    {
        // skillIds is formatted as the list itself, so it prints the collection type name rather
        // than its contents.
        return string.Format("BattleActorInfo type:{0} id:{1} skillIds:{2} cfgId:{3}", actorType, id, skillIds, cfgId);
    }
}
