/*
 * Heals the target by the int part of CaculateFinalHeal and reports it as a negative lostHp; for
 * example, a heal of 120 gives -120.
 */
namespace Battle
{ 
    class BasicEffectHeal : AbsBasicEffect
    {
        public override CaculateHurtResult ApplySkill(VOSkill voSkill, IBattleActor releaser, IBattleActor target, int targetCount, int hurt_duration)
        {
            Fix64 hpAdd = BattleFormula.CaculateFinalHeal(releaser, target, paramss);
            target.VOBattleActor.hp += (int)hpAdd;
            return new CaculateHurtResult { lostHp = -hpAdd };
        }
    }
}
