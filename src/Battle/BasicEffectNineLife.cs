/*
 * Rewards the holder's critical skills while active. Each crit adds the next buff listed from
 * paramss[2] on, and later crits also add paramss[1].
 */
namespace Battle
{
    class BasicEffectNineLife : AbsBasicEffect
    {
        /// <summary>
        /// Next list index; it starts after the two settings and never resets. With paramss[0] = 3,
        /// crits at levels 2 and 3 add only list buffs, and from level 4 on paramss[1] joins each
        /// crit.
        /// </summary>
        private int CurrentLevel = 2;
        public override void OnAnyAfterSkill(VOSkill voSkill, CaculateHurtResult hurtResult, IBattleActor releaser, IBattleActor target)
        {
            if (releaser.BattleID != buff.Target.BattleID)
            {
                return;
            }
            if (!buff.IsAffect())
            {
                return;
            }
            if (!hurtResult.isCrit)
            {
                return;
            }

            if (CurrentLevel < paramss.Length)
            {
                Singleton<BattleBuffsControl>.instance.AddBuff(paramss[CurrentLevel], releaser, releaser);
            }
            if (CurrentLevel >= (paramss[0] + 1))
            {
                Singleton<BattleBuffsControl>.instance.AddBuff(paramss[1], releaser, releaser);
            }

            CurrentLevel++;
        }
    }
}
