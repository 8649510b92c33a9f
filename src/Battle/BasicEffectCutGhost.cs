/*
 * When the buff holder dies to a known killer while the buff is active, adds config buff
 * paramss[0] with the killer as releaser and the holder as target. It then removes this buff from
 * the holder.
 */
namespace Battle
{
    class BasicEffectCutGhost : AbsBasicEffect
    {
        public override void OnAnyActorDie(VOSkill voSkill, IBattleActor releaser, IBattleActor target)
        {
            if (!buff.IsAffect())
            {
                return;
            }
            if (target != buff.Target)
            {
                return;
            }
            if (releaser == null)
            {
                return;
            }

            Singleton<BattleBuffsControl>.instance.AddBuff(paramss[0], releaser, target, true);
            //消除自身
            Singleton<BattleBuffsControl>.instance.RemoveBuff(target.BattleID, buff);
        }
    }
}
