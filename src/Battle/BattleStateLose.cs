/*
 * Shows the defeat screen. Enter closes the battle box and the main and blood panels, clears the
 * UI and blood controls, shows the lose UI and waits for ui_battle_end to move to the Over state.
 * Exit removes the listener and hides the lose UI.
 */
using UnityEngine;

namespace Battle
{
  /// <summary>
  /// 战斗失败
  /// </summary>
  internal class BattleStateLose : AbsBattleState
  {
    public BattleStateLose()
    {

    }

    public override void Enter()
    {
      GlobalFunction.CloseShowBox1();
      GlobalFunction.ClosePanel(BattleConsts.UI_BATTLE_MAIN);
      GlobalFunction.ClosePanel(BattleConsts.UI_BATTLE_BLOOD);
      BattleUIControl.instance.Clear();
      BattleBloodControl.instance.Clear();
      ShowUI();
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

    /// <summary>
    /// Virtual, so a subclass can choose the state reached after defeat.
    /// </summary>
    protected virtual void GotoNextState()
    {
      BattleManager.instance.SwitchState(BattleStateTypes.Over);
    }

    private void ShowUI()
    {
      BattleManager.instance.battleLoadWinLoseUI.OnShowLoseUI();
    }

    private void HideUI()
    {
      BattleManager.instance.battleLoadWinLoseUI.OnHideLoseUI();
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
