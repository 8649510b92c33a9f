/*
 * Revives the buff's target right after that target dies, to paramss[0] percent of its own max HP,
 * at most paramss[1] times per actor. Counts live in a static dictionary keyed by battle id,
 * shared by all instances until Clear runs. A relive-resist buff blocks the revival without using
 * up a count.
 */
using System.Collections.Generic;

namespace Battle
{
    /// <summary>
    /// 角色死亡后立刻复活，复活到指定血量百分比（参数1）。 参数2：角色在这场战斗中可以自动复活的次数。
    /// </summary>
    class BasicEffectReborn : AbsBasicEffect
    {
        private readonly static Dictionary<int, int> rebornTimes = new Dictionary<int, int>();
        public static void Clear() { rebornTimes.Clear(); }

        /// <summary>
        /// A count is stored only when it succeeds: with maxTimes 2, deaths one and two return true
        /// (0→1, 1→2) and the third returns false.
        /// </summary>
        private static bool CanReborn(IBattleActor target, int maxTimes)
        {
            int times;
            rebornTimes.TryGetValue(target.BattleID, out times);
            if (maxTimes > times)
            {
                rebornTimes[target.BattleID] = ++times;
                return true;
            }
            return false;
        }

        public override void OnAnyActorDie(VOSkill voSkill, IBattleActor releaser, IBattleActor target)
        {
            if (target != buff.Target) { return; }
            if (!buff.IsAffect()) { return; }
            if (BattleBuffsControl.instance.HasAnyBasicEffectBuff(target.BattleID, BasicEffectType.ReliveResist))
            {
                BattleUIControl.instance.ShowFontEffect(SkillUIEffect.CantReborn, target);
                return; }

            int rebornTimeLimit = paramss[1];
            if (!CanReborn(target, rebornTimeLimit)) {
                return;
            }
            AffectEx(buff, buff.Target);
            // The target is passed as both releaser and target, so the HP comes from its own max
            // HP.
            Relive(paramss[0], target, target);
        }
    }

}
