/*
 * Runs one step of a guide as a component driven by a config row: SetGuideSubId loads the row and
 * starts the step. Starting registers the first finish conditions, then runs the start actions and
 * the start behaviour (story, camera move, system unlock or guide UI). Each condition either
 * advances at once or subscribes a notification handler or a timer, and each handler turns the
 * event body into text that DoCheck compares with the condition's parameter. GoNextGuide steps
 * through two finish phases, swapping condition sets, and after the second phase asks the parent
 * GuideGroupItem for the next step.
 */
using UnityEngine;
using System.Collections.Generic;
using TDStruct;
using GuideStruct;
using GameStory;
using DG.Tweening;
using Game.PVE;

public class GuideSubItem : MonoBehaviour
{
    public int _id = 0;
    private GuideSub _cfg;
    /// <summary>
    /// 1 while the step waits on the Finish_type1 conditions, 2 once it waits on Finish_type2;
    /// GoNextGuide branches on this value.
    /// </summary>
    private int t_finish_state = 1;
    /// <summary>
    /// Parameter of the e_click_any condition, kept so that OnClickAny can send a menu message and
    /// pass it to DoCheck.
    /// </summary>
    private string _cache_click_any_msg = string.Empty;
    /// <summary>
    /// Conditions of the current phase. It is null until SetFinishType1 first builds it, and
    /// UnRegisterMsg checks for that.
    /// </summary>
    private List<GuideSubCondition> _finish_condition;
    /// <summary>
    /// 0 means this step has not added a timer.
    /// </summary>
    private int _timer_id = 0;

    /// <summary>
    /// Releases the observers and the timer, so no notification or timer callback reaches a
    /// destroyed component.
    /// </summary>
    void OnDestroy()
    {
        ClearSubGuide();
    }

    /// <summary>
    /// The config must be loaded before DoGuideLogic reads _cfg, so the order of these lines
    /// matters.
    /// </summary>
    public void SetGuideSubId(int p_id)
    {
        _id = p_id;
        _cfg = Singleton<GuideSubConfig>.instance.GetGuideSubCfg(p_id);
        this.gameObject.name = "guide_sub_" + _id;
        DoGuideLogic();
    }

    public int GetGuideSubId()
    {
        return _id;
    }

    public bool IsSave()
    {
        // True only for Save codes 1 and 2.
        return _cfg.Save == 1 || _cfg.Save == 2;
    }

    public void ClearSubGuide()
    {
        clear();
        UnRegisterMsg();
    }

