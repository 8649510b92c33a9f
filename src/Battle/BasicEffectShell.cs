/*
 * Absorbs attack and splash damage with a shield of paramss[1] percent of the buff releaser's max
 * HP, for at most paramss[0] hits. Each hit uses up one hit even when it is fully absorbed, and
 * the buff is removed when either the hits or the shield run out.
 */
namespace Battle
{
    class BasicEffectShell : AbsBasicEffect
    {
        protected Fix64 maxShellHp;
        protected int maxShellTimes;

        public override void ApplyBuff(IBattleBuff buff)
        {
            base.ApplyBuff(buff);
            maxShellTimes = paramss[0];
            Fix64 percent = new Fix64(paramss[1])/BattleFormula. rate_denominator;
            maxShellHp = buff.Releaser.VOBattleActor.hpMax* percent ;
        }

        public override Fix64 OnAttackHP(Fix64 willLostHP, IBattleActor releaser)
        {
            if (!buff.IsAffect()) { return willLostHP; }
            // Example: a shield of 300 against 500 incoming returns 200 and empties the shield;
            // against 100 incoming it returns 0 and leaves 200.
            if (willLostHP > maxShellHp)
            {
                willLostHP -= maxShellHp;
                maxShellHp = Fix64.Zero;
            }
            else
            {
                maxShellHp -= willLostHP;
                willLostHP = Fix64.Zero;
            }
            BattleUIControl.instance.ShowFontEffect(SkillUIEffect.Shell, buff.Target);

            maxShellTimes--;
            if (maxShellTimes <= 0 || maxShellHp <= Fix64.Zero)
            {
                BattleBuffsControl.instance.RemoveBuff(buff.Target.BattleID, buff);
            }
            return willLostHP;
        }

        public override Fix64 OnSputterHP(Fix64 willLostHP, IBattleActor releaser)
        {
            return OnAttackHP(willLostHP, releaser);
        }
    }
}
