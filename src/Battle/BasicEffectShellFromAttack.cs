/*
 * Sizes the inherited shield at paramss[1] percent of the releaser's calculated attack instead of
 * its max HP.
 */
namespace Battle
{
    class BasicEffectShellFromAttack : BasicEffectShell
    {
        public override void ApplyBuff(IBattleBuff buff)
        {
            base.ApplyBuff(buff);
            Fix64 percent = new Fix64(paramss[1])/BattleFormula. rate_denominator;
            Fix64 att = BattleFormula.CaculateReleaserAtt(buff.Releaser);
            maxShellTimes = paramss[0];
            maxShellHp = att * percent;
        }
    }
}
