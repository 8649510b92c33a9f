/*
 * At the end of any turn whose releaser is on the buff target's side, calls the buff's OnTurnStart
 * and then its OnTurnOver.
 */
namespace Battle
{
    /// <summary>
    /// 死了后本回合不可以被复活
    /// </summary>
    class BasicEffectReliveResist : AbsBasicEffect
    {
        public override void OnAnyTurnEnd(IBattleBuff buff, IBattleActor releaser)
        {
            if (releaser.VOBattleActor.side == buff.Target.VOBattleActor.side)
            {
                buff.OnTurnStart();
                buff.OnTurnOver();
            }
        }
    }
}
