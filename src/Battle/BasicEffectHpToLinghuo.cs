/*
 * After its skill applies and the paramss[0] roll passes, the releaser pays
 * paramss[1]/rate_denominator of its current HP, truncated to int. For the Left side, linghuo
 * changes by paramss[2].
 */
namespace Battle
{
    class BasicEffectHpToLinghuo : AbsBasicEffect
    {
        public override void OnAfterApplySkill(VOSkill voSkill, IBattleActor releaser, IBattleActor target, int targetCount, CaculateHurtResult result)
        {
            int rate = paramss[0];
            if (Singleton<BattleRandom>.instance.IsPassRandom(rate))
            {
                int newRate = paramss[1];
                Fix64 hps = releaser.VOBattleActor.hp * (Fix64)newRate / BattleFormula.rate_denominator;
                releaser.VOBattleActor.hp -= (int)hps;
                if (releaser.VOBattleActor.side == BattleSideType.Left)
                {
                    // Right-side releasers still lose HP but gain no linghuo.
                    Singleton<BattleLinghControl>.instance.ChangeLinghuo(paramss[2]);
                }
                Singleton<BattleEffecControl>.instance.TextBloodToTarget(releaser, (int)hps);
            }
        }
    }
}
