/*
 * Describes a request to open a UI panel: the bundle and prefab to load, full-screen and
 * background options, whether it goes on a stack, a depth, and a callback that receives the opened
 * object together with the body.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 打开界面消息
/// </summary>
public class OpenPanelMsg {

    public string ABName { get; set; }
    public string PanelName { get; set; }
    public bool IsFullScreen = true;
    public int BgType = 0;
    /// <summary> 是否添加背景 </summary>
    public bool IsHaveRayCastBg;
    public bool IsBgClickClose = true;
    //是否需要入栈
    public bool IsInStack = false;
    public Action<GameObject, object> OpenedHandle { get; set; }

    public object Body { get; set; }
    public int Depth { get; set; }

    /// <summary>
    /// Sets Depth to 0 and leaves the background and stack fields at their initial values.
    /// </summary>
    public OpenPanelMsg(string abname, string panelname, bool isfullscreen, Action<GameObject, object> openedhandle, object body) {
        Depth = 0;
        IsFullScreen = isfullscreen;
        ABName = abname;
        PanelName = panelname;
        OpenedHandle = openedhandle;
        Body = body;
    }

    /// <param name="panelname">界面Prefab名称</param>
    /// <param name="isfullscreen">是否全屏</param>
    /// <param name="OpenedHandle">界面打开回调</param>
    /// <param name="body">参数</param>
    public OpenPanelMsg(string panelname, bool isfullscreen = true, Action<GameObject, object> OpenedHandle = null, object body = null) : this(panelname, panelname, isfullscreen, OpenedHandle, body) { }

    /// <summary>
    /// Empty form for object initializers; ABName and PanelName stay null.
    /// </summary>
    public OpenPanelMsg() { }
}
