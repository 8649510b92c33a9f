/*
 * Destroys the loader that the Init state stored in BattleManager.LoaderCurrent.
 */
namespace Battle
{
  /// <summary>
  /// 离线战斗
  /// </summary>
  internal class BattleStateOffline : AbsBattleState
  {
    public BattleStateOffline()
    {

    }

    public override void Enter()
    {
      BattleManager.instance.LoaderCurrent.destroy();
    }
  }
}
