/*
 * Shows the victory screen. Enter closes the battle box and the main and blood panels, clears the
 * UI and blood controls, plays Win on every alive left actor and shows the win UI after
 * WAIT_AFTER_BATTLE. It listens for ui_battle_end to move to Over; Exit removes the listener and
 * hides the win UI.
 */
using System.Collections;
using UnityEngine;

namespace Battle
{
  /// <summary>
  /// 战斗胜利
  /// </summary>
  internal class BattleStateWin : AbsBattleState
  {
    public BattleStateWin()
    {

    }

    public override void Enter()
    {
      GlobalFunction.CloseShowBox1();
      GlobalFunction.ClosePanel(BattleConsts.UI_BATTLE_MAIN);
      GlobalFunction.ClosePanel(BattleConsts.UI_BATTLE_BLOOD);
      BattleUIControl.instance.Clear();
      BattleBloodControl.instance.Clear();
      BattleCoroutControl.instance.Start(WinAnimate());
      NotificationCenter.instance.AddObserver(
        this
        , ENotificationIDs.ui_battle_end
        , OnUIBattleEnd
      );
    }

    private void OnUIBattleEnd(INotification noti)
    {
      Debug.Log("Battle Ended!");
      GotoNextState();
    }

    protected virtual void GotoNextState()
    {
      BattleManager.instance.SwitchState(BattleStateTypes.Over);
    }

    private void ShowUI()
    {
      BattleManager.instance.battleLoadWinLoseUI.OnShowWinUI();
    }

    private void HideUI()
    {
      BattleManager.instance.battleLoadWinLoseUI.OnHideWinUI();
    }

    private IEnumerator WinAnimate()
    {
      // Only actors still alive on the left play the win animation.
      var battleActors = BattleActorControl.instance.GetSideAliveActors(BattleSideType.Left);
      foreach (IBattleActor actor in battleActors)
      {
        actor.Win();
      }

      yield return new BattleWait(BattleConsts.WAIT_AFTER_BATTLE);    //结束战斗后离开场景的延迟时间
      // The win UI appears only after the delay, unlike the Lose state, which shows its UI at
      // once.
      ShowUI();
    }

    public override void Exit()
    {
      NotificationCenter.instance.RemoveObserver(this
        , ENotificationIDs.ui_battle_end
        , OnUIBattleEnd
      );
      HideUI();
    }

  }
}
