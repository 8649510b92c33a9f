/*
 * Base MonoBehaviour for UI panels. It registers panels with the NotificationCenter singleton,
 * places a loaded panel under the UI root with its Canvas and CanvasScaler set up, and offers
 * empty virtual hooks for subclasses to override. OnLoadFinish is the setup path and calls Reflush
 * last. OnDestroy removes the observers keyed to this panel, so overrides must call the base
 * version.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// 所有UI窗体的基类。
/// UI窗体有针对其独有特性的实现，和开放给UI管理器的接口。
/// 我只是按照grace框架来写的简化版
/// </summary>
class BaseUIPanel : MonoBehaviour
{
    /// <summary>
    /// These public flags are still serialized but hidden in the Inspector; nothing in this class
    /// reads them, so their meaning lies with the code that sets and reads them.
    /// </summary>
    [HideInInspector]
    public bool IsInStack;
    [HideInInspector]
    public bool IsHaveBg;
    [HideInInspector]
    public bool IsLoading;
    [HideInInspector]
    public bool IsBgClickClose = true;
    [HideInInspector]
    public bool IsInStackAndFullScreen = true;
    [HideInInspector]
    public PanelType mPanelType = PanelType.e_full;
    [HideInInspector]
    public CommonTopUIType ETopUIType;
    [HideInInspector]
    public Canvas m_rootcanvas;
    [HideInInspector]
    public int CommonBgType;
    [HideInInspector]
    public string PanelName
    {
        // OnClickBg closes the panel by this name; while it is null or empty, a background click
        // does nothing.
        get; set; // 先用这种标记方式
    }

    /// <summary>
    /// 新接口用以刷新已有窗口
    /// </summary>
    /// <param name="obj"></param>
    public virtual void OnRefreshPanel(System.Object obj)
    {

    }

    public virtual void AddComponentEvents()
    {

    }
    /// <summary>
    /// UI注册通知
    /// </summary>
    public virtual void RegNotifacationAndHandler()
    {

    }


    public int AddTimer()
    {
        return 0;
    }

    /// <summary>
    /// UI都自身指针注册到通知对象中
    /// </summary>
    /// <param name="id"></param>
    /// <param name="handle"></param>
    public void RegNotifacationAndHandler(ENotificationIDs id, Action<INotification> handle)
    {
        // The panel itself is the observer key, the same key that OnDestroy and the UnReg methods
        // pass to RemoveObserver.
        Singleton<NotificationCenter>.instance.AddObserver(this, id, handle);
    }

    /// <summary>
    /// 委托UI都可能中的一个引用对象注册到通知对象中
    /// </summary>
    /// <param name="target"></param>
    /// <param name="id"></param>
    /// <param name="handle"></param>
    /// <param name="obj"></param>
    public void RegNotifacationAndHandler(object target, ENotificationIDs id, Action<INotification> handle, object obj)
    {
        // Registers under the given target, not this panel, so the RemoveObserver(this) in
        // OnDestroy is not given this target.
        Singleton<NotificationCenter>.instance.AddObserver(target, id, handle, obj);
    }

    /// <summary>
    /// UI窗体销毁或者关闭的时候，要移除通知中心中的所有与之相关的通知
    /// </summary>
    public virtual void OnDestroy()
    {
        // Unity calls this when the GameObject is destroyed; an override that skips base.OnDestroy
        // leaves this removal undone.
        Singleton<NotificationCenter>.instance.RemoveObserver(this);
    }


    /// <summary>
    /// 移除通知
    /// </summary>
    /// <param name="id"></param>
    /// <param name="handle"></param>
    public void UnRegNotifacation(ENotificationIDs id, Action<INotification> handle)
    {
        Singleton<NotificationCenter>.instance.RemoveObserver(this, id, handle);
    }
    public void UnRegNotifaction(ENotificationIDs id)
    {
        Singleton<NotificationCenter>.instance.RemoveObserver(this, id);
    }


    /// <summary>
    /// 数据加载完毕统一在这里进行
    /// </summary>
    public virtual void OnLoadFinish(int layerorder)
    {
        // SetParent with one argument keeps the world position, so where the panel lands under the
        // UI root depends on where it was before.
        this.transform.SetParent(Main.GetUIRoot());

        m_rootcanvas = this.GetComponent<Canvas>();
        if (null != m_rootcanvas)
        {
            m_rootcanvas.renderMode = RenderMode.ScreenSpaceCamera;
            m_rootcanvas.worldCamera = Main.UIRootCamera();
            // For example, layerorder 5 gives sortingOrder 5, which draws above canvases with
            // lower orders in the same sorting layer.
            m_rootcanvas.sortingOrder = layerorder;
        }

        // Either component may be missing, and each block is skipped on its own.
        CanvasScaler m_csRoot = this.GetComponent<CanvasScaler>();
        if (null != m_csRoot)
        {
            m_csRoot.screenMatchMode = CanvasScaler.ScreenMatchMode.MatchWidthOrHeight;
            m_csRoot.matchWidthOrHeight = Main.Instance.screenMatch;
        }

        // Called last so that overrides see the final parent, camera and scale settings.
        Reflush();
    }



    /// <summary>
    /// 窗体之中要刷新，当需要窗体打开时候刷新窗口中的内容是比较常用的方法
    /// </summary>
    public virtual void Reflush()
    {

    }




    /// <summary>
    /// 重新显示窗口时候调用
    /// </summary>
    public virtual void OnRestoreUI()
    {

    }

    /// <summary>
    /// 隐藏界面，暂时不把窗口移出显示区域
    /// </summary>
    public virtual void RemoveOutScreen()
    {
        // Deactivating the GameObject also stops coroutines running on this panel's components,
        // and MoveInScreen only reactivates it without restarting them.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 打开界面，把窗口移入显示区域
    /// </summary>
    public virtual void MoveInScreen()
    {
        gameObject.SetActive(true);
    }

    public virtual void SetPanlAttribite()
    {

    }

    /// <summary>
    /// 数据重置接口需要在反序列化创建或反序列化本身时固定调用
    /// </summary>
    public virtual void ResetData(System.Object obj)
    {
    }

    public virtual void OnClickBg()
    {
        if (string.IsNullOrEmpty(PanelName))
            return;

        GlobalFunction.ClosePanel(PanelName);
    }

    /// <summary>
    /// 窗体自身设置 是否允许ui关闭
    /// </summary>
    public virtual bool GetCanClose()
    {
        return true;
    }

    public virtual void OnSetActiveFalse()
    {
    }

}