    /// <summary>
    /// Conditions are registered before the start actions run, so an e_guide condition or an
    /// already open UI can advance the step inside SetFinishType1. If DoAction returns true, the
    /// step has already advanced and the start behaviour below is skipped.
    /// </summary>
    private void DoGuideLogic()
    {
        SetFinishType1();

        bool b_finish = DoAction(_cfg.Action);
        if(b_finish)
            return;

        switch ((GuideSubStartType)_cfg.Type)
        {
            case GuideSubStartType.e_play_story:
                {
                    // Target holds a story id; 0 or unparsable text starts nothing.
                    int story = 0;
                    int.TryParse(_cfg.Target, out story);
                    if (story != 0)
                        Proxy<GameStoryProxy>.Instance.StartStory(story);
                    break;
                }
            case GuideSubStartType.e_move_pve_camera:
                {
                    // Target must split into exactly four numbers, x,y,z,time. For example,
                    // "1,2,3,0.5" moves the camera to (1,2,3) over 0.5. Any other count does
                    // nothing, and then no advance comes from this branch.
                    string[] cameras = _cfg.Target.Split(',');
                    if (cameras.Length == 4)
                    {
                        StoryCameraMoveData data = new StoryCameraMoveData();
                        data._end_pos = new Vector3(GlobalFunction.StringToFloat2(cameras[0]), GlobalFunction.StringToFloat2(cameras[1]), GlobalFunction.StringToFloat2(cameras[2]));
                        data._move_time = GlobalFunction.StringToFloat2(cameras[3]);
                        // The step also advances when the move finishes, apart from any registered
                        // finish condition.
                        Proxy<GameStoryProxy>.Instance.DoPveCameraMove(data, () => { GoNextGuide(); });
                    }
                    break;
                }
            case GuideSubStartType.e_none:
                break;
            case GuideSubStartType.e_system_active:
                {
                    // Target is a path under the UI root. A nonzero Clone_index picks the child at
                    // index Clone_index - 1, so 1 means the first child, and Append_path then
                    // descends further from there.
                    Transform tran = Main.GetUIRoot().Find(_cfg.Target);
                    if(_cfg.Clone_index != 0)
                        tran = tran.GetChild(_cfg.Clone_index - 1);

                    if(!string.IsNullOrEmpty(_cfg.Append_path))
                        tran = tran.Find(_cfg.Append_path);

                    SystemActiveBind bind = tran.GetComponent<SystemActiveBind>();
                    // The bind's id selects the system whose active item is enabled.
                    SystemActiveStruct.SystemActiveItem item = Proxy<SystemActiveProxy>.Instance.GetSystemActiveItem((SystemType)bind._id);
                    item.SetEnable();

                    SystemActiveAnima anima = tran.GetComponent<SystemActiveAnima>();
                    // The animation component is added only once; an existing one keeps its id.
                    if (anima == null)
                    {
                        anima = tran.gameObject.AddComponent<SystemActiveAnima>();
                        anima.SetId(bind._id);
                    }

                    break;
                }
            default:
                {
                    // The event system count is adjusted before the show notification is sent.
                    OnGuideUIShow();
                    GlobalFunction.SendNotification(ENotificationIDs.ui_guide_show, _cfg);
                    break;
                }
        }
    }

    /// <summary>
    /// Hides the guide UI and stops the timer but leaves the observers attached; ClearSubGuide adds
    /// the unregistering.
    /// </summary>
    private void clear()
    {
        GlobalFunction.SendNotification(ENotificationIDs.ui_guide_hide, null);
        if(_timer_id != 0)
        {
            Singleton<TimerManager>.instance.StopTimer(_timer_id);
            Singleton<TimerManager>.instance.RemoveTimer(_timer_id);
        }
    }

    private void OnGuideUIShow()
    {
        // With click-only-UI mode on, showing the guide UI lowers the event system count unless
        // the guide UI state is already on. OnGuideUIHide raises the count in the mirror case.
        if (Proxy<GuideProxy>.Instance.m_guide_click_only_ui_show && !Proxy<GuideProxy>.Instance.Guide_ui_state)
        {
            Main.SubEventSystemCount();

        }
    }

    private void OnGuideUIHide()
    {
        if (Proxy<GuideProxy>.Instance.m_guide_click_only_ui_show && Proxy<GuideProxy>.Instance.Guide_ui_state)
        {
            Main.AddEventSystemCount();
        }
    }

    /// <summary>
    /// On the first call it moves to phase 2, runs Finish_action1 and registers the Finish_type2
    /// conditions. On the second call it runs Finish_action2 and hands over to the parent, which
    /// must carry a GuideGroupItem.
    /// </summary>
    private void GoNextGuide()
    {
        Debug.Log("############# GoNextGuide 1 ID:" + _id);
        OnGuideUIHide();
        clear();
        if (t_finish_state == 1)
        {
            // The state is set before DoAction so that an action 7 calling GoNextGuide again takes
            // the phase 2 branch. For example, with the menu open, a Finish_action1 containing 7
            // runs Finish_action2 and moves to the next step, and this call then returns without
            // SetFinishType2.
            t_finish_state = 2;
            Debug.Log("############# GoNextGuide 2 ID:" + _id);
            bool b_finish = DoAction(_cfg.Finish_action1);
            if (b_finish)
                return;

            SetFinishType2();
        }
        else
        {
            DoAction(_cfg.Finish_action2);
            transform.parent.GetComponent<GuideGroupItem>().GoToNextSubGuide();
            Debug.Log("############# GoNextGuide 3 ID:" + _id);
        }
    }

