/*
 * Rule objects each inspect the battle and report a result: Left or Right for a decided battle,
 * Next when another right-side wave follows, and None to go on. BattleOverControl runs a list of
 * them in order and stops at the first decided result.
 */
using System.Collections.Generic;
using UnityEngine;


namespace Battle{
    /// <summary>
    /// 战斗结束原因， 左边 或 右边全死了
    /// </summary>
    class BattleOverWhyAllDead : IBattleOverReason
    {
        public BattleResultType isBattleOver(BattleTurn battleTurn)
        {
            // The left side is checked first, so when both sides are dead at once the result is
            // Right.
            if (Singleton<BattleActorControl>.instance.isOneSideAllDead(BattleSideType.Left))
            {
                return BattleResultType.Right;
            }
            if (Singleton<BattleActorControl>.instance.isOneSideAllDead(BattleSideType.Right))
            {
                // A wiped right side only ends the battle when no further right-side round
                // remains; otherwise Next asks for the following wave.
                if (Singleton<BattleActorControl>.instance.HasNextRightRound())
                {
                    return BattleResultType.Next;
                }
                return BattleResultType.Left;
            }
            return BattleResultType.None;
        }
    }
    /// <summary>
    /// 战斗结束原因，达到回合上限
    /// </summary>
    class BattleOverWhyReachLimitTurn: IBattleOverReason {
        public BattleResultType isBattleOver(BattleTurn battleTurn)
        {
            // Reaching max_turns counts as a Right result. Because the comparison is >=, the check
            // also holds once TotalTurn is past the limit.
            if (BattleManager.instance.TotalTurn >= BattleManager.instance.BattleInfo.max_turns)
            {
                return BattleResultType.Right;
            }
            return BattleResultType.None;
        }
    }

    /// <summary>
    /// 战斗结束原因，Npc死了就结束战斗，胜负相反
    /// </summary>
    class BattleOverWhyNpcDead: IBattleOverReason {
        public BattleResultType isBattleOver(BattleTurn battleTurn)
        {
            var npcs = Singleton<BattleActorControl>.instance.GetNPCs();
            // Any NPC with hp above zero keeps the battle going. When every NPC is dead, or the
            // list is empty, the result is Right.
            for (int i = 0; i < npcs.Count; i++)
            {
                var actor = npcs[i];
                if (actor.VOBattleActor.hp > Fix64.Zero)
                {
                    return BattleResultType.None;
                }
            }
            return BattleResultType.Right;
        }
    }

    /// <summary>
    /// 战斗结束原因，当有任何特殊角色死亡
    /// </summary>
    class BattleOverWhySpecialActorDead: IBattleOverReason {
        public BattleResultType isBattleOver(BattleTurn battleTurn)
        {
            // It always reports None, so adding this rule never ends a battle.
            return BattleResultType.None;
        }
    }
    
    /// <summary>
    /// 控制战斗流程是否结束
    /// </summary>
    class BattleOverControl : Singleton<BattleOverControl>
    {
        public bool CheckBattleOver(List<IBattleOverReason> battleOverReasons, BattleTurn battleTurn) {
            var reason = BattleOverResult(battleOverReasons, battleTurn);
            // Next is treated as not over, so a pending right-side wave does not end the battle
            // here.
            return reason != BattleResultType.None && reason != BattleResultType.Next;
        }
        public BattleResultType BattleOverResult(List<IBattleOverReason> battleOverReasons, BattleTurn battleTurn)
        {
            var reason = BattleResultType.None;
            // A Left or Right result from any reason is returned at once; otherwise the result of
            // the last reason in the list is returned. An empty list gives None.
            for (int i = 0; i < battleOverReasons.Count; i++)
            {
                reason = battleOverReasons[i].isBattleOver(battleTurn);
                switch (reason)
                {
                    case BattleResultType.None:
                        break;
                    case BattleResultType.Next:
                        break;
                    case BattleResultType.Left:
                        return reason;
                    case BattleResultType.Right:
                        return reason;
                }
            }
            return reason;
        }
    }
}
