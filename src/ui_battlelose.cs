/*
 * Registers as a stacked, full-screen panel under its own type name; tapping the hot area closes
 * the panel by that same name, then sends the battle-end notification.
 */
using UnityEngine.UI;

class ui_battlelose : BaseUIPanel
{
    // hot area
    Button b_hotArea = null;

    public override void AddComponentEvents()
    {
        Utility.AddButtonEvent(b_hotArea, OnExitBtnClicked);
    }

    public override void SetPanlAttribite()
    {
        PanelName = this.GetType().ToString();
        IsInStackAndFullScreen = true;
        IsInStack = true;
    }

    // 失败后的退出按钮
    private void OnExitBtnClicked()
    {
        //关闭胜败界面
        GlobalFunction.ClosePanel("ui_battlelose");
        //发送战斗界面关闭消息
        GlobalFunction.SendNotification(ENotificationIDs.ui_battle_end, null);
    }
}
