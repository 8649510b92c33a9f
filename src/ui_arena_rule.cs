/*
 * Shows a non-full-screen rules panel whose close button steps back through the view stack.
 * Opening it also requests arena rank page 1 from ArenaProxy.
 */
using UnityEngine;
using UnityEngine.UI;

class ui_arena_rule : BaseUIPanel
{
    public static new void OpenPanel(System.Action<GameObject, System.Object> openedHandle = null, System.Object body = null)
    {
        string panelName = "ui_arena_rule";
        GlobalFunction.OpenPanel(panelName, new OpenPanelMsg { Depth = 0, IsFullScreen = false, ABName = panelName, PanelName = panelName, OpenedHandle = openedHandle, Body = body });
        Proxy<ArenaProxy>.Instance.c2s_get_arena_rank(1);
    }

    /// <summary>
    /// Gives the panel a background, keeps it in the view stack, and does not treat it as
    /// full-screen.
    /// </summary>
    public override void SetPanlAttribite()
    {
        PanelName = this.GetType().ToString();
        IsHaveBg = true;
        IsInStackAndFullScreen = false;
        IsInStack = true;
    }

    Button b_close;
    public override void AddComponentEvents()
    {
        Utility.SetButtonEvent(b_close, OnClickCloseBtn);
    }

    void OnClickCloseBtn()
    {
        Singleton<ViewControl>.instance.DoBack();
    }
}
