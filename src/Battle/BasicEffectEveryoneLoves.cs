/*
 * When an actor is hurt by someone from a side other than the holder's, and the buff is active,
 * the attacker places buff paramss[0] on each actor. The actors are those GetSideAliveActorsEx
 * returns for the hurt actor's side and the hurt actor.
 */
using System.Collections.Generic;

namespace Battle
{
    class BasicEffectEveryoneLoves : AbsBasicEffect
    {
        public override void OnTargetHurt(VOSkill voSkill, IBattleActor releaser, IBattleActor target)
        {
            if (releaser.VOBattleActor.side == buff.Target.VOBattleActor.side)
            {
                return;
            }
            if (!buff.IsAffect())
            {
                return;
            }
            List<IBattleActor> sideTargets = Singleton<BattleActorControl>.instance.GetSideAliveActorsEx(target.VOBattleActor.side, target);
            for (int i = 0; i < sideTargets.Count; i++)
            {
                Singleton<BattleBuffsControl>.instance.AddBuff(paramss[0], releaser, sideTargets[i]);
            }
        }
    }
}
