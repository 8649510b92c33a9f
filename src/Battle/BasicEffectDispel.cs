/*
 * Before its skill applies, rolls paramss[0]. On success it strips from the target the buffs of
 * buff type paramss[1] for each effect type listed from paramss[2] on.
 */
namespace Battle
{
    class BasicEffectDispel : AbsBasicEffect
    {
        public override void OnBeforApplySkill(VOSkill voSkill, IBattleActor releaser, IBattleActor target, int targetCount)
        {
            int rate = paramss[0];
            if (Singleton<BattleRandom>.instance.IsPassRandom(rate))
            {
                int buffType = paramss[1];
                for (int i = 2; i < paramss.Length; i++)
                {
                    int effectType = paramss[i];
                    Singleton<BattleBuffsControl>.instance.RemoveBuffByType(target.BattleID, effectType, buffType);
                }
            }
        }
    }
}
