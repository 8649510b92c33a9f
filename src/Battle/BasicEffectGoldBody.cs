/*
 * Adds buff paramss[1] once for every full paramss[0]/rate_denominator share of max HP the holder
 * has lost while active. Attack, splash and skill damage all count, and the damage itself passes
 * through unchanged.
 */
namespace Battle
{
    class BasicEffectGoldBody : AbsBasicEffect
    {
        private int addedCount;
        private Fix64 totalLoseHp = Fix64.Zero;

        public override Fix64 OnAttackHP(Fix64 willLostHP, IBattleActor releaser)
        {
            if (!buff.IsAffect())
            {
                return willLostHP;
            }
            totalLoseHp += willLostHP;
            Fix64 hpMax = buff.Target.VOBattleActor.hpMax;
            Fix64 passParam = (Fix64)paramss[0] / BattleFormula.rate_denominator;
            Fix64 distance = hpMax * passParam;
            // Example: a share of 0.1 of 1000 max HP gives a step of 100. Losses totalling 250 add
            // two buffs, and a further 60 (310 in total) adds a third.
            int willAddedBuffCount = (int)(totalLoseHp / distance);
            for (int i = addedCount; i < willAddedBuffCount; i++)
            {
                Singleton<BattleBuffsControl>.instance.AddBuff(paramss[1], buff.Target, buff.Target);
            }
            addedCount = willAddedBuffCount;
            return willLostHP;
        }

        public override Fix64 OnSputterHP(Fix64 willLostHP, IBattleActor releaser)
        {
            return OnAttackHP(willLostHP, releaser);
        }

        public override void OnSkillHP(Fix64 skillLostHp, IBattleActor releaser)
        {
            OnAttackHP(skillLostHp, releaser);
        }
    }
}
