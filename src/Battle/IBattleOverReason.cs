namespace Battle
{
    interface IBattleOverReason
    {
        /// <summary>
        /// 返回空则战斗未结束主角死了 ，当前队列中没有成员了，BattleTurn.None
        /// </summary>
        /// <param name="battle"></param>
        /// <returns></returns>
        BattleResultType isBattleOver(BattleTurn battleTurn);
    }
}
