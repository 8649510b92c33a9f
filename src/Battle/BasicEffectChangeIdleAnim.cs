/*
 * While applied, forces the target's idle animation to the one BattleHelper picks for paramss[0];
 * removal resets it to null.
 */
namespace Battle
{
    class BasicEffectChangeIdleAnim : AbsBasicEffect
    {

        public BasicEffectChangeIdleAnim() : base()
        {

        }

        public override void ApplyBuff(IBattleBuff buff)
        {
            buff.Target.VOBattleActor.forceIdelAnim = BattleHelper.GetIdleAnimation(paramss[0], buff.Target);
        }

        public override void OnDisApplyBuff(IBattleBuff buff)
        {
            buff.Target.VOBattleActor.forceIdelAnim = null;
        }
    }
}
