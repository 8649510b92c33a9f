/*
 * Validates battle data before a battle and compares per-turn PVP snapshots from the client and
 * the server. Check runs static checks on a BattleInfo and stops at the first failure.
 * CheckBeforeStartBattle inspects the live actors and buffs held by BattleActorControl and
 * BattleBuffsControl and shows a message box when it refuses. For PVP, SaveTurnDebugInfo stores
 * one client snapshot per turn in turnInfoDic, and CheckDebug matches a server snapshot for the
 * same turn against it, reporting each mismatch through PvpError. clearTurnDebugInfo has to run
 * between battles, because snapshots are keyed by turn and adding the same turn twice throws.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Battle {
/// <summary>控制战场数据</summary>
class BattleInfoCheckControl : Singleton<BattleInfoCheckControl>
{
    /// <summary>
    /// Makes PvpError log the pvp id only once per battle. It is reset by clearTurnDebugInfo.
    /// </summary>
    private bool isPrintedPVPID = false;

    /// <summary>
    /// Client snapshots keyed by BattleManager.TotalTurn at save time, read back by CheckDebug.
    /// </summary>
    Dictionary<int, NetProtocal.s2c_pvp_debug> turnInfoDic = new Dictionary<int, NetProtocal.s2c_pvp_debug>();
    /// <summary>
    /// Every formatted PVP mismatch message recorded so far, replayed by PrintAllPVPErrors.
    /// </summary>
    List<string> PVPErrors = new List<string>();
    public bool Check(BattleInfo battleInfo)
    {
        // The order matters: CheckActorLeft proves actorInfosLeft is non-null before the later
        // checks index into it, and those checks do not guard against null themselves. Each check
        // logs its own message, and the method returns at the first failure.
        bool check = true;
        check = CheckActorLeft(battleInfo);
        if (!check) return false;
        check = CheckActorRight(battleInfo);
        if (!check) return false;
        check = CheckPartnerActorExist(battleInfo);
        if (!check) return false;
        check = CheckMajorCount(battleInfo);
        if (!check) return false;
        check = CheckMajorActorExists(battleInfo);
        if (!check) return false;
        return check;
    }

    bool CheckActorLeft(BattleInfo battleInfo)
    {
        // Null entries are not counted, so a list such as {actor, null} counts as 1 and passes.
        // The allowed range is 1 to 6 units.
        if (battleInfo.actorInfosLeft == null || CountActors(battleInfo.actorInfosLeft) <= 0 || CountActors(battleInfo.actorInfosLeft) > 6)
        {
            Debug.LogError(CommonMsgConfig.instance.GetString(1043));
            return false;
        }
        return true;
    }

    bool CheckActorRight(BattleInfo battleInfo)
    {
        if (battleInfo.actorInfosRightList == null || battleInfo.actorInfosRightList.Count <= 0)
        {
            Debug.LogError(CommonMsgConfig.instance.GetString(1044));
            return false;
        }
        // Each inner list is checked separately against the same range of 1 to 6 non-null units,
        // and the index i of a failing list is passed into the logged message.
        for (int i = 0; i < battleInfo.actorInfosRightList.Count; i++)
        {
            if (CountActors(battleInfo.actorInfosRightList[i]) <= 0 || CountActors(battleInfo.actorInfosRightList[i]) > 6)
            {
                Debug.LogErrorFormat(CommonMsgConfig.instance.GetString(1045), i);
                return false;
            }
        }
        return true;
    }

    bool CheckPartnerActorExist(BattleInfo battleInfo)
    {
        for (int i = 0; i < battleInfo.actorInfosLeft.Count; i++)
        {
            var info = battleInfo.actorInfosLeft[i];
            if (info == null)
            {
                continue;
            }
            // Only Partner entries are checked here. Each one needs an hp above zero and an id
            // that also appears in partnerList.
            if (info.actorType == BattleActorType.Partner)
            {
                if (info.attribInfo.hp <= Fix64.Zero) {
                    Debug.LogErrorFormat(CommonMsgConfig.instance.GetString(1046), info.id);
                    return false;
                }
                if (!HasActor(info, battleInfo.partnerList))
                {
                    Debug.LogErrorFormat(CommonMsgConfig.instance.GetString(1047), info.id);
                    return false;
                }
            }
        }
        return true;
    }

    bool CheckMajorHP(BattleInfo battleInfo)
    {
        for (int i = 0; i < battleInfo.actorInfosLeft.Count; i++)
        {
            var info = battleInfo.actorInfosLeft[i];
            if (info == null)
            {
                continue;
            }
            // For a Major entry, both curHp and hp must be above zero.
            if (info.actorType == BattleActorType.Major)
            {
                if (info.attribInfo.curHp <= Fix64.Zero || info.attribInfo.hp <= Fix64.Zero)
                {
                    Debug.LogErrorFormat(CommonMsgConfig.instance.GetString(1048));
                    return false;
                }
            }
        }
        return true;
    }

    bool CheckMajorCount(BattleInfo battleInfo)
    {
        int majorCount = 0;
        for (int i = 0; i < battleInfo.actorInfosLeft.Count; i++)
        {
            var info = battleInfo.actorInfosLeft[i];
            if (info == null)
            {
                continue;
            }
            if (info.actorType == BattleActorType.Major)
            {
                majorCount++;
            }
        }
        // Exactly one Major is allowed: zero Majors logs one message, and two or more logs another
        // that includes the count.
        if (majorCount <= 0)
        {
            Debug.LogErrorFormat(CommonMsgConfig.instance.GetString(1049));
            return false;
        }
        if (majorCount > 1)
        {
            Debug.LogErrorFormat(CommonMsgConfig.instance.GetString(1050), majorCount);
            return false;
        }
        return true;
    }

    bool CheckMajorActorExists(BattleInfo battleInfo)
    {
        for (int i = 0; i < battleInfo.actorInfosLeft.Count; i++)
        {
            var info = battleInfo.actorInfosLeft[i];
            if (info == null)
            {
                continue;
            }
            if (info.actorType == BattleActorType.Major)
            {
                // The left-side Major must have a matching id in majorList. With data from
                // BattleInfoAdapter this holds, because majorList contains every player actor.
                if (!HasActor(info, battleInfo.majorList))
                {
                    Debug.LogErrorFormat(CommonMsgConfig.instance.GetString(1051), info.id);
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Matches on id alone and skips null entries. An empty list gives false.
    /// </summary>
    bool HasActor(BattleActorInfo target, List<BattleActorInfo> actorInfos)
    {
        for (int i = 0; i < actorInfos.Count; i++)
        {
            if (actorInfos[i] == null)
            {
                continue;
            }
            if (target.id == actorInfos[i].id)
            {
                return true;
            }
        }
        return false;
    }

    int CountActors(List<BattleActorInfo> actorInfos)
    {
        int result = 0;
        for (int i = 0; i < actorInfos.Count; i++)
        {
            if (actorInfos[i] != null)
            {
                result++;
            }
        }
        return result;
    }

    /// <summary>检查是否可以开始战斗</summary>
    public bool CheckBeforeStartBattle()
    {
        // These checks run against the live battle state, not against BattleInfo. Each refusal
        // shows a box and returns false.
        int majorCount = Singleton<BattleActorControl>.instance.CountActorInBattle(BattleSideType.Left,BattleActorType.Major);
        if (majorCount <= 0 || majorCount > 1)
        {
            GlobalFunction.ShowBox1(CommonMsgConfig.instance.GetString(1052), 1, true, null, null);
            return false;
        }
        // Taking [0] relies on the count check above having found exactly one Major.
        IBattleActor majorActor = Singleton<BattleActorControl>.instance.GetActorByActorType(BattleSideType.Left, BattleActorType.Major)[0];
        IBattleBuff buff = Singleton<BattleBuffsControl>.instance.GetOneBuffByBasicEffectType(majorActor.BattleID, BasicEffectType.NearDeath);
        // A Major with an active NearDeath buff may start only if at least one partner is also in
        // battle.
        if (buff != null)
        {
            int partnerCount = Singleton<BattleActorControl>.instance.CountActorInBattle(BattleSideType.Left, BattleActorType.Partner);
            if (partnerCount <= 0)
            {
                GlobalFunction.ShowBox1(CommonMsgConfig.instance.GetString(1053), 1, true, null, null);
                return false;
            }
        }
        int rightActorCount = Singleton<BattleActorControl>.instance.GetSideActors(BattleSideType.Right).Count;
        if (rightActorCount <= 0)
        {
            GlobalFunction.ShowBox1(CommonMsgConfig.instance.GetString(1054), 1, true, null, null);
            return false;
        }
        var majorBattleActor = Singleton<BattleActorControl>.instance.GetSideMajorActor(BattleSideType.Left);

        // A NearDeath effect among the Major's begin buffs also refuses the start when the left
        // side holds at most one actor, meaning the Major would fight alone.
        if (InfoHasAnyBeginBuff(majorBattleActor.VOBattleActor.battleActorInfo.id, BasicEffectType.NearDeath)
            && Singleton<BattleActorControl>.instance.GetSideActors(BattleSideType.Left).Count <= 1)
        {
            GlobalFunction.ShowBox1(CommonMsgConfig.instance.GetString(1055), 1, true, null, null);
            return false;
        }
        return true;
    }

    bool InfoHasAnyBeginBuff(long id, BasicEffectType type)
    {
        // Maps each of the actor's begin buff ids through two config tables, from buff id to
        // Basic_effect id to BasicEffect, and compares that config's Type with the enum's int
        // value.
        var battleInfo = BattleManager.instance.BattleInfo;
        // A missing dictionary and a missing entry for this id both mean there is no such buff.
        if (battleInfo.beginBuffs == null) return false;
        List<int> list;
        battleInfo.beginBuffs.TryGetValue(id, out list);
        if (list == null) return false;
        for (int i = 0; i < list.Count; i++)
        {
            int buffId = list[i];
            TDStruct.BattleSkillBuff battleSkillBuff = BattleSkillBuffConfig.instance.Get(buffId);
            int basicEffectType = battleSkillBuff.Basic_effect;
            TDStruct.BasicEffect basicEffect = BasicEffectConfig.instance.Get(basicEffectType);
            if (basicEffect.Type == (int)type)
            {
                return true;
            }
        }
        return false;
    }

    public void clearTurnDebugInfo()
    {
        // Must run between battles: SaveTurnDebugInfo uses Dictionary.Add, which throws when a
        // turn number is already present.
        turnInfoDic.Clear();
        isPrintedPVPID = false;
        PVPErrors.Clear();

    }
    public void AddButtleCommand() { }

    /// <summary>
    /// 保存每回合debug信息
    /// </summary>
    public void SaveTurnDebugInfo()
    {
        NetProtocal.s2c_pvp_debug debug = new NetProtocal.s2c_pvp_debug();
        // The turn number is the key that lets CheckDebug find the server's snapshot for the same
        // turn.
        debug.turn = BattleManager.instance.TotalTurn;
        debug.rand_index = BattleRandom.instance.RandIndex;
        debug.linghs = new List<NetProtocal.c_debug_pvp_player_lingh>();
        // Holds only the local player's linghuo, which is why CheckDebugLinghuo reads index 0 of
        // the client list.
        debug.linghs.Add(new NetProtocal.c_debug_pvp_player_lingh() { player_id = Proxy<PlayerProxy>.Instance.PlayerInfo.id, linghuo = BattleLinghControl.instance.Linghuo });
        debug.orders = new List<NetProtocal.c_debug_pvp_order>();

        List<IBattleActor> orders = BattleOrderControl.instance.GetAttackOrder();
        for (int i = 0; i < orders.Count; i++)
        {
            NetProtocal.c_debug_pvp_order debugOrder = new NetProtocal.c_debug_pvp_order();
            debugOrder.battle_id = orders[i].BattleID;
            // Raw fixed-point integers are stored so the comparison is exact. checkDebugOrder
            // converts them back with Fix64.FromRaw only to make the messages readable.
            debugOrder.alrea_dis = orders[i].VOBattleActor.alreaDis.RawValue;
            debugOrder.speed = orders[i].VOBattleActor.speed.RawValue;
            debugOrder.hp = orders[i].VOBattleActor.hp.RawValue;
            debug.orders.Add(debugOrder);
        }

        debug.buffs = new List<NetProtocal.c_debug_pvp_buff>();
        List<IBattleBuff> buffs = BattleBuffsControl.instance.GetDebugAllBuffs();
        for (int i = 0; i < buffs.Count; i++)
        {
            NetProtocal.c_debug_pvp_buff buff = new NetProtocal.c_debug_pvp_buff();
            buff.battle_id = buffs[i].Target.BattleID;
            buff.basic_effect_type = (int)buffs[i].BasicEffect.Type;
            buff.turns = buffs[i].Turns;
            debug.buffs.Add(buff);
        }

        // Throws if this turn was already saved since the last clearTurnDebugInfo.
        turnInfoDic.Add(debug.turn, debug);
    }

    void PvpError(string format,params object[] args)
    {
        // Each call stores the message, shows a box with the pvp id, sets IsCheckError and calls
        // OnBattleSyncError. A turn with three mismatches therefore does all of this three times.
        string pvp_id =  BattleManager.instance.BattleInfo.pvp_id;
        if (!isPrintedPVPID)
        {
            isPrintedPVPID = true;
            Debug.LogErrorFormat(CommonMsgConfig.instance.GetString(1056), pvp_id);
        }
        string errorStr = string.Format(format, args);
        PVPErrors.Add(errorStr);
        Debug.LogError(errorStr);
        GlobalFunction.ShowBox1(CommonMsgConfig.instance.GetString(1057)+pvp_id+ CommonMsgConfig.instance.GetString(1058) + errorStr,2, true, null, null);
        BattleManager.instance.IsCheckError = true;
        BattleGM.instance.OnBattleSyncError();
    }

    public void PrintAllPVPErrors()
    {
        for (int i = 0; i < PVPErrors.Count;i++)
        {
            Debug.LogError(PVPErrors[i]);
        }
    }

   /// <summary>
    /// 比较debug信息
    /// </summary>
    public void CheckDebug(NetProtocal.s2c_pvp_debug s2c)
    {
        try
        {
            
            // A server snapshot for a turn the client never saved is ignored.
            if (!turnInfoDic.ContainsKey(s2c.turn))
            {
                return;
            }
            NetProtocal.s2c_pvp_debug o = turnInfoDic[s2c.turn];

            if (s2c.rand_index != o.rand_index)
            {
                PvpError("PVP Debug RandIndex Error: turn:{0} server:{1} client:{2}", s2c.turn , s2c.rand_index ,o.rand_index);
            }
            
            // The checks run in sequence and continue after a mismatch, so one turn can report
            // several errors.
            CheckDebugLinghuo(s2c, o);
            checkDebugOrder(s2c, o);
            CheckDebugBuffs(s2c, o);
        }
        catch (System.Exception e)
        {
            // An exception during the comparison is logged rather than rethrown, and the remaining
            // checks for that turn are skipped.
            Debug.LogError("check debug error in check:" + e);
        }
        
    }

    void CheckDebugLinghuo(NetProtocal.s2c_pvp_debug s2c, NetProtocal.s2c_pvp_debug s2cClient)
    {
        List<NetProtocal.c_debug_pvp_player_lingh> linghs = s2c.linghs;
        for (int i = 0; i < linghs.Count; i++)
        {
            NetProtocal.c_debug_pvp_player_lingh lingh = linghs[i];   
            // Only the entry whose player id is the local player's is compared. Entries for other
            // player ids are passed over.
            if (lingh.player_id == Proxy<PlayerProxy>.Instance.PlayerInfo.id&& lingh.linghuo != s2cClient.linghs[0].linghuo)
            {
                PvpError("PVP Debug Linghuo Error: turn:{0} server:{1} client:{2}", s2c.turn, lingh.linghuo, s2cClient.linghs[0].linghuo);
            }
        }
    }

    void CheckDebugBuffs(NetProtocal.s2c_pvp_debug s2c, NetProtocal.s2c_pvp_debug s2cClient)
    {
        List<NetProtocal.c_debug_pvp_buff> buffseS = s2c.buffs;
        List<NetProtocal.c_debug_pvp_buff> buffseC = s2cClient.buffs;
        // A count mismatch is reported, but the per-buff search below still runs.
        if (buffseS.Count != buffseC.Count)
        {
            PvpError("PVP Debug Buffs Error: turn:{0} server:{1} client:{2}", s2c.turn, buffseS.Count , buffseC.Count);
        }
        // Each server buff is looked up in the client list by battle id, effect type and remaining
        // turns, so list order does not matter. Example: server {A,B,C} and client {A,C} give one
        // count error plus one not-found error for B.
        for (int i = 0; i < buffseS.Count; i++)
        {
            NetProtocal.c_debug_pvp_buff buffOfServer = buffseS[i];
            bool found = false;
            for (int j = 0; j < buffseC.Count;j++)
            {
                NetProtocal.c_debug_pvp_buff buffOfClient = buffseC[j];
                if (buffOfServer.battle_id == buffOfClient.battle_id && buffOfServer.basic_effect_type == buffOfClient.basic_effect_type && buffOfServer.turns == buffOfClient.turns)
                {
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                PvpError("PVP Debug Buffs CandFind Error: turn:{0} server BattleID:{1} BasicEffect:{2} Turns:{3} ", s2c.turn, buffOfServer.battle_id, buffOfServer.basic_effect_type, buffOfServer.turns);
            }
        }
    }

    void checkDebugOrder(NetProtocal.s2c_pvp_debug s2c, NetProtocal.s2c_pvp_debug s2cClient)
    {
        List<NetProtocal.c_debug_pvp_order> ordersS = s2c.orders;
        List<NetProtocal.c_debug_pvp_order> ordersC= s2cClient.orders;
        if (ordersS.Count != s2cClient.orders.Count)
        {
            PvpError("PVP Debug order Count Error: turn:{0} server:{1} client:{2}", s2c.turn, ordersS.Count ,s2cClient.orders.Count);
        }
        // Unlike buffs, orders are compared position by position, so the same actors in a
        // different attack order are reported as BID mismatches.
        for (int i = 0; i < ordersS.Count; i++)
        {
            NetProtocal.c_debug_pvp_order orderS = ordersS[i];
            if (orderS.battle_id != ordersC[i].battle_id)
            {
                PvpError("PVP Debug order BID Error: turn:{0} server:{1} client:{2}", s2c.turn, orderS.battle_id , ordersC[i].battle_id);
            }
            if (orderS.speed != ordersC[i].speed)
            {
                PvpError("PVP Debug order Speed Error: turn:{0} BID:{3} server:{1}  client:{2}", s2c.turn, Fix64.FromRaw(orderS.speed), Fix64.FromRaw(ordersC[i].speed), orderS.battle_id);
            }
            if (orderS.alrea_dis != ordersC[i].alrea_dis)
            {
                PvpError("PVP Debug order alreaDis Error: turn:{0} BID:{3} server:{1}  client:{2}", s2c.turn, Fix64.FromRaw(orderS.alrea_dis), Fix64.FromRaw(ordersC[i].alrea_dis), orderS.battle_id);
            }
            if (orderS.hp != ordersC[i].hp)
            {
                PvpError("PVP Debug order hp Error: turn:{0} BID:{3} server:{1}  client:{2}", s2c.turn, Fix64.FromRaw(orderS.hp), Fix64.FromRaw(ordersC[i].hp), orderS.battle_id);
            }
        }
    }
}
}
