/*
 * Turns mini game events into UI notifications. Init subscribes to the open-main notification,
 * whose handler opens the ui_mini_game panel; most other methods only broadcast a notification.
 * Win and Lose store the level id and a result flag (1 for a win, 0 for a loss) in t_msg and
 * subscribe to unload-finish. The settlement notification carrying t_msg therefore goes out only
 * after unloading finishes, and the handler then unsubscribes.
 */
using Assets.Game.Proxy.MainMenu;
using UnityEngine;

class MiniGameProxy : Proxy<MiniGameProxy>
{
    public override void Init()
    {
        Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.ui_mini_game__open_main, OnOpenMainUI);
    }

    //界面类-------
    public void OpenMiniGameUI()
    {
        GlobalFunction.SendNotification(ENotificationIDs.ui_mini_game__open_main);
    }

    public void ShowTarget()
    {
        GlobalFunction.SendNotification(ENotificationIDs.ui_mini_game__show_target);
    }

    public void HideTarget()
    {
        GlobalFunction.SendNotification(ENotificationIDs.ui_mini_game__hide_target);
    }

    public void UpdateTime()
    {
        // The remaining time is truncated to whole seconds before it is sent.
        GlobalFunction.SendNotification(ENotificationIDs.ui_mini_game__update_time, (int)Game.MiniGame.MiniGameManager.GetInstance.TimeRemainSec);
    }

    public void Win()
    {
        GlobalFunction.SendNotification(ENotificationIDs.ui_mini_game__win);

        // The subscription is tied to this result, and OnUnloadFinish removes it after one use.
        Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.ui_mini_game__unload_finish, OnUnloadFinish);

        /// 记录结算数据并发送消息
        t_msg = new int[2];
        t_msg[0] = Game.MiniGame.MiniGameManager.GetInstance.MiniGameLevelId;
        t_msg[1] = 1;
    }

    public void Lose()
    {
        GlobalFunction.SendNotification(ENotificationIDs.ui_mini_game__lose);

        Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.ui_mini_game__unload_finish, OnUnloadFinish);

        /// 记录结算数据并发送消息
        t_msg = new int[2];
        t_msg[0] = Game.MiniGame.MiniGameManager.GetInstance.MiniGameLevelId;
        t_msg[1] = 0;
    }

    private int[] t_msg;
    private void OnUnloadFinish(INotification noti)
    {
        // Because the handler unsubscribes first, a later unload-finish with no new Win or Lose
        // does not send settlement again.
        Singleton<NotificationCenter>.instance.RemoveObserver(this, ENotificationIDs.ui_mini_game__unload_finish, OnUnloadFinish);
        GlobalFunction.SendNotification(ENotificationIDs.ui_mini_game__settlement, t_msg);
    }


    //界面类-------


    private void OnOpenMainUI(INotification p_notification)
    {
        GlobalFunction.OpenPanel("ui_mini_game");
    }
}