    /// <summary>
    /// A condition matches only when both the type and the exact parameter text are equal to those
    /// of the event.
    /// </summary>
    private void DoCheck(GuideFinishType p_type, string para)
    {
        for (int i = 0; i < _finish_condition.Count; ++i)
        {
            // The first matching condition calls GoNextGuide, and the check stops there, so one
            // event advances the step at most once.
            if (_finish_condition[i]._type == p_type && para == _finish_condition[i]._para)
            {
                GoNextGuide();
                return;
            }
        }
    }

    private void SetFinishType1()
    {
        // The old observers are removed before the list is replaced, since UnRegisterMsg walks
        // whatever list the field holds.
        UnRegisterMsg();
        t_finish_state = 1;
        _finish_condition = new List<GuideSubCondition>();
        // Finish_target1 is split on commas and paired by position with Finish_type1, so types
        // [3,5] with target "a,b" build two conditions. On a count mismatch the list stays empty
        // and nothing is registered. An empty target still splits into one empty parameter, which
        // matches a single type.
        string[] para_str = _cfg.Finish_target1.Split(',');
        if (para_str.Length == _cfg.Finish_type1.Length)
        {
            for (int i = 0; i < _cfg.Finish_type1.Length; ++i)
            {
                _finish_condition.Add(new GuideSubCondition(_cfg.Finish_type1[i], para_str[i]));
            }
        }
        RegisterMsg();
    }

    /// <summary>
    /// Runs the action codes in order. 1/2 set the PVE camera guide flag when a PVE manager exists,
    /// 3/4 add or subtract the event system count, 5/6 set the battle no-click flag and announce
    /// it, 8/9 set the click-only-UI flag (9 also subtracts the count). It returns true only after
    /// code 7 advances the step, and codes after that 7 are skipped.
    /// </summary>
    private bool DoAction(int[] p_data)
    {
        for (int i = 0; i < p_data.Length; ++i)
        {
            switch (p_data[i])
            {
                case 1:
                    if (Game.PVE.PVEManager.GetInstance != null)
                        Game.PVE.PVEManager.Instance.GetGuideControlPveCamera = true;
                    break;
                case 2:
                    if (Game.PVE.PVEManager.GetInstance != null)
                        Game.PVE.PVEManager.Instance.GetGuideControlPveCamera = false;
                    break;
                case 3:
                    Main.AddEventSystemCount();
                    break;
                case 4:
                    Main.SubEventSystemCount();
                    break;
                case 5:
                    Proxy<GuideProxy>.Instance.m_guide_battle_noclick = true;
                    GlobalFunction.SendNotification(ENotificationIDs.battle_block_click, true);
                    break;
                case 6:
                    Proxy<GuideProxy>.Instance.m_guide_battle_noclick = false;
                    GlobalFunction.SendNotification(ENotificationIDs.battle_block_click, false);
                    break;
                case 7:
                    // Code 7 advances the step only while the main menu is open; otherwise the
                    // loop goes on.
                    if (Proxy<MainMenuProxy>.Instance.b_menu_open)
                    {
                        GoNextGuide();
                        return true;
                    }
                    break;
                case 8:
                    Proxy<GuideProxy>.Instance.m_guide_click_only_ui_show = true;
                    break;
                case 9:
                    Proxy<GuideProxy>.Instance.m_guide_click_only_ui_show = false;
                    Main.SubEventSystemCount();
                    break;
            }
        }

        return false;
    }

    private void SetFinishType2()
    {
        UnRegisterMsg();
        _finish_condition = new List<GuideSubCondition>();
        // Mirrors SetFinishType1 for phase 2, except that t_finish_state is not touched, because
        // GoNextGuide has already set it to 2.
        string[] para_str = _cfg.Finish_target2.Split(',');

        if (para_str.Length == _cfg.Finish_type2.Length)
        {
            for (int i = 0; i < _cfg.Finish_type2.Length; ++i)
            {
                _finish_condition.Add(new GuideSubCondition(_cfg.Finish_type2[i], para_str[i]));
            }
        }
        RegisterMsg();
    }

