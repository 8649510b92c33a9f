/*
 * When an actor is hurt while the buff is in effect, calls ChangeLinghuo on that actor with
 * paramss[0].
 */
namespace Battle
{
     class BasicEffectUpsideDown : AbsBasicEffect
    {
        public override void OnTargetHurt(VOSkill voSkill, IBattleActor releaser, IBattleActor target)
        {
            if (buff.IsAffect())
            {
                BattleLinghControl.instance.ChangeLinghuo(target, paramss[0]);
            }
        }
    }
}
