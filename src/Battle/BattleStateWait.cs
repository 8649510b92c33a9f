/*
 * Shows the pre-fight waiting screen and leads into WelcomeNPC. On first entry it opens the blood
 * and main panels and resets the UI. It then starts at once when isSkipWait is set and the check
 * passes; otherwise it opens the waiting panel and listens for start and formation requests. Later
 * entries in the same battle go straight to WelcomeNPC until Clear resets the flag.
 */
namespace Battle
{
  /// <summary>
  /// 战斗选择界面
  /// 武器选择界面
  /// API: start_battle
  /// API: enter_embattle
  /// </summary>
  internal class BattleStateWait : AbsBattleState
  {
    /// <summary>
    /// True after the first Enter of a battle; reset only in Clear.
    /// </summary>
    private bool entered;
    public BattleStateWait()
    {

    }

    public override void Enter()
    {
      if (entered)
      {
        PlayBattle();
        return;
      }
      entered = true;
      GlobalFunction.OpenPanel(BattleConsts.UI_BATTLE_BLOOD);
      GlobalFunction.OpenPanel(BattleConsts.UI_BATTLE_MAIN);

      BattleUIControl.instance.Reset();
      BattleUIControl.instance.ShowBattleMain(false);
      if (BattleManager.instance.BattleInfo.isSkipWait
        && BattleInfoCheckControl.instance.CheckBeforeStartBattle())
      {
        PlayBattle();
      }
      else
      {
        GlobalFunction.OpenPanel(BattleConsts.UI_BATTLE_WAIT);
        NotificationCenter.instance.AddObserver(
          this
          , ENotificationIDs.ui_battle_start
          , OnUIBattleStart
        );
        NotificationCenter.instance.AddObserver(
          this
          , ENotificationIDs.ui_battle_embattle
          , OnUIEnbattle
        );
      }
    }

    private void OnUIEnbattle(INotification noti)
    {
      // A formation request leaves for the Embattle state, which itself ends in WelcomeNPC.
      BattleManager.instance.SwitchState(BattleStateTypes.Embattle);
    }

    private void OnUIBattleStart(INotification noti)
    {
      // Start is ignored while the pre-battle check fails, so the waiting panel stays open.
      if (BattleInfoCheckControl.instance.CheckBeforeStartBattle())
        PlayBattle();
    }

    private void PlayBattle()
    {
      BattleManager.instance.SwitchState(BattleStateTypes.WelcomeNPC);
    }

    public override void Exit()
    {
      BattleUIControl.instance.ShowBloodUI(false);
      GlobalFunction.ClosePanel(BattleConsts.UI_BATTLE_WAIT);
      NotificationCenter.instance.RemoveObserver(
        this
        , ENotificationIDs.ui_battle_start
        , OnUIBattleStart
      );
      NotificationCenter.instance.RemoveObserver(
        this
        , ENotificationIDs.ui_battle_embattle
        , OnUIEnbattle
      );
    }

    public override void Clear()
    {
      entered = false;
    }

  }
}
