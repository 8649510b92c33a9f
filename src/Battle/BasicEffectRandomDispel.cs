/*
 * At turn start, while its buff is in effect, removes one randomly chosen buff of effect type
 * paramss[0] from the buff's target, playing the extra visual first. Nothing happens when the
 * target has no such buff.
 */
using System.Collections.Generic;

namespace Battle
{
    /// <summary>
    /// 每回合开始，以buff类型3的方式，随机驱散自己n个buff（比如说，随机驱散自己1个减益。也可以给免疫情绪。）
    /// </summary>
    class BasicEffectRandomDispel : AbsBasicEffect
    {
        public override void OnTurnStart(IBattleBuff buff)
        {
            if (!buff.IsAffect())
            {
                return;
            }

            List<IBattleBuff> buffLis = BattleBuffsControl.instance.GetAllSameBuffEffectType(buff.Target.BattleID, paramss[0]);
            if (buffLis.Count <= 0)
            {
                return;
            }

            AffectEx(buff, buff.Target);

            IBattleBuff randomBuff = BattleRandom.instance.GetRandomList(buffLis);
            BattleBuffsControl.instance.RemoveBuff(buff.Target.BattleID, randomBuff);
        }
    }
}
