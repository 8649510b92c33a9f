/*
 * When the buff holder kills an actor from the other side while the buff is active, runs AffectEx
 * and calls ForceAttack for the holder. Deaths with no killer are ignored.
 */
namespace Battle
{ 
    class BasicEffectGhostRaper : AbsBasicEffect
    {
        public override void OnAnyActorDie(VOSkill voSkill, IBattleActor releaser, IBattleActor dieTarget)
        {
            if (releaser == null)
            {
                return;
            }
            if (!buff.IsAffect())
            {
                return;
            }
            if (releaser.BattleID == buff.Target.BattleID)
            {
                if (dieTarget.VOBattleActor.side == releaser.VOBattleActor.side)
                {
                    return;
                }
                AffectEx(buff, buff.Target);
                Singleton<BattleOrderControl>.instance.ForceAttack(buff.Target);
            }
        }
    }
}
