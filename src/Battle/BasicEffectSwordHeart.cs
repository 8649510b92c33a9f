/*
 * On apply, adds buffs paramss[0] to paramss[3] to the buff's target with the target as source, in
 * that order, so paramss needs at least four entries.
 */
namespace Battle
{
    /// <summary>
    /// 剑心：施加时给自己加上参数1~参数4编号的buff
    /// </summary>
    class BasicEffectSwordHeart : AbsBasicEffect
    {
        public override void ApplyBuff(IBattleBuff buff)
        {
            base.ApplyBuff(buff);
            BattleBuffsControl.instance.AddBuff(paramss[0], buff.Target, buff.Target);
            BattleBuffsControl.instance.AddBuff(paramss[1], buff.Target, buff.Target);
            BattleBuffsControl.instance.AddBuff(paramss[2], buff.Target, buff.Target);
            BattleBuffsControl.instance.AddBuff(paramss[3], buff.Target, buff.Target);
        }
    }
}
