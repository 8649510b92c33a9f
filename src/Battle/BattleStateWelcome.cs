/*
 * Plays the right side's entrance. Right actors are hidden first; after a 1700 wait for the
 * camera, the background layer is set and each actor is shown and plays Welcome. After 2000 more,
 * the Wait state follows. Exit stops the coroutine, so leaving early never runs a late
 * GotoNextState.
 */
using System.Collections;
using UnityEngine;

namespace Battle
{
  /// <summary>
  /// 战斗场景的角色出来动画
  /// </summary>
  internal class BattleStateWelcome : AbsBattleState
  {
    private Coroutine WelcomeCorotine;

    public BattleStateWelcome()
    {

    }

    public override void Enter()
    {
      WelcomeCorotine = BattleCoroutControl.instance.Start(ActorsWelcome());
    }

    protected virtual IEnumerator ActorsWelcome()
    {
      var actors_right = BattleActorControl.instance.GetSideActors(BattleSideType.Right);
      foreach (var actor in actors_right)
      {
        actor.Hide(false);
      }

      //wait for camera
      yield return new BattleWait(1700);
      SetBattleLayers();
      foreach (var actor in actors_right)
      {
        actor.Show(false);
        actor.Welcome();
      }

      yield return new BattleWait(2000);
      GotoNextState();
    }

    protected void SetBattleLayers()
    {
      BattleSceneControl.instance.SetOrginLayer(LayerType.BattleBg);
    }

    protected virtual void GotoNextState()
    {
      BattleManager.instance.SwitchState(BattleStateTypes.Wait);
    }

    public override void Exit()
    {
      BattleCoroutControl.instance.Stop(WelcomeCorotine);
      WelcomeCorotine = null;
    }
  }
}
