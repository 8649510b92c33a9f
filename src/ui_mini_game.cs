/*
 * Drives the in-game mini-game screen: countdown text, heart row, gold counter, target banner,
 * pause overlay and win or lose screens. Notifications sent from elsewhere drive all of these.
 * Button clicks do not change game state here. They forward the named events "Pause", "Resume" and
 * "ClickSettlement" to the PlayMaker FSM on the mini-game view. The two arrow buttons set press
 * flags on the mini-game player controller and keep them set for as long as the pointer is held.
 * Quit closes the panel and enters PVE.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using TMPro;
using NetProtocal;
using Game.MiniGame;

class ui_mini_game : BaseUIPanel
{
    private Button b_back;
    private Button b_leftarrow;
    private Button b_rightarrow;
    private TextMeshProUGUI b_time;
    private GridLayoutGroup b_heart_Grid;
    private Image b_gold;
    private TextMeshProUGUI b_targetnumber;
    private Transform b_pause;
    private Button b_continue;
    private Button b_quit;
    private Transform b_mubiao;
    private TextMeshProUGUI b_text;
    private Transform b_fail;
    private Button b_fail_click;
    private Transform b_success;
    private Button b_success_click;
    private Image b_heart;

    public override void SetPanlAttribite()
    {
        // The panel name comes from the runtime type name, so renaming the class also renames the
        // panel.
        base.PanelName = this.GetType().ToString();
        base.IsInStack = true;
    }

    public override void RegNotifacationAndHandler()
    {
        // Each mini-game notification ID is bound to one handler below. Without this step,
        // notifications sent to the panel have no effect.
        RegNotifacationAndHandler(ENotificationIDs.ui_mini_game__show_target, OnShowTarget);
        RegNotifacationAndHandler(ENotificationIDs.ui_mini_game__hide_target, OnHideTarget);
        RegNotifacationAndHandler(ENotificationIDs.ui_mini_game__show_pause, OnShowPause);
        RegNotifacationAndHandler(ENotificationIDs.ui_mini_game__hide_pause, OnHidePause);
        RegNotifacationAndHandler(ENotificationIDs.ui_mini_game__update_time, OnUpdateTime);
        RegNotifacationAndHandler(ENotificationIDs.ui_mini_game__update_hp, OnUpdateHeart);
        RegNotifacationAndHandler(ENotificationIDs.ui_mini_game__update_gold, OnUpdateGold);
        RegNotifacationAndHandler(ENotificationIDs.ui_mini_game__win, OnWin);
        RegNotifacationAndHandler(ENotificationIDs.ui_mini_game__lose, OnLose);
    }

    public override void AddComponentEvents()
    {
        Utility.AddButtonEvent(b_back, OnClickBack);
        Utility.AddButtonEvent(b_continue, OnClickContinue);
        Utility.AddButtonEvent(b_quit, OnClickQuit);
        Utility.AddButtonEvent(b_success_click, OnClickSuccess);
        Utility.AddButtonEvent(b_fail_click, OnClickFail);
        // The arrow buttons get an EventHandler component with separate down and up callbacks, not
        // a click event, because movement must last while the button is held.
        Game.Graph.EventHandler leftHandler = b_leftarrow.gameObject.AddComponent<Game.Graph.EventHandler>();
        leftHandler.SetPointCallback(OnLeftPointDown, OnLeftPointUp);
        Game.Graph.EventHandler rightHandler = b_rightarrow.gameObject.AddComponent<Game.Graph.EventHandler>();
        rightHandler.SetPointCallback(OnRightPointDown, OnRightPointUp);
    }

    /// <summary>
    /// IsPressLeft stays true from pointer down until pointer up, and the controller reads the flag
    /// rather than receiving events.
    /// </summary>
    public void OnLeftPointDown(GameObject p_go, UnityEngine.EventSystems.PointerEventData p_data) { MiniGameManager.GetInstance.MiniGamePlayerController.IsPressLeft = true; }
    public void OnLeftPointUp(GameObject p_go, UnityEngine.EventSystems.PointerEventData p_data) { MiniGameManager.GetInstance.MiniGamePlayerController.IsPressLeft = false; }
    public void OnRightPointDown(GameObject p_go, UnityEngine.EventSystems.PointerEventData p_data) { MiniGameManager.GetInstance.MiniGamePlayerController.IsPressRight = true; }
    public void OnRightPointUp(GameObject p_go, UnityEngine.EventSystems.PointerEventData p_data) { MiniGameManager.GetInstance.MiniGamePlayerController.IsPressRight = false; }

    public override void OnRefreshPanel(object obj)
    {
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    #region UI Events
    private void OnShowTarget(INotification p_notification)
    {
        LogHelper.Log("OnShowTarget()");
        // DropGold builds its target text around WinCfg and DropStone builds it around TimeSec.
        // Any other mode leaves the text unchanged but still shows the banner.
        switch (MiniGameManager.GetInstance.GameMode)
        {
            case GameMode.DropGold:
                b_text.text = Singleton<CommonMsgConfig>.instance.GetString(1236) + MiniGameManager.GetInstance.MiniGameMain.WinCfg + Singleton<CommonMsgConfig>.instance.GetString(1237);
                break;
            case GameMode.DropStone:
                b_text.text = Singleton<CommonMsgConfig>.instance.GetString(1238) + MiniGameManager.GetInstance.MiniGameMain.TimeSec + Singleton<CommonMsgConfig>.instance.GetString(1239);
                break;
        }
        b_mubiao.gameObject.SetActive(true);
    }

    private void OnHideTarget(INotification p_notification)
    {
        LogHelper.Log("OnHideTarget()");
        b_mubiao.gameObject.SetActive(false);
    }

    private void OnShowPause(INotification p_notification)
    {
        LogHelper.Log("OnShowPause()");
        b_pause.gameObject.SetActive(true);
    }

    private void OnHidePause(INotification p_notification)
    {
        LogHelper.Log("OnHidePause()");
        b_pause.gameObject.SetActive(false);
    }

    private void OnUpdateTime(INotification p_notification)
    {
        // The body must be a boxed int, or the cast throws. Dividing by 60 gives minutes and the
        // remainder gives seconds. For example, 125 becomes 2 and 5. Seconds are not zero-padded.
        int timeLeftMils = (int)p_notification.Body;
        int min = timeLeftMils / 60;
        int sec = timeLeftMils % 60;
        b_time.text = Singleton<CommonMsgConfig>.instance.GetString(1240) + min + Singleton<CommonMsgConfig>.instance.GetString(1241) + sec;
    }

    private void OnUpdateGold(INotification p_notification)
    {
        // The parent of the counter text is made visible on the first gold update.
        b_targetnumber.gameObject.transform.parent.gameObject.SetActive(true);
        // The display reads "counter/target". For example, WinCounter 4 with WinCfg 10 shows
        // "4/10".
        int counter = MiniGameManager.GetInstance.WinCounter;
        int target = MiniGameManager.GetInstance.MiniGameMain.WinCfg;
        b_targetnumber.text = counter + "/" + target;
    }

    private void OnUpdateHeart(INotification p_notification)
    {
        // Hearts exist only in DropStone mode, where WinCounter is treated as the remaining HP. A
        // negative value is logged and the row is left unchanged.
        if (MiniGameManager.GetInstance.GameMode != GameMode.DropStone)
        {
            return;
        }
        int curHp = MiniGameManager.GetInstance.WinCounter;
        if (curHp < 0)
        {
            LogHelper.LogError("HP error: " + curHp);
            return;
        }
        if(b_heart_Grid.transform.childCount > curHp)
        {
            LogHelper.Log("Remove heart: " + b_heart_Grid.transform.childCount + " ==> " + curHp);
            // Extra hearts are removed from the front of the row. For example, 5 children and 3 HP
            // give cleanNumber 2, so the code destroys child 1 and then child 0.
            int cleanNumber = b_heart_Grid.transform.childCount - curHp;
            for (int i = cleanNumber - 1; i >= 0; i--)
            {
                GameObjectHelper.DestroyGameObject(b_heart_Grid.transform.GetChild(i).gameObject);
            }
        }
        // Clones of the b_heart template are added until the child count equals the HP value.
        while (b_heart_Grid.transform.childCount < curHp)
        {
            LogHelper.Log("Add heart: " + b_heart_Grid.transform.childCount + " ==> " + curHp);
            GameObject go = GameObject.Instantiate(b_heart.gameObject);
            go.transform.parent = b_heart_Grid.transform;
            // The local transform is reset after reparenting so that the clone sits in its grid
            // cell with default offset, rotation and scale.
            TransformHelper.ResetLocalTransform(go);
            if (b_heart_Grid.transform.childCount == curHp)
            {
                LogHelper.Log("HP matched: " + curHp);
                break;
            }
        }
    }

    private void OnWin(INotification p_notification)
    {
        LogHelper.Log("OnWin()");
        b_success.gameObject.SetActive(true);
    }

    private void OnLose(INotification p_notification)
    {
        LogHelper.Log("OnLose()");
        b_fail.gameObject.SetActive(true);
    }

    private void OnClickBack()
    {
        LogHelper.Log("OnClickBack()");
        // Pause is sent to the FSM only while the game is in battle. A back press in any other
        // state is ignored.
        if (MiniGameManager.GetInstance.GameState == MiniGameState.InBattle)
        {
            PlayMakerFSM fsm = PlayMakerHelper.GetPlayMakerFsm(MiniGameManager.GetInstance.MiniGameView.PlayMakerMainLogicGo);
            fsm.SendEvent("Pause");
        }
    }

    private void OnClickContinue()
    {
        LogHelper.Log("OnClickContinue()");
        if (MiniGameManager.GetInstance.GameState == MiniGameState.Paused)
        {
            // The pause overlay is hidden here before the FSM gets "Resume". This happens only
            // while the game is paused.
            GlobalFunction.SendNotification(ENotificationIDs.ui_mini_game__hide_pause);
            PlayMakerFSM fsm = PlayMakerHelper.GetPlayMakerFsm(MiniGameManager.GetInstance.MiniGameView.PlayMakerMainLogicGo);
            fsm.SendEvent("Resume");
        }
    }

    private void OnClickQuit()
    {
        LogHelper.Log("OnClickQuit()");
        // Quit does not check the game state. It hides the pause overlay, closes this panel and
        // hands control to PVE.
        GlobalFunction.SendNotification(ENotificationIDs.ui_mini_game__hide_pause);
        GlobalFunction.ClosePanel("ui_mini_game");
        Game.PVE.PVEManager.EnterPVE();
    }

    private void OnClickSuccess()
    {
        LogHelper.Log("OnClickSuccess()");
        // Both the win and lose screens send the same "ClickSettlement" event, so the FSM handles
        // both outcomes.
        PlayMakerFSM fsm = PlayMakerHelper.GetPlayMakerFsm(MiniGameManager.GetInstance.MiniGameView.PlayMakerMainLogicGo);
        fsm.SendEvent("ClickSettlement");
    }

    private void OnClickFail()
    {
        LogHelper.Log("OnClickFail()");
        PlayMakerFSM fsm = PlayMakerHelper.GetPlayMakerFsm(MiniGameManager.GetInstance.MiniGameView.PlayMakerMainLogicGo);
        fsm.SendEvent("ClickSettlement");
    }
    #endregion
}
