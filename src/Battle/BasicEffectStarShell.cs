/*
 * When OnTurnEnd runs with the buff in effect, plays the extra visual and adds buff paramss[0] to
 * the target from itself.
 */
namespace Battle
{
    /// <summary>
    /// 包裹流星碎片的护盾（参数1：buff编号）。回合结束时：给自己加上参数1编号的buff。
    /// </summary>
    class BasicEffectStarShell : AbsBasicEffect
    {
        public override void OnTurnEnd(IBattleBuff buff)
        {
            if (buff.IsAffect())
            {
                AffectEx(buff, buff.Target);
                BattleBuffsControl.instance.AddBuff(paramss[0], buff.Target, buff.Target);
            }
        }
    }
}
