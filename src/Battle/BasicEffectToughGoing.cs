/*
 * Each time the buff's target is hurt while the buff is in effect, moves up one level, to at most
 * MAX_HURT_LEVEL. Each step adds the two buffs of the current level and removes the two of the
 * level before.
 */
namespace Battle
{
    /// <summary>
    /// 每次受到伤害时提升一级状态：加上本级的两个buff，并移除上一级的两个buff
    /// </summary>
    class BasicEffectToughGoing : AbsBasicEffect
    {
        private static readonly int MAX_HURT_LEVEL = 5;// 最大状态等级

        /// <summary>
        /// Starts at 0 for each instance and counts completed steps, so each applied buff tracks
        /// its own level.
        /// </summary>
        private int hurtLevel;
        public override void OnTargetHurt(VOSkill voSkill, IBattleActor releaser, IBattleActor target)
        {
            UnityEngine.Debug.LogWarningFormat("************ basic_effect_tough_going ********** :{0} level:{1}", target.BattleID, hurtLevel);
            if (hurtLevel >= MAX_HURT_LEVEL)
            {
                return;
            }
            if (!buff.IsAffect()) { return; }

            AddBuff(hurtLevel, target);
            RemBuff(hurtLevel, target);

            hurtLevel++;
        }

        /// <summary>
        /// Level n uses paramss[2n] and paramss[2n+1]: level 0 adds [0] and [1] and removes
        /// nothing, level 1 adds [2] and [3] and removes [0] and [1], and so on up to level 4
        /// adding [8] and [9], so paramss needs ten entries.
        /// </summary>
        private void AddBuff(int level, IBattleActor Target)
        {
            BattleBuffsControl.instance.AddBuff(paramss[level * 2], Target, Target);
            BattleBuffsControl.instance.AddBuff(paramss[level * 2 + 1], Target, Target);
        }

        private void RemBuff(int level, IBattleActor Target)
        {
            level--;
            if (level < 0)
            {
                return;
            }

            BattleBuffsControl.instance.RemoveBuffByCfgId(Target.BattleID, paramss[level * 2]);
            BattleBuffsControl.instance.RemoveBuffByCfgId(Target.BattleID, paramss[level * 2 + 1]);
        }
    }
}