    /// <summary>
    /// Each condition type subscribes its own handler; e_guide, an already open UI and
    /// e_guide_ui_noclick act at once instead of waiting for an event.
    /// </summary>
    private void RegisterMsg()
    {
        for (int i = 0; i < _finish_condition.Count; ++i)
        {
            switch (_finish_condition[i]._type)
            {
                case GuideFinishType.e_none:
                    break;
                case GuideFinishType.e_guide:
                    // An e_guide condition advances right away during registration, and the entries
                    // after it in the same list are not registered.
                    GoNextGuide();
                    return;
                case GuideFinishType.e_click_button:
                    Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.guide_sub_click_button, OnClickButton, null);
                    break;
                case GuideFinishType.e_time_out:
                    float f_time = 1;
                    // The timer length in seconds comes from the condition's parameter.
                    float.TryParse(_finish_condition[i]._para, out f_time);
                    // Any earlier timer is stopped first, because _timer_id holds only one timer.
                    if (_timer_id != 0)
                    {
                        Singleton<TimerManager>.instance.StopTimer(_timer_id);
                        Singleton<TimerManager>.instance.RemoveTimer(_timer_id);
                    }
                    // The step id is passed as the timer argument and compared in the callback, so
                    // a callback carrying another id does nothing.
                    _timer_id = Singleton<TimerManager>.instance.AddTimerAction(f_time, (a) =>
                    {
                        if (_id != (int)a)
                            return;
                        GoNextGuide();
                    }, _id, false);
                    break;
                case GuideFinishType.e_story_end:
                    Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.guide_sub_story_end, OnStoryEnd, null);
                    break;
                case GuideFinishType.e_ui_opened:
                    // If the UI is already open, the step advances at once. The return stops the
                    // loop, because GoNextGuide may have replaced _finish_condition, which the
                    // loop reads on every pass.
                    if(Singleton<ViewControl>.instance.IsOpenedUI(_finish_condition[i]._para))
                    {
                        GoNextGuide();
                        return;
                    }
                    else
                    {
                        Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.guide_ui_opened, OnUIOpened, null);
                    }
                    break;
                case GuideFinishType.e_ui_closeed:
                    Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.CLOSE_PANEL, OnUIClosed, null);
                    break;
                case GuideFinishType.e_click_any:
                    // Turns on the guide's wait-for-click state; UnRegisterMsg sends false to turn
                    // it off.
                    GlobalFunction.SendNotification(ENotificationIDs.ui_guide_wait_click, true);
                    _cache_click_any_msg = _finish_condition[i]._para;
                    Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.guide_sub_click_any, OnClickAny, null);
                    break;
                case GuideFinishType.e_pve_move:
                    Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.guide_player_state_change, OnPlayerStateChange, null);
                    break;
                case GuideFinishType.e_click_pve_node:
                    Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.guide_sub_click_pve_node, OnClickPveNode, null);
                    break;
                case GuideFinishType.e_battle_select:
                    Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.guide_sub_battle_select, OnBattleSelect, null);
                    break;
                case GuideFinishType.e_system_active:
                    Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.guide_sub_system_active, OnSystemActive, null);
                    break;
                case GuideFinishType.e_battle_array_up:
                    Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.guide_sub_battle_array_up, OnBattleArrayUp, null);
                    break;
                case GuideFinishType.e_battle_array_down:
                    Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.guide_sub_battle_array_down, OnBattleArrayDown, null);
                    break;
                case GuideFinishType.e_ui_create_finish:
                    Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.guide_sub_ui_create, OnUICreate, null);
                    break;
                case GuideFinishType.e_guide_ui_noclick:
                    // Registers no observer and only tells the guide UI to block clicks until
                    // UnRegisterMsg sends false.
                    GlobalFunction.SendNotification(ENotificationIDs.ui_guide_noclick_obj, true);
                    break;
                case GuideFinishType.e_battle_end:
                    Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.battle_end, OnBattleEnd, null);
                    break;
                case GuideFinishType.e_battle_turn:
                    Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.guide_sub_battle_turn_end, OnBattleTurn, null);
                    break;
                case GuideFinishType.e_ui_animation:
                    Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.guide_sub_anima_end, OnUIAnimationEnd, null);
                    break;
            }
        }
    }

    /// <summary>
    /// Mirrors RegisterMsg type by type. It must run on the old list before a new one is assigned,
    /// or the old observers, wait-click and no-click states remain.
    /// </summary>
    private void UnRegisterMsg()
    {
        // Null only before the first SetFinishType1 has built a list.
        if (_finish_condition == null)
            return;
        for (int i = 0; i < _finish_condition.Count; ++i)
        {
            switch (_finish_condition[i]._type)
            {
                case GuideFinishType.e_none:
                    break;
                case GuideFinishType.e_guide:
                    break;
                case GuideFinishType.e_click_button:
                    Singleton<NotificationCenter>.instance.RemoveObserver(this, ENotificationIDs.guide_sub_click_button, OnClickButton);
                    break;
                case GuideFinishType.e_time_out:
                    if (_timer_id != 0)
                    {
                        Singleton<TimerManager>.instance.StopTimer(_timer_id);
                        Singleton<TimerManager>.instance.RemoveTimer(_timer_id);
                    }
                    break;
                case GuideFinishType.e_story_end:
                    Singleton<NotificationCenter>.instance.RemoveObserver(this, ENotificationIDs.guide_sub_story_end, OnStoryEnd);
                    break;
                case GuideFinishType.e_ui_opened:
                    Singleton<NotificationCenter>.instance.RemoveObserver(this, ENotificationIDs.guide_ui_opened, OnUIOpened);
                    break;
                case GuideFinishType.e_ui_closeed:
                    Singleton<NotificationCenter>.instance.RemoveObserver(this, ENotificationIDs.CLOSE_PANEL, OnUIClosed);
                    break;
                case GuideFinishType.e_click_any:
                    GlobalFunction.SendNotification(ENotificationIDs.ui_guide_wait_click, false);
                    Singleton<NotificationCenter>.instance.RemoveObserver(this, ENotificationIDs.guide_sub_click_any, OnClickAny);
                    break;
                case GuideFinishType.e_pve_move:
                    Singleton<NotificationCenter>.instance.RemoveObserver(this, ENotificationIDs.guide_player_state_change, OnPlayerStateChange);
                    break;
                case GuideFinishType.e_click_pve_node:
                    Singleton<NotificationCenter>.instance.RemoveObserver(this, ENotificationIDs.guide_sub_click_pve_node, OnClickPveNode);
                    break;
                case GuideFinishType.e_battle_select:
                    Singleton<NotificationCenter>.instance.RemoveObserver(this, ENotificationIDs.guide_sub_battle_select, OnBattleSelect);
                    break;
                case GuideFinishType.e_system_active:
                    Singleton<NotificationCenter>.instance.RemoveObserver(this, ENotificationIDs.guide_sub_system_active, OnSystemActive);
                    break;
                case GuideFinishType.e_battle_array_up:
                    Singleton<NotificationCenter>.instance.RemoveObserver(this, ENotificationIDs.guide_sub_battle_array_up, OnBattleArrayUp);
                    break;
                case GuideFinishType.e_battle_array_down:
                    Singleton<NotificationCenter>.instance.RemoveObserver(this, ENotificationIDs.guide_sub_battle_array_down, OnBattleArrayDown);
                    break;
                case GuideFinishType.e_ui_create_finish:
                    Singleton<NotificationCenter>.instance.RemoveObserver(this, ENotificationIDs.guide_sub_ui_create, OnUICreate);
                    break;
                case GuideFinishType.e_guide_ui_noclick:
                    GlobalFunction.SendNotification(ENotificationIDs.ui_guide_noclick_obj, false);
                    break;
                case GuideFinishType.e_battle_end:
                    Singleton<NotificationCenter>.instance.RemoveObserver(this, ENotificationIDs.battle_end, OnBattleEnd);
                    break;
                case GuideFinishType.e_battle_turn:
                    Singleton<NotificationCenter>.instance.RemoveObserver(this, ENotificationIDs.guide_sub_battle_turn_end, OnBattleTurn);
                    break;
                case GuideFinishType.e_ui_animation:
                    Singleton<NotificationCenter>.instance.RemoveObserver(this, ENotificationIDs.guide_sub_anima_end, OnUIAnimationEnd);
                    break;
            }
        }
    }

    private void OnClickButton(INotification noti)
    {
        // Each body is cast to the type its sender uses. Int bodies in the handlers below become
        // their decimal text, so a config parameter "12" matches a body of 12.
        string para = (string)noti.Body;
        DoCheck(GuideFinishType.e_click_button, para);
    }

    private void OnStoryEnd(INotification noti)
    {
        int para = (int)noti.Body;
        DoCheck(GuideFinishType.e_story_end, para.ToString());
    }

    private void OnUIOpened(INotification noti)
    {
        string para = (string)noti.Body;
        DoCheck(GuideFinishType.e_ui_opened, para);
    }

    private void OnUIClosed(INotification noti)
    {
        string para = (string)noti.Body;
        DoCheck(GuideFinishType.e_ui_closeed, para);
    }

    private void OnPlayerStateChange(INotification noti)
    {
        // The notification body is ignored; the player's current node id is what gets matched.
        int para = PVEManager.Instance.PlayerTraveller.NodeId;
        DoCheck(GuideFinishType.e_pve_move, para.ToString());
    }

    private void OnClickPveNode(INotification noti)
    {
        int para = (int)noti.Body;
        DoCheck(GuideFinishType.e_click_pve_node, para.ToString());
    }

    private void OnBattleSelect(INotification noti)
    {
        string para = (string)noti.Body;
        DoCheck(GuideFinishType.e_battle_select, para);
    }

    private void OnSystemActive(INotification noti)
    {
        int para = (int)noti.Body;
        DoCheck(GuideFinishType.e_system_active, para.ToString());
    }

    private void OnBattleArrayUp(INotification noti)
    {
        int para = (int)noti.Body;
        DoCheck(GuideFinishType.e_battle_array_up, para.ToString());
    }

    private void OnBattleArrayDown(INotification noti)
    {
        int para = (int)noti.Body;
        DoCheck(GuideFinishType.e_battle_array_down, para.ToString());
    }

    private void OnUICreate(INotification noti)
    {
        string para = (string)noti.Body;
        DoCheck(GuideFinishType.e_ui_create_finish, para);
    }

    private void OnBattleEnd(INotification noti)
    {
        BattleInfo info = noti.Body as BattleInfo;
        // Battles are matched by the trigger id of the BattleInfo body.
        DoCheck(GuideFinishType.e_battle_end, info.triggerId.ToString());
    }

    private void OnBattleTurn(INotification noti)
    {
        int turn = (int)noti.Body;
        DoCheck(GuideFinishType.e_battle_turn, turn.ToString());
    }

    private void OnUIAnimationEnd(INotification noti)
    {
        string anima_name = (string)noti.Body;
        DoCheck(GuideFinishType.e_ui_animation, anima_name);
    }

    private void OnClickAny(INotification noti)
    {
        // A parameter other than "0" that parses to a nonzero id also sends guide_sub_click_menu.
        // For example, "15" sends menu 15 and then advances, while "0" or "abc" only advances. The
        // cached parameter is passed to DoCheck, so it matches the cached e_click_any condition
        // and any click advances.
        if(_cache_click_any_msg != "0")
        {
            int menu_id = 0;
            int.TryParse(_cache_click_any_msg, out menu_id);
            if(menu_id != 0)
            {
                GlobalFunction.SendNotification(ENotificationIDs.guide_sub_click_menu, menu_id);
            }
        }
        DoCheck(GuideFinishType.e_click_any, _cache_click_any_msg);
    }
}
