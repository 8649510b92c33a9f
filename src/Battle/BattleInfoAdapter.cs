/*
 * Builds the BattleInfo for a battle from the player proxy's data by turning the player's actors
 * and partners into BattleActorInfo records. Adapt calls one getter per field, and each getter
 * reads PlayerProxy afresh and passes the data through MajorToBattleActor or PartnerToBattleActor.
 * The current actor appears three times: as the only left-side unit, as the only unit in the
 * single right-side list, and inside majorList. Nothing is kept between calls, so every Adapt
 * builds new lists.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.Game.Proxy.Player;

namespace Battle {
/// <summary>适配数据</summary>
class BattleInfoAdapter : Singleton<BattleInfoAdapter>
{
    public BattleInfo Adapt()
    {
        // The scene config is looked up by a fixed id rather than by anything in the player data.
        return new BattleInfo()
        {
            battleSceneCfg = GetBattleScene(2),
            actorInfosLeft = GetLeftSideInfos(),
            actorInfosRightList = GetRightSideInfosList(),
            majorList = GetMajorInfos(),
            partnerList = GetPartnerInfos()
        };
    }

    /// <summary>获取左侧单位信息</summary>
    List<BattleActorInfo> GetLeftSideInfos()
    {
        List<BattleActorInfo> infos = new List<BattleActorInfo>();
        // Only the current actor goes on the left, in battle and unlocked, so the left list holds
        // exactly one Major, which is what BattleInfoCheckControl.CheckMajorCount requires.
        ActorInfo battleMajor = Proxy<PlayerProxy>.Instance.PlayerInfo.CurActorInfo;
        BattleActorInfo leftSide = MajorToBattleActor(battleMajor, true, true, BattleSideType.Left);
        infos.Add(leftSide);
        return infos;
    }

    /// <summary>获取右侧单位信息</summary>
    List<BattleActorInfo> GetRighSideInfos()
    {
        List<BattleActorInfo> infos = new List<BattleActorInfo>();
        ActorInfo battleMajor = Proxy<PlayerProxy>.Instance.PlayerInfo.CurActorInfo;
        // The actor is the same one placed on the left, tagged Right, so the right side mirrors
        // the player's own current actor.
        BattleActorInfo rightSide = MajorToBattleActor(battleMajor, true, true, BattleSideType.Right);
        infos.Add(rightSide);
        return infos;
    }

    /// <summary>获取右侧单位信息列表</summary>
    List<List<BattleActorInfo>> GetRightSideInfosList()
    {
        // The single right-side list is wrapped in an outer list, so actorInfosRightList has
        // exactly one entry here.
        List<List<BattleActorInfo>> result = new List<List<BattleActorInfo>>();
        result.Add(GetRighSideInfos());
        return result;
    }

    /// <summary>获取场景信息</summary>
    TDStruct.BattleScene GetBattleScene(int sceneCfgId)
    {
        return BattleSceneConfig.instance.GetBattleScene(sceneCfgId);
    }

    /// <summary>获取伙伴战场数据</summary>
    List<BattleActorInfo> GetPartnerInfos()
    {
        List<BattleActorInfo> primaryInfos = new List<BattleActorInfo>();
        List<PartnerInfo> partnerInfos = Proxy<PlayerProxy>.Instance.PlayerInfo.partnerList;
        for (int i = 0; i < partnerInfos.Count; i++)
        {
            PartnerInfo partnerInfo = partnerInfos[i];
            // Every partner is added on the Left side, and PartnerToBattleActor marks each one in
            // battle and unlocked.
            BattleActorInfo info = PartnerToBattleActor(partnerInfo, BattleSideType.Left);
            primaryInfos.Add(info);
        }
        return primaryInfos;
    }

    BattleActorInfo PartnerToBattleActor(PartnerInfo partnerInfo, BattleSideType side)
    {
        return new BattleActorInfo
        {
            name = partnerInfo.cfg.Name,
            quality = partnerInfo.cfg.Quality,
            star = partnerInfo.star,
            inbattle = true,
            unlocked = true,
            attribInfo = new BattleAttribInfo(partnerInfo),
            actorType = BattleActorType.Partner,
            side = side,
            skillIds = partnerInfo.SkillList,
            battleCfgId = partnerInfo.cfg.Battleactor_id,
            icon = partnerInfo.SkinCfg.Icon,
            cfgId = partnerInfo.cfg.Partner_id,
            id = partnerInfo.id,
        };
    }
    /// <summary>获取主角战场数据</summary>
    List<BattleActorInfo> GetMajorInfos()
    {
        List<BattleActorInfo> majorInfos = new List<BattleActorInfo>();
        List<ActorInfo> actorInfos = Proxy<PlayerProxy>.Instance.PlayerInfo.actorList;
        ActorInfo cur = Proxy<PlayerProxy>.Instance.PlayerInfo.CurActorInfo;
        for (int i = 0; i < actorInfos.Count; i++)
        {
            ActorInfo majorInfo = actorInfos[i];
            // Every actor is listed, but only the one whose id equals the current actor's id gets
            // inbattle true. All of them are unlocked and on the left.
            BattleActorInfo info = MajorToBattleActor(majorInfo, cur.id == majorInfo.id, true, BattleSideType.Left);
            majorInfos.Add(info);
        }
        return majorInfos;
    }

    BattleActorInfo MajorToBattleActor(ActorInfo majorInfo, bool inbattle, bool unlocked, BattleSideType side)
    {
        return new BattleActorInfo
        {
            name = majorInfo.Cfg.Name,
            quality = majorInfo.quality,
            star = 0,
            inbattle = inbattle,
            unlocked = unlocked,
            attribInfo = new BattleAttribInfo(majorInfo),
            actorType = BattleActorType.Major,
            side = side,
            battleCfgId = majorInfo.Cfg.Battleactor_id,
            icon = majorInfo.SkinCfg.Icon,
            cfgId = majorInfo.id,
            id = majorInfo.id,
            skillIds = majorInfo.EquipSkillList.ConvertAll(p_skill => p_skill.skill_id),
        };
    }
}
}
