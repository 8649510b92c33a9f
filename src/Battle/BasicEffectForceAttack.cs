/*
 * After its skill applies, a passed paramss[0] random roll calls ForceAttack on the target; no
 * buff state is checked.
 */
namespace Battle
{
    class BasicEffectForceAttack : AbsBasicEffect
    {
        public override void OnAfterApplySkill(VOSkill voSkill, IBattleActor releaser, IBattleActor target, int targetCount, CaculateHurtResult result)
        {
            if (Singleton<BattleRandom>.instance.IsPassRandom(paramss[0]))
            {
                Singleton<BattleOrderControl>.instance.ForceAttack(target);
            }
        }
    }
}
