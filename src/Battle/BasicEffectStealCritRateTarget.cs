/*
 * On apply, fixes a crit change worth paramss[1] over rate_denominator of the base plus
 * fixed-change crit of the buff's target (paramss[0] 0) or its releaser (any other value).
 * ChangeAmount returns zero while the buff is freezing.
 */
namespace Battle
{
    class BasicEffectStealCritRateTarget : AbsBasicEffect, IBasicEffectAttr
    {
        private Fix64 stealRate;
        private NetProtocal.e_attr_type attrType;
        public NetProtocal.e_attr_type AttrType { get { return attrType; } }
        public override void ApplyBuff(IBattleBuff buff)
        {
            base.ApplyBuff(buff);
            IBattleActor bufferTarget = paramss[0] == 0 ? buff.Target : buff.Releaser;
            Fix64 baseCritRate = bufferTarget.VOBattleActor.attribInfo.crit + BattleFormula.CaculateChangeAttFixed(bufferTarget, NetProtocal.e_attr_type.crit);
            // Computed once here, so later crit changes on that actor do not update the amount.
            stealRate = baseCritRate * Fix64.c(paramss[1]) / BattleFormula.rate_denominator;
            attrType = NetProtocal.e_attr_type.crit;
        }

        public Fix64 ChangeAmount()
        {
            if (buff.IsFreezing())
            {
                return Fix64.Zero;
            }
            return stealRate;
        }
    }
}
