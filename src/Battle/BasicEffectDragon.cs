/*
 * Swaps buffs with the holder's turn. Outside its turn the holder carries config buff paramss[2];
 * during its turn it carries paramss[0] and paramss[1] instead.
 */
namespace Battle
{
    class BasicEffectDragon : AbsBasicEffect
    {
        /// <summary>
        /// Adds paramss[2] on application, so the off-turn buff is present before the first turn
        /// start removes it.
        /// </summary>
        public override void ApplyBuff(IBattleBuff buff)
        {
            base.ApplyBuff(buff);
            Singleton<BattleBuffsControl>.instance.AddBuff(paramss[2], buff.Target, buff.Target);
        }

        public override void OnTurnStart(IBattleBuff buff)
        {
            if (!buff.IsAffect())
            {
                return;
            }
            Singleton<BattleBuffsControl>.instance.RemoveBuffByCfgId(buff.Target.BattleID, paramss[2]);
            Singleton<BattleBuffsControl>.instance.AddBuff(paramss[0], buff.Target, buff.Target);
            Singleton<BattleBuffsControl>.instance.AddBuff(paramss[1], buff.Target, buff.Target);
        }

        /// <summary>
        /// Mirror of OnTurnStart. Both methods skip while the buff is not in effect, so whichever
        /// buffs are present at that moment stay.
        /// </summary>
        public override void OnTurnEnd(IBattleBuff buff)
        {
            if (!buff.IsAffect())
            {
                return;
            }
            Singleton<BattleBuffsControl>.instance.RemoveBuffByCfgId(buff.Target.BattleID, paramss[0]);
            Singleton<BattleBuffsControl>.instance.RemoveBuffByCfgId(buff.Target.BattleID, paramss[1]);
            Singleton<BattleBuffsControl>.instance.AddBuff(paramss[2], buff.Target, buff.Target);
        }
    }
}
