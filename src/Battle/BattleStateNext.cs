/*
 * Moves to the next right-side wave. After updating the order UI it waits 3000 BattleWait units,
 * advances hurts, actors, lights and UI to the next right round, and rebuilds the turn order. It
 * then returns to Welcome to play the new wave's entrance.
 */
namespace Battle
{
  /// <summary>
  /// 切换下一波回合
  /// </summary>
  internal class BattleStateNext : AbsBattleState
  {
    public BattleStateNext()
    {

    }

    public override void Enter()
    {
      BattleOrderControl.instance.UpdateUIOrder();
      BattleCoroutControl.instance.Start(NextRound());
    }

    private System.Collections.IEnumerator NextRound()
    {
      yield return new BattleWait(3000);
      BattleHurtsControl.instance.NextRightRound();
      BattleActorControl.instance.NextRightRound();
      BattleLightControl.instance.NextRightRound();
      BattleUIControl.instance.NextRightRound();
      BattleOrderControl.instance.InitActors();
      BattleManager.instance.SwitchState(BattleStateTypes.Welcome);
    }
  }
}
