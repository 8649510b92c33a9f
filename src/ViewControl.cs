/*
 * Singleton that opens and closes UI panels in answer to OPEN_PANEL and CLOSE_PANEL notifications.
 * Init subscribes to these after creating the collections, so it must run first. A request for a
 * new panel is parked in m_openingpanel while its prefab loads; LoadPanelFinish then binds the
 * panel class, configures it and moves it into m_openedPanel. A close that arrives during loading
 * is queued in m_delingPanel and applied when the prefab arrives. Panels flagged IsInStack are
 * kept on m_stack_ui, where full-screen ones hide main panels or the panel below and closing
 * reveals them; DoBgCheck picks the shared background from the topmost active stacked panel.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;

internal class ViewControl : Singleton<ViewControl>
{
    /// <summary>
    /// Requests whose prefab is still loading, by panel name; an entry lives from OpenPanel until
    /// LoadPanelFinish or LoadPanelError removes it.
    /// </summary>
    private Dictionary<string, OpenPanelMsg> m_openingpanel;

    private Dictionary<string, BaseUIPanel> m_openedPanel;

    /// <summary>
    /// Names closed while still loading; LoadPanelFinish destroys such a prefab instead of
    /// registering it.
    /// </summary>
    private HashSet<string> m_delingPanel;

    /// <summary>
    /// Parallel to m_restore_ui_state_list: index i in both lists refers to the same panel name, so
    /// both lists are added to and cleared together.
    /// </summary>
    private List<string> m_restore_ui_list = new List<string>();

    private List<bool> m_restore_ui_state_list = new List<bool>();

    /// <summary>
    /// Stacked panels with the newest on top; enumeration runs from top to bottom, which DoBgCheck
    /// and UIStackOnCloseUI rely on.
    /// </summary>
    private Stack<BaseUIPanel> m_stack_ui;

    /// <summary>
    /// Active state of each panel at HideAllUI time, replayed by ShowAllUI.
    /// </summary>
    private Dictionary<BaseUIPanel, bool> m_show_hide_ui;


    /// <summary>
    /// Raised on every OpenPanel that is not a repeat of an in-flight load, including reopening an
    /// already open panel. It is lowered only when a cancelled or failed load held the latest
    /// depth.
    /// </summary>
    private ushort m_paneldepth;

    public ushort PanelDepth
    {
        get
        {
            return m_paneldepth;
        }

        set
        {
            m_paneldepth = value;
        }
    }

    private short m_fulluiopening;

    /// <summary>
    /// E_Common_1 while a panel of that type has opened the shared top bar; reset to E_None when
    /// such a panel closes.
    /// </summary>
    public CommonTopUIType m_cur_top_ui_type;
    private Vector2 m_click_screen_pos;

    public void Init()
    {
        m_delingPanel = new HashSet<string>();

        m_openingpanel = new Dictionary<string, OpenPanelMsg>(6);

        m_openedPanel = new Dictionary<string, BaseUIPanel>(32);

        m_stack_ui = new Stack<BaseUIPanel>();

        m_show_hide_ui = new Dictionary<BaseUIPanel, bool>();

        m_click_screen_pos = Vector2.zero;

        NotificationCenter.instance.AddObserver(this, ENotificationIDs.OPEN_PANEL, new Action<INotification>(OpenPanel), null);

        NotificationCenter.instance.AddObserver(this, ENotificationIDs.CLOSE_PANEL, new Action<INotification>(ClosePanel), null);
    }

    public int GetOpeningPanelNum()
    {
        return m_openingpanel.Count;
    }

    #region Close Panel
    /// <summary>
    /// 关闭面板事件
    /// </summary>
    /// <param name="noti"></param>
    public void ClosePanel(INotification noti)
    {
        string panelName = noti.Body as string;

        // A close for a panel that is still loading is only recorded and nothing is destroyed now.
        // A name that is neither loading nor open changes nothing but the background check.
        if (m_openingpanel.ContainsKey(panelName) == true)
        {
            m_delingPanel.Add(panelName);
        }
        else
        {
            BaseUIPanel panel = null;

            if (m_openedPanel.TryGetValue(panelName, out panel) == true)
            {
                // The closing panel's music is stopped first, so music that the panel below it
                // starts again keeps playing.
                DoUICloseLogic(panel);

                // The stack is updated before IsHaveFullScreen, so the check sees it without this
                // panel; once no full-screen panel remains, scene sounds and background music are
                // unmuted.
                UIStackOnCloseUI(panel);                                                                                                                      

                if (!IsHaveFullScreen())
                {
                    GlobalFunction.SendNotification(ENotificationIDs.mute_scene_obj_auido, false);

                    AudioManager.Instance.MuteAudio(AudioManager.AudioType.eBGMusic, false);
                }

                // The entry is removed before Destroy, and a Destroy exception is only logged, so
                // either way the name is free for a new open.
                m_openedPanel.Remove(panelName);

                try
                {
                    UnityEngine.Object.Destroy((panel as MonoBehaviour).gameObject);
                }

                catch (Exception e)
                {
                    Debug.LogError("########### " + e.Message);
                }
            }
        }

        DoBgCheck();
    }

    #endregion

    #region Open Panel

    /// <summary>
    /// 打开面板事件
    /// </summary>
    /// <param name="noti"></param>
    public void OpenPanel(INotification noti)
    {
        // Every AddWaitOther is matched by one SubWaitOther: on the duplicate and already-open
        // paths here, or later in LoadPanelFinish or LoadPanelError.
        Main.AddWaitOther();

        OpenPanelMsg msg = noti.Body as OpenPanelMsg;

        //先判断是否需要全屏遮挡
        if (msg.IsFullScreen == true)
        {
            m_fulluiopening++;
        }

        OpenPanelMsg t_msg;
        // A second request for a panel still loading is dropped, together with its Body and
        // OpenedHandle.
        if (m_openingpanel.TryGetValue(msg.PanelName, out t_msg) == true)
        {
            Main.SubWaitOther();
            return;
        }

        m_paneldepth++;

        BaseUIPanel panel;
        // An already loaded panel is reused: it gets Reflush and ResetData with the new body
        // instead of OnRefreshPanel, and no prefab is loaded.
        if (m_openedPanel.TryGetValue(msg.PanelName, out panel) == true)
        {
            if (null != panel)
            {
                if (msg.IsFullScreen == true)
                {
                    m_fulluiopening--;

                    PushScreenUI(panel, true);
                }

                panel.Reflush();

                panel.ResetData(msg.Body);

                GlobalFunction.SendNotification(ENotificationIDs.guide_ui_opened, msg.PanelName);
            }
            else
            {
                DebugLog.LogError("error todo");
            }

            Main.SubWaitOther();
        }
        else
        {
            // Depth 0 means none was given. With the counter at 4 before this call, it is now 5
            // and the panel gets depth 5.
            if (msg.Depth == 0)
            {
                msg.Depth = m_paneldepth;
            }

            m_openingpanel.Add(msg.PanelName, msg);

            // The outcome arrives, keyed by panel name, in LoadPanelFinish or LoadPanelError.
            ResourceManager.Instance.LoadPrefabGO(msg.ABName, msg.PanelName, LoadPanelFinish, LoadPanelError);
        }
    }

    private void LoadPanelFinish(string panelname, GameObject panel)
    {
        OpenPanelMsg msg = null;

        Main.SubWaitOther();

        if (m_delingPanel.Count > 0 && m_delingPanel.Contains(panelname) == true)
        {
            m_delingPanel.Remove(panelname);

            // The counter goes back only if this request held the latest depth: open A at depth 5,
            // then B at 6, cancel A, and the counter stays 6.
            if (m_openingpanel.TryGetValue(panelname, out msg) == true && msg.Depth == m_paneldepth)
            {
                m_paneldepth--;
            }

            m_openingpanel.Remove(panelname);

            UnityEngine.Object.Destroy(panel.gameObject);
        }
        else
        {
            if (m_openingpanel.TryGetValue(panelname, out msg) == true)
            {
                m_openingpanel.Remove(panelname);

                // The prefab name must also be the name of a class that Type.GetType can resolve,
                // since that class is what gets bound onto the object.
                Type panelType = Type.GetType(panelname);

                Component monobeh = ScriptTools.AutoBindScriptAndField(panel, panelType);

                if (null != monobeh)
                {
                    BaseUIPanel b_ui = monobeh.GetComponent<BaseUIPanel>();

                    if (null != b_ui)
                    {
                        b_ui.CommonBgType = msg.BgType;

                        b_ui.IsHaveBg = msg.IsHaveRayCastBg;

                        b_ui.IsBgClickClose = msg.IsBgClickClose;

                        // When the prefab's component already has IsInStack set, the message can
                        // switch it on but never off.
                        b_ui.IsInStack = b_ui.IsInStack ? b_ui.IsInStack : msg.IsInStack;

                        b_ui.PanelName = panelname;

                        b_ui.OnLoadFinish(msg.Depth);

                        b_ui.SetPanlAttribite();

                        // DoUILogic runs before the panel is put in m_openedPanel, so
                        // StackHideAllUI, reached from there, does not touch the panel being
                        // opened.
                        DoUILogic(b_ui);

                        b_ui.AddComponentEvents();

                        b_ui.RegNotifacationAndHandler();

                        m_openedPanel.Add(panelname, b_ui);

                        // OnRefreshPanel gets the body only after events, notifications and
                        // registration are in place.
                        b_ui.OnRefreshPanel(msg.Body);
                     
                        GlobalFunction.SendNotification(ENotificationIDs.guide_ui_opened, panelname);
                    }
                }
                else
                {
                    Debug.LogError("no panel class: " + panelname);
                }

                // OpenedHandle runs whenever the request was found, even if no panel class could
                // be bound.
                if (msg != null && msg.OpenedHandle != null)
                    msg.OpenedHandle(panel, msg.Body);
            }
        }
    }

    private void LoadPanelError(string panelname)
    {
        Main.SubWaitOther();

        OpenPanelMsg msg = null;
        if (m_openingpanel.TryGetValue(panelname, out msg) == true)
        {
            // Same rule as for a cancelled load: the counter drops only when this request owned
            // the current depth.
            if (msg.Depth == m_paneldepth)
            {
                m_paneldepth--;
            }

            m_openingpanel.Remove(panelname);
        }

        DebugLog.LogError("load panel error:" + panelname);
    }

    private void PushScreenUI(BaseUIPanel panel, bool isexit)
    {
    }

    public void ClosePanel(string panelname)
    {
    }

    #endregion

    private void DoUILogic(BaseUIPanel panel)
    {
        CommonBgLogic(panel);

        // For stacked panels, the DoBgCheck inside UIStackOnOpenUI runs afterwards and settles
        // which background shows.
        if (panel.CommonBgType > 0)
        {
            GlobalFunction.SendNotification(ENotificationIDs.ui_common_bg_show, panel.CommonBgType);
        }

        // Only E_Common_1 opens the shared top bar; any other value leaves the top bar and
        // m_cur_top_ui_type as they are.
        switch (panel.ETopUIType)
        {
            case CommonTopUIType.E_None:
                {
                    break;
                }
            case CommonTopUIType.E_Common_1:
                {
                    m_cur_top_ui_type = panel.ETopUIType;
                    ui_common_top.OpenPanel(null);
                    break;
                }
        }

        if (panel.IsInStack)
        {
            UIStackOnOpenUI(panel);
        }

        SceneObjPlayAudio sceneAudio = panel.GetComponent<SceneObjPlayAudio>();

        // A one-off UI sound on open; eOtherMusic is handled by UIStackOnOpenUI, and only for
        // stacked panels.
        if (sceneAudio != null && sceneAudio.mAudioType == AudioManager.AudioType.eUiSF)
        {
            AudioManager.Instance.PlayAudio(AudioManager.AudioType.eUiSF, sceneAudio.mAudioName, AudioManager.AudioSpaceType.e2D, AudioManager.AudioCreateType.eOnly, false, sceneAudio.mDelayTime);
        }

        // A main-type panel opened under a full-screen stacked panel starts hidden until
        // StackShowAllUI shows it.
        if (panel.mPanelType == PanelType.e_main && IsHaveFullScreen() == true)
        {
            panel.gameObject.SetActive(false);
        }
    }

    private void DoUICloseLogic(BaseUIPanel panel)
    {
        CommonTopUIType type = panel.ETopUIType;

        switch (type)
        {
            case CommonTopUIType.E_Common_1:
                {
                    m_cur_top_ui_type = CommonTopUIType.E_None;
                    GlobalFunction.ClosePanel("ui_common_top");
                    break;
                }
        }

        //停止音乐
        SceneObjPlayAudio sceneAudio = panel.GetComponent<SceneObjPlayAudio>();

        if (sceneAudio != null)
        {
            // Only the audio type is passed, not the clip name.
            AudioManager.Instance.StopAndDisposeAudio(sceneAudio.mAudioType);
        }
    }

    private void UIStackOnOpenUI(BaseUIPanel panel)
    {
        SceneObjPlayAudio sceneAudio = panel.GetComponent<SceneObjPlayAudio>();

        // A panel with its own music mutes background music and plays that music; any other
        // stacked panel stops whatever eOtherMusic is playing.
        if (sceneAudio != null && sceneAudio.mAudioType == AudioManager.AudioType.eOtherMusic)
        {
            AudioManager.Instance.MuteAudio(AudioManager.AudioType.eBGMusic, true);
            AudioManager.Instance.PlayAudio(AudioManager.AudioType.eOtherMusic, sceneAudio.mAudioName, AudioManager.AudioSpaceType.e2D, AudioManager.AudioCreateType.eOnly, true, sceneAudio.mDelayTime);
        }
        else
            AudioManager.Instance.StopAndDisposeAudio(AudioManager.AudioType.eOtherMusic);

        GlobalFunction.SendNotification(ENotificationIDs.mute_scene_obj_auido, true);

        // With no full-screen panel stacked yet, a full-screen panel hides every main panel. Once
        // one is there, a new full-screen panel instead hides the current top panel and is pushed
        // over it.
        if (!IsHaveFullScreen())
        {
            if (panel.IsInStackAndFullScreen)
                StackHideAllUI();
        }
        else
        {
            // Peek cannot throw here because IsHaveFullScreen was true, which needs a non-empty
            // stack.
            var peekPanel = m_stack_ui.Peek();
            if (peekPanel != null && panel.IsInStackAndFullScreen)
            {
                m_stack_ui.Push(panel);
                peekPanel.gameObject.SetActive(false);
                peekPanel.OnSetActiveFalse();
                DoBgCheck();
                return;
            }
        }

        // Non-full-screen panels land here in both cases and hide nothing.
        m_stack_ui.Push(panel);

        DoBgCheck();
    }

    private void UIStackOnCloseUI(BaseUIPanel panel)
    {
        if (m_stack_ui.Count > 0)
        {
            if (panel == m_stack_ui.Peek())
            {
                m_stack_ui.Pop();

                // With no full-screen panel left, the main panels come back. Otherwise the new top
                // panel is reactivated with OnRestoreUI, and its eOtherMusic is restarted if it
                // has any.
                if (!IsHaveFullScreen())
                {
                    StackShowAllUI();
                }
                else
                {
                    // Non-empty here for the same reason as in UIStackOnOpenUI.
                    var peekPanel = m_stack_ui.Peek();
                    if (peekPanel != null)
                    {
                        peekPanel.gameObject.SetActive(true);
                        peekPanel.OnRestoreUI();
                        SceneObjPlayAudio sceneAudio2 = peekPanel.GetComponent<SceneObjPlayAudio>();
                        if (sceneAudio2 != null && sceneAudio2.mAudioType == AudioManager.AudioType.eOtherMusic)
                        {
                            AudioManager.Instance.PlayAudio(AudioManager.AudioType.eOtherMusic, sceneAudio2.mAudioName, AudioManager.AudioSpaceType.e2D, AudioManager.AudioCreateType.eOnly, true, sceneAudio2.mDelayTime);
                        }
                    }

                }
            }
            else
            {
                // A panel below the top is cut out by copying. ToList yields the panels top to
                // bottom, and pushing back from the last index restores the order, so [C,B,A]
                // closing B becomes [C,A] with C still on top. A panel that is not in the stack
                // leaves it unchanged.
                var peekpanelList = System.Linq.Enumerable.ToList(m_stack_ui);

                if (peekpanelList.Contains(panel))
                    peekpanelList.Remove(panel);

                m_stack_ui.Clear();

                for (int i = peekpanelList.Count - 1; i >= 0; i--) m_stack_ui.Push(peekpanelList[i]);
            }
        }
    }

    private bool IsHaveFullScreen()
    {
        if (m_stack_ui.Count > 0)
        {
            // Any stacked full-screen panel counts, not just the top one.
            foreach (var panel in m_stack_ui)
            {
                if (panel.IsInStackAndFullScreen)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public void DoBack()
    {
        if (m_stack_ui.Count > 0)
        {
            var peekPanel = m_stack_ui.Peek();

            if (peekPanel != null) GlobalFunction.ClosePanel(peekPanel.PanelName);
        }
    }

    public void DoBgCheck()
    {
        var iter = m_stack_ui.GetEnumerator();
        bool bg_twinkle_state = false;
        // Walks down from the top of the stack, and the first active panel with a background type
        // decides the background. An active top panel of type 0 over an active panel of type 2
        // shows type 2; with no such panel the background is hidden.
        while (iter.MoveNext())
        {
            if (iter.Current.CommonBgType > 0 && iter.Current.gameObject.activeSelf)
            {
                bg_twinkle_state = true;

                GlobalFunction.SendNotification(ENotificationIDs.ui_common_bg_show, iter.Current.CommonBgType);
                break;
            }
        }
        if (!bg_twinkle_state)
        {
            GlobalFunction.SendNotification(ENotificationIDs.ui_common_bg_hide);
        }


        iter.Dispose();
    }

    public void CloseAllOpenedUI()
    {
        List<string> panels = new List<string>();

        foreach (var variable in m_openedPanel)
        {
            if (variable.Value.IsLoading == true)
                continue;

            if (variable.Value != null)
                panels.Add(variable.Value.PanelName);
        }

        // Names are collected first and closed after the loop, so m_openedPanel is not changed
        // while it is being enumerated.
        for (int i = 0; i < panels.Count; i++)
        {
            GlobalFunction.ClosePanel(panels[i]);
        }

        DoBgCheck();
    }

    public void CloseStackAndSubUI(bool t_reconnect = false)
    {
        // A reconnect leaves all panels as they are.
        if (t_reconnect)
            return;

        List<BaseUIPanel> oPanels = System.Linq.Enumerable.ToList(m_openedPanel.Values);

        for (int i = 0; i < oPanels.Count; i++)
        {
            if (oPanels[i].IsLoading == true)
                continue;

            if (!oPanels[i].IsInStack && oPanels[i].mPanelType != PanelType.e_main)
            {
                // A panel registered with RegisterNoCloseUI is hidden rather than closed, and its
                // active state is saved for RestoreUI.
                if(m_restore_ui_list.Contains(oPanels[i].PanelName))
                {
                    m_restore_ui_state_list[m_restore_ui_list.IndexOf(oPanels[i].PanelName)] = oPanels[i].gameObject.activeSelf;
                    oPanels[i].gameObject.SetActive(false);
                }
                else
                    GlobalFunction.ClosePanel(oPanels[i].PanelName);
            }
        }

        if (m_stack_ui.Count > 0)
        {
            // Iterates a copy because closing a panel also edits m_stack_ui.
            var peekpanelList = System.Linq.Enumerable.ToList(m_stack_ui);
            for (int i = 0; i < peekpanelList.Count; i++)
            {
                if (peekpanelList[i] != null && peekpanelList[i].GetCanClose())
                {
                    if (m_restore_ui_list.Contains(peekpanelList[i].PanelName))
                    {
                        m_restore_ui_state_list[m_restore_ui_list.IndexOf(peekpanelList[i].PanelName)] = peekpanelList[i].gameObject.activeSelf;
                        peekpanelList[i].gameObject.SetActive(false);
                    }
                    else
                        GlobalFunction.ClosePanel(peekpanelList[i].PanelName);
                }
            }

            // Cleared even when some stacked panels refused closing through GetCanClose, so those
            // stay open but are off the stack.
            m_stack_ui.Clear();
        }

        // The stack is empty by now, so main panels are shown unless HideAllUI's lock is set.
        if (!IsHaveFullScreen())
        {
            StackShowAllUI();
            DoBgCheck();
        }
    }
    
    public void HideAllUI()
    {
        // HideAllUI and ShowAllUI pair through LockUIShowHide: a second hide before a show is
        // ignored, so the first snapshot of active states survives.
        if (LockUIShowHide == true)
            return;

        LockUIShowHide = true;

        m_show_hide_ui.Clear();

        foreach (var variable in m_openedPanel)
        {
            if (variable.Value.IsLoading == true)
                continue;

            // Panels that refuse closing and panels still loading stay visible and stay out of the
            // snapshot.
            if (variable.Value.GetCanClose() == false)
                continue;

            m_show_hide_ui.Add(variable.Value, variable.Value.gameObject.activeSelf);
            variable.Value.gameObject.SetActive(false);
        }

        DoBgCheck();
    }

    public void ShowAllUI()
    {
        if (LockUIShowHide == false)
            return;

        LockUIShowHide = false;

        // Only panels in the snapshot are restored, so one opened after HideAllUI is left as it
        // is; OnRestoreUI runs only for panels that were active.
        foreach (var variable in m_show_hide_ui)
        {
            if (variable.Key != null)
            {
                variable.Key.gameObject.SetActive(variable.Value);

                if (variable.Value == true)
                    variable.Key.OnRestoreUI();
            }
        }

        DoBgCheck();
    }
    
    public void StackHideAllUI()
    {
        foreach (var variable in m_openedPanel)
        {
            if (variable.Value.IsLoading == true)
                continue;


            // Only main-type panels are hidden, and without OnSetActiveFalse.
            if (variable.Value.mPanelType == PanelType.e_main)
                variable.Value.gameObject.SetActive(false);
        }
    }

    private void StackShowAllUI()
    {
        // While HideAllUI's lock is set, main panels stay hidden, so only ShowAllUI brings them
        // back.
        if (LockUIShowHide == true)
            return;

        foreach (var variable in m_openedPanel)
        {
            if (variable.Value.IsLoading == true)
                continue;

            if (variable.Value.mPanelType == PanelType.e_main)
            {
                variable.Value.gameObject.SetActive(true);
                variable.Value.OnRestoreUI();
            }
        }
    }

    public void RegisterNoCloseUI(string p_ui_name)
    {
        if (m_restore_ui_list.Contains(p_ui_name))
            return;

        Debug.Log("############## RegisterNoCloseUI " + p_ui_name);
        // The state starts false and is overwritten when CloseStackAndSubUI hides the panel.
        m_restore_ui_list.Add(p_ui_name);
        m_restore_ui_state_list.Add(false);
    }

    public void RestoreUI()
    {
        if (m_restore_ui_list.Count == 0)
            return;

        for(int i = 0; i < m_restore_ui_list.Count; i++)
        {
            string t_ui_name = m_restore_ui_list[i];
            BaseUIPanel t_panel = GetOpenedPanel(t_ui_name);
            // Registered panels that are no longer open are skipped, but they are still forgotten
            // when the lists are cleared.
            if(t_panel != null)
            {
                Debug.Log("############## RestoreUI " + t_ui_name);
                bool t_state = m_restore_ui_state_list[i];
                t_panel.gameObject.SetActive(t_state);

                if (t_state == true)
                    t_panel.OnRestoreUI();

                // Stacked panels go through the stack again, which replays their music and
                // full-screen hiding.
                if (t_panel.IsInStack)
                    UIStackOnOpenUI(t_panel);
            }              
        }

        DoBgCheck();

        // Registration is one-shot: after a restore, a panel has to be registered again.
        m_restore_ui_list.Clear();
        m_restore_ui_state_list.Clear();
    }

    public void ClearNoCloseUI()
    {
        for (int i = 0; i < m_restore_ui_list.Count; i++)
        {
            string t_ui = m_restore_ui_list[i];
            // Closes every registered panel instead of restoring it.
            GlobalFunction.ClosePanel(t_ui);
        }

        m_restore_ui_list.Clear();
        m_restore_ui_state_list.Clear();
    }

    private void CommonBgLogic(BaseUIPanel panel)
    {
        if (panel.IsHaveBg)
        {
            // A common_bg child already in the prefab is reused as is, without the tint or the
            // click button.
            Transform bg_trans = panel.transform.Find("common_bg");
            if(bg_trans == null)
            {
                GameObject bg_common = new GameObject("common_bg");
                Image img = bg_common.AddComponent<Image>();
                // Black at 30% opacity.
                img.color = new Color(0, 0, 0, 0.3f);

                if (panel.IsBgClickClose)
                {
                    Button btn = bg_common.AddComponent<Button>();
                    btn.transition = Selectable.Transition.None;
                    Utility.AddButtonEvent(btn, delegate ()
                    {
                        panel.OnClickBg();
                    });
                }
                bg_trans = bg_common.transform;
            }

            SetBgTransform(panel, bg_trans);
        }
        else
        {
            // Panels without a raycast background but with a background type still get a common_bg
            // child, carrying a YYEmpty4RaycastBtn component instead of an image.
            if (panel.CommonBgType > 0)
            {
                Transform bg_trans = panel.transform.Find("common_bg");
                if (bg_trans == null)
                {
                    GameObject bg_common = new GameObject("common_bg");
                    bg_common.AddComponent<YYEmpty4RaycastBtn>();
                    bg_trans = bg_common.transform;
                }

                SetBgTransform(panel, bg_trans);
            }
        }
    }

    private void SetBgTransform(BaseUIPanel panel, Transform t_bg_trans)
    {
        t_bg_trans.SetParent(panel.transform, false);
        t_bg_trans.transform.localPosition = Vector3.zero;
        t_bg_trans.transform.localRotation = Quaternion.Euler(0, 0, 0);
        t_bg_trans.transform.localScale = Vector3.one;

        RectTransform t_bg_trans_rect = t_bg_trans.GetComponent<RectTransform>();
        if (t_bg_trans_rect != null)
        {
            // Anchors spanning 0 to 1 with a zero size delta make the background exactly fill the
            // panel.
            t_bg_trans_rect.anchorMin = Vector2.zero;
            t_bg_trans_rect.anchorMax = Vector2.one;
            t_bg_trans_rect.anchoredPosition = Vector2.zero;
            t_bg_trans_rect.sizeDelta = Vector2.zero;
        }

        // As the first sibling, the background draws behind the panel's other children.
        t_bg_trans.SetAsFirstSibling();
    }

    public void SetClickScreenPos(Transform p_trans)
    {
        // Maps the world position through the UI camera to screen pixels; the depth component is
        // dropped.
        Vector3 t_screen_pos = Main.UIRootCamera().WorldToScreenPoint(p_trans.position);
        m_click_screen_pos.x = t_screen_pos.x;
        m_click_screen_pos.y = t_screen_pos.y;
    }

    public Vector2 GetClickScreenPos()
    {
        return m_click_screen_pos;
    }

    public BaseUIPanel GetOpenedPanel(string name)
    {
        if (m_openedPanel.ContainsKey(name))
            return m_openedPanel[name];

        return null;
    }

    public bool IsOpenedUI(string name)
    {
        // False for a panel still loading, since it enters m_openedPanel only after its load.
        return GetOpenedPanel(name) != null;
    }

    public void PushToStack(BaseUIPanel p_ui)
    {
        // Pushes directly, skipping the music, hiding and background check that UIStackOnOpenUI
        // does.
        m_stack_ui.Push(p_ui);
    }

    private bool LockUIShowHide = false;
    public bool GetHaveSubUI()
    {
        foreach (var variable in m_openedPanel)
        {
            if (variable.Value.IsLoading == true)
                continue;

            // True for any loaded non-stacked, non-main panel, or for any stacked panel that is
            // not full-screen.
            if (!variable.Value.IsInStack && variable.Value.mPanelType != PanelType.e_main)
                return true;
            
            if(variable.Value.IsInStack && !variable.Value.IsInStackAndFullScreen)
                return true;
        }

        return false;
    }
}
