/*
 * Makes the target animate even when it is not rendered by switching culling to AlwaysAnimate. At
 * the end of any turn it restores BasedOnRenderers, the setting ResetView uses, and removes
 * itself.
 */
namespace Battle
{
    class BasicEffectOutsideScreenBack : AbsBasicEffect
    {
        public BasicEffectOutsideScreenBack()
        {
        }

        public override void ApplyBuff(IBattleBuff buff)
        {
            base.ApplyBuff(buff);
            buff.Target.animation.cullingType = UnityEngine.AnimationCullingType.AlwaysAnimate;
        }

        public override void OnAnyTurnEnd(IBattleBuff buff, IBattleActor releaser)
        {
            buff.Target.animation.cullingType = UnityEngine.AnimationCullingType.BasedOnRenderers;
            Singleton<BattleBuffsControl>.instance.RemoveBuff(buff.Target.BattleID, buff);
        }

        /// <summary>
        /// Also restores culling here, so removal by any other path leaves the default setting.
        /// </summary>
        public override void OnDisApplyBuff(IBattleBuff buff)
        {
            buff.Target.animation.cullingType = UnityEngine.AnimationCullingType.BasedOnRenderers;
            base.OnDisApplyBuff(buff);
        }

    }
}
