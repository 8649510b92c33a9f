/*
 * On application, switches the holder into the NearDeath actor state.
 */
namespace Battle
{
    class BasicEffectNearDeath : AbsBasicEffect
    {
        public override void ApplyBuff(IBattleBuff buff)
        {
            base.ApplyBuff(buff);
            buff.Target.SwitchState(ActorStateType.NearDeath);
        }
    }
}
