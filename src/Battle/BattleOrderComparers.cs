/*
 * Three comparers order battle actors for sorting. One gives the release order for turns, one
 * ranks actors by attack for random targeting, and one puts summoned partners ahead of all other
 * actors. Each reads only the actors' VOBattleActor values and never changes them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;


namespace Battle{
    // 行动顺序排序
    class OrderReleaseActors: IComparer<IBattleActor>
    {
        /// <summary>
        /// Sorts ascending: negative puts actor1 first. A force-attack actor sorts before any
        /// other, in either argument position.
        /// </summary>
        public int Compare(IBattleActor actor1, IBattleActor actor2){
            var voActor1 = actor1.VOBattleActor;
            var voActor2 = actor2.VOBattleActor;
            // When both actors have forceAttack and different ids, this branch answers first, so
            // actor1 is placed ahead.
            if (voActor1.forceAttack)
            {
                if (voActor1.battleId == voActor2.battleId)
                {
                    return 0;
                }
                else
                {
                    UnityEngine.Debug.LogError("Force Attack -------------------BID: " + voActor1.battleId);
                    return -1;
                }
            }
            if (voActor2.forceAttack)
            {
                if (voActor1.battleId == voActor2.battleId)
                {
                    return 0;
                }
                else
                {
                    UnityEngine.Debug.LogError("Force Attack -------------------BID: " + voActor2.battleId);
                    return 1;
                }
            }            
			// Lower restTime goes first, then higher speed, then higher battleId. Example:
			// restTime 3 against 5 returns -1, so actor1 leads; with equal restTime, speed 8
			// against 10 returns 1, so actor2 leads.
			if(voActor1.restTime == voActor2.restTime)
			{
				if(voActor1.speed == voActor2.speed)
				{
					if (voActor1.battleId == voActor2.battleId)
					{
						return 0;
					}
					return voActor1.battleId < voActor2.battleId ? 1 : -1;
				}
				return voActor1.speed < voActor2.speed ? 1 : -1;
			}
			return voActor1.restTime > voActor2.restTime ? 1 : -1;
        }
    }

    // 随机选择的时候,攻击排序
    class OrderAtkActors: IComparer<IBattleActor>
    {
        /// <summary>
        /// Higher atk first, then higher speed, then lower battleId. It returns 0 only for
        /// the same actor compared with itself.
        /// </summary>
        public int Compare(IBattleActor ba1, IBattleActor ba2){
            var voActor1 = ba1.VOBattleActor;
            var voActor2 = ba2.VOBattleActor;
            if (voActor1.atk == voActor2.atk)
            {
                if (voActor1.speed == voActor2.speed)
                {
                    return voActor1.battleId == voActor2.battleId ? 0 : (voActor1.battleId > voActor2.battleId ? 1 : -1);
                }
                return voActor1.speed > voActor2.speed ? -1 : 1;
            }
            // Example: atk 120 against 90 returns -1, so ba1 sorts ahead; with equal atk and
            // speed, battleId 4 against 2 returns 1, so ba2 sorts ahead.
            return voActor1.atk > voActor2.atk ? -1 : 1;
        }
    }

    // 召唤小伙伴攻击排序
    class OrderAtkPartner: IComparer<IBattleActor>
    {
        public int Compare(IBattleActor ba1, IBattleActor ba2)
        {
            var voActor1 = ba1.VOBattleActor;
            var voActor2 = ba2.VOBattleActor;
            // Partners sort ahead of every non-partner. Among partners the lower speed comes
            // first, then the lower battleId. Any non-partner ba1 returns 1 unless it is the same
            // VOBattleActor object as ba2.
            if (voActor1.battleActorInfo.actorType == BattleActorType.Partner)
            {
                if (voActor1.battleActorInfo.actorType == voActor2.battleActorInfo.actorType)
                {
                    // This is reference equality on the VOBattleActor objects, so only the same
                    // actor yields 0, not two actors with equal values.
                    if (voActor1 == voActor2)
                    {
                        return 0;
                    }
                    if (voActor1.speed == voActor2.speed)
                    {
                        return voActor1.battleId > voActor2.battleId ? 1 : -1;
                    }
                    return voActor1.speed > voActor2.speed ? 1 : -1;
                }
                return -1;
            }
            else
            {
                if (voActor1 == voActor2)
                {
                    return 0;
                }
                return 1;
            }
        }
    }
}
