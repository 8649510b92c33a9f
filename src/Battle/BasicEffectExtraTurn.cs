/*
 * At turn end, while the buff is active, runs AffectEx and then ForceAttack for the buff holder.
 */
namespace Battle
{
    class BasicEffectExtraTurn : AbsBasicEffect
    {
        public override void OnTurnEnd(IBattleBuff buff)
        {
            if (!buff.IsAffect())
            {
                return;
            }

            AffectEx(buff, buff.Target);
            Singleton<BattleOrderControl>.instance.ForceAttack(buff.Target);
        }
    }
}
