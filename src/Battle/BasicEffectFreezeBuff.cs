/*
 * After its skill applies and the paramss[0] roll passes, freezes each listed buff ID on the
 * target for paramss[1] turns.
 */
namespace Battle
{
    class BasicEffectFreezeBuff : AbsBasicEffect
    {
        //概率，冻结回合数， BuffId
        public override void OnAfterApplySkill(VOSkill voSkill, IBattleActor releaser, IBattleActor target, int targetCount, CaculateHurtResult result)
        {
            if (Singleton<BattleRandom>.instance.IsPassRandom(paramss[0]))
            {
                // Every entry from index 2 to the end is a buff ID. With only two entries, nothing
                // is frozen.
                for (int i = 2; i < paramss.Length; i++)
                {
                    Singleton<BattleBuffsControl>.instance.FreezeBuff(target.BattleID, paramss[i], paramss[1]);
                }
            }
        }
    }
}
