namespace FENVEFEN
{
    /// <summary>
    /// 子任务类型
    /// </summary>
    public enum SubTaskType
    {
        /// <summary>
        /// Numbering starts at 1; reserve (4) is held without a behaviour.
        /// </summary>
        storyEnd = 1,   //剧情结束
        obtainGoods = 2, //获得道具
        killMonster = 3, //击杀怪物
        reserve = 4,    //保留
        miniGame = 5,   //小游戏
        QA = 6,          //问答
        winBattle = 7,  //战斗胜利
    }

}
