/*
 * Drives story sequences: each story id is looked up in StoryFsmConfig for a prefab name, the
 * prefab is loaded through ResourceManager, and the PlayMaker FSM registered with SetCurFsm runs
 * it, receiving skip and UI events through this class. The public fields hold playback state for
 * the current story that other code reads and writes, such as dialogue timing, speed, shake and
 * sound flags. EndStory tears a story down: it clears the story id and, unless the end is marked
 * illegal, reports completion to TriggerProxy and fires the triggers of the story ids set by
 * PushStoryList. It then destroys the FSM object, runs the end callback and stops story audio.
 * Camera helpers move and shake the PVE camera while a story holds control of it.
 */
using Game.PVE;
using GameStory;
using System;
using System.Collections.Generic;
using TDStruct;
using UnityEngine;

public class GameStoryProxy : Proxy<GameStoryProxy>
{
    /// <summary>
    /// Checked by StartStory; while it is false, no story can begin.
    /// </summary>
    private readonly bool OpenStory = true;

    //当前剧情是否播放
    public bool is_story_playing;

    //当前剧情播放时主角角色能否移动
    public bool is_story_can_moving;

    //当前剧情UI是否显示
    public bool is_ui_story_show;

    //当前剧情头像显示位置
    public ShowPos m_cur_story_icon = ShowPos._left;

    //剧情id对应资源名称
    public Dictionary<int, string> m_dic_storys;

    //当前剧情信息
    private GameStoryData m_cur_story;

    /// <summary>
    /// Set by the two-argument StartStory; EndStory takes it and runs it at most once.
    /// </summary>
    private Action m_story_end_action;

    //资源名称
    public string m_cur_left_res_name;
    public string m_cur_right_res_name;
    public string m_cur_left_emoji_name;
    public string m_cur_right_emoji_name;

    //动画状态名
    public string m_lihui_anim;
    //是否跳过加载立绘
    public bool m_skip_load_lihui;

    //是否播放音效，音效延迟播放
    public bool m_is_play_sound;
    public int m_sound_timer_id;
    //是否跳过显示音效
    public bool m_skip_sound;

    //是否播放视频，视频延迟播放
    public bool m_is_play_video;
    public int m_video_timer_id;
    //剧情中的视频是否可以中断
    public static bool m_video_can_skip = true;
    //默认监听器是否开启
    public bool m_defult_audio_listener;

    public Camera m_cache_camera;

    //镜头震动
    //当前界面镜头的震动
    public Vector3 m_shake_delta;
    //当前pve中镜头的震动
    public Vector3 m_shake_delta_scene_camera;
    //震动计时器
    public int m_screen_shake_timer;
    //震动衰减
    public float m_screen_shake_now_time;
    public float m_screen_shake_all_time;
    public bool m_screen_space;
    public int m_phone_shake_timer;
    public float m_phone_shake_now_time;
    public float m_phone_shake_all_time;
    public bool m_phone_space;

    /// <summary>
    /// Timer id of the running DoPveCameraMove; a non-zero value makes the next move stop the
    /// previous one first.
    /// </summary>
    public int m_camera_move_time_id;
    /// <summary>
    /// Seconds elapsed in the current camera move; StopPveCameraMove resets it to 0.
    /// </summary>
    public float m_camera_move_time;

    //是否跳过播放道具背景
    public bool m_skip_show_item;
    //是否播放道具背景
    public bool m_is_show_item;

    //对话开始时间，用来延迟对话结束时间
    public float m_talk_start_time;
    //对话不可跳过剩余时间
    public float m_talk_cant_skip_time;

    //当前剧情id
    public int m_cur_story_id;
    //计时器id
    public int m_cur_time_id;
    //是否是加速
    public bool m_is_play_speed;
    //是否等待点击
    public bool m_is_wait_click;
    //等待按钮计时器
    public int m_wait_click_timer;

    public float m_play_speed;
    //信件播放时间
    public float animationDuration;

    //剧情结束开界面开关是否关闭
    public bool m_story_open_ui;

    //剧情中遭遇战
    public bool m_is_story_fight;

    //ui显示隐藏
    public Dictionary<string, bool> m_show_hide;
    public GameStoryProxy()
    {
    }

    /// <summary>
    /// Creates the story record and the collections; most other methods dereference m_cur_story
    /// without checks, so this must run first (GameProxy.InitController calls it at startup).
    /// </summary>
    public override void Init()
    {
        base.Init();
        m_dic_storys = new Dictionary<int, string>();
        m_show_hide = new Dictionary<string, bool>();
        m_cur_story = new GameStoryData();
        m_shake_delta = Vector3.zero;
        m_shake_delta_scene_camera = Vector3.zero;
    }
    public void SetCurFsm(PlayMakerFSM p_fsm)
    {
        // With restart on enable turned off, calling EnableFsm(false) and then EnableFsm(true)
        // resumes the FSM instead of starting it over.
        p_fsm.Fsm.RestartOnEnable = false;
        m_cur_story._fsm = p_fsm;
    }
    public void EnableFsm(bool p_state)
    {
        m_cur_story._fsm.enabled = p_state;
    }

    public void EndStory(bool do_trigger = true,bool end_illegal = false)
    {
        // A story id of 0 means no story is active, so a second EndStory call does nothing.
        if (m_cur_story._stroy_id == 0)
        {
            return;
        }

        int cache_id = m_cur_story._stroy_id;
        // The id is cleared before notifications and callbacks run, so any EndStory reached from
        // them returns at the guard above.
        m_cur_story._stroy_id = 0;
        Debug.Log(CommonMsgConfig.instance.GetString(1136) + cache_id);
        GlobalFunction.SendNotification(ENotificationIDs.guide_sub_story_end, cache_id);
        // An illegal end, as passed by OnUIDisable, skips reporting completion to TriggerProxy and
        // firing the story triggers; otherwise do_trigger is sent as 1 or 0.
        if (!end_illegal)
        {
            Proxy<TriggerProxy>.Instance.OnTriggerCompleted(TriggerType.Story, do_trigger? 1:0);
            DoTrigger();
        }
        
        // Time scale is reset to 1 together with the playing and speed flags.
        Time.timeScale = 1;
        is_story_playing = false;
        m_is_play_speed = false;
        m_cur_left_res_name = string.Empty;
        m_cur_right_res_name = string.Empty;

        if (m_cur_story._fsm != null)
        {
            // DestroyImmediate removes the FSM's object within this frame, before the end callback
            // below runs.
            UnityEngine.Object.DestroyImmediate(m_cur_story._fsm.gameObject);
        }

        if (m_wait_click_timer > 0)
        {
            TimerManager.instance.RemoveTimer(m_wait_click_timer);
        }

        if (PVEManager.GetInstance != null)
        {
            PVEManager.Instance.GetStoryControlPveCamera = false;
        }

        if(m_story_end_action !=  null)
        {
            // The callback is cleared before it runs, so it fires at most once per story.
            Action t_end_action = m_story_end_action;
            m_story_end_action = null;
            t_end_action();
        }
        m_cur_story._fsm = null;
        m_cur_story._obj = null;
        StopStoryAudio();
    }

    /// <summary>
    /// Stops and disposes the story's music, dialogue and sound-effect channels, and unmutes
    /// background music and scene-object sound.
    /// </summary>
    private void StopStoryAudio()
    {
        AudioManager.Instance.StopAndDisposeAudio(AudioManager.AudioType.eOtherMusic);
        AudioManager.Instance.StopAndDisposeAudio(AudioManager.AudioType.eTalk);
        AudioManager.Instance.StopAndDisposeAudio(AudioManager.AudioType.eStorySF);
        AudioManager.Instance.MuteAudio(AudioManager.AudioType.eBGMusic, false);
        AudioManager.Instance.MuteAudio(AudioManager.AudioType.eSceneObj, false);
    }
    public void StartStory(int p_story_id,Action p_story_end_callback)
    {
        // The callback is stored before any check in StartStory(int), so it is kept even if that
        // call returns early.
        m_story_end_action = p_story_end_callback;
        StartStory(p_story_id);
    }
    public void StartStory(int p_story_id)
    {
        // Checks run in order: zero id, stories switched off, a story already playing; a missing
        // story record is only logged.
        if (p_story_id == 0)
        {
            Debug.Log(CommonMsgConfig.instance.GetString(1137));
            return;
        }

        if(!OpenStory)
        {
            Debug.Log(CommonMsgConfig.instance.GetString(1138));
            return;
        }

        if (is_story_playing)
        {
            Debug.Log(CommonMsgConfig.instance.GetString(1139));
            return;
        }

        if (m_cur_story == null)
        {
            Debug.Log(CommonMsgConfig.instance.GetString(1140));
        }

        //剧情打开状态
        m_cur_story._stroy_id = p_story_id;

        // The id is recorded before the prefab name is looked up; an id with no StoryFsm entry
        // returns here without marking a story as playing.
        string p_name = GetConfig(p_story_id);
        if (string.IsNullOrEmpty(p_name))
        {
            Debug.Log(CommonMsgConfig.instance.GetString(52));
            return;
        }

        Debug.Log(CommonMsgConfig.instance.GetString(1141)+p_story_id);

        // The story is marked as playing before the asynchronous load, so a second StartStory is
        // refused in the meantime; LoadError resets this flag and the id.
        is_story_playing = true;

        ResourceManager.Instance.LoadPrefabGO(p_name, p_name, LoadFinish, LoadError);
    }

    /// <summary>
    /// Sends the FSM's BigSkip event; without a registered FSM it does nothing.
    /// </summary>
    public void DoBigSkip()
    {
        if (m_cur_story._fsm != null)
        {
            m_cur_story._fsm.Fsm.Event("BigSkip");
        }
    }

    /// <summary>
    /// Sends the End event to the current FSM, if one is registered.
    /// </summary>
    public  void DoSmallSkip()
    {
        if (m_cur_story._fsm != null)
        {
            m_cur_story._fsm.Fsm.Event("End");
        }
    }

    /// <summary>
    /// Sends the UIOpen event to the current FSM, if one is registered.
    /// </summary>
    public void StartFsm()
    {
        if (m_cur_story._fsm != null)
        {
            m_cur_story._fsm.Fsm.Event("UIOpen");
        }
    }

    /// <summary>
    /// A line can be skipped once its no-skip time (Cant_skip_time) has passed since it started.
    /// </summary>
    public bool GetCanSkip()
    {
        // Both times use the timeSinceLevelLoad clock: with a start of 10.0 and a no-skip time of
        // 2.0, at 11.5 the difference of 1.5 is below 2.0 and skipping is refused; from 12.0 on it
        // is allowed.
        return Time.timeSinceLevelLoad - m_talk_start_time >= m_talk_cant_skip_time;
    }

    public void PushStoryList(string p_str)
    {
        // The list is cleared first, so input without exactly one '-' leaves it empty.
        m_cur_story._storys.Clear();

        string[] strs = p_str.Split('-');
        if (strs.Length != 2)
        {
            return ;
        }

        int s = GlobalFunction.StringToInt(strs[0]);
        int e = GlobalFunction.StringToInt(strs[1]);
        // The range is inclusive: "101-104" adds 101, 102, 103 and 104, while a start above the
        // end adds nothing.
        for (int i = s; i <= e; i++)
        {
            m_cur_story._storys.Add(i);
        }
    }

    public void SendCurFsmEvent(string p_event_name)
    {
        if (m_cur_story._fsm != null)
        {
            m_cur_story._fsm.Fsm.Event(p_event_name);
        }
    }

    public void OnUIDisable()
    {
        //遭遇战剧情，打斗期间ui关闭忽略
        if (m_is_story_fight)
        {
            return;
        }


        //如果当前界面是显示剧情的界面时，剧情结束后不打开当前界面
        if (m_story_open_ui)
        {
            return;
        }
        //所有的剧情关闭时
        GlobalFunction.ClosePanel("ui_story");

        // Passes end_illegal, so closing the story UI ends the story without reporting it to
        // TriggerProxy or firing its triggers.
        EndStory(true,true);
    }
    /// <summary>
    /// Movement is blocked only while a story is playing and that story has not allowed moving.
    /// </summary>
    public bool PVEGetCanMove()
    {
        if (is_story_playing)
        {
            if (is_story_can_moving)
            {
                return true;
            }
            return false;
        }
        return true;
    }

    /// <summary>
    /// Returns 0 when no story record exists or no story is active.
    /// </summary>
    public int GetCurStoryId()
    {
        if (m_cur_story == null)
        {
            return 0;
        }
        return m_cur_story._stroy_id;
    }

    public void LoadGameObject(string p_name,Action<string,GameObject> OnLoadFinish, Action<string> OnLoadError = null)
    {
        ResourceManager.Instance.LoadPrefabGO(p_name, p_name, OnLoadFinish, OnLoadError);
    }

    /// <summary>
    /// Only stores the loaded object; StartStory has already set the playing flag and the id.
    /// </summary>
    private void LoadFinish(string p_name,GameObject p_obj)
    {
        Debug.Log("######### LoadFinish " + p_name);
        m_cur_story._obj = p_obj;
    }

    private void LoadError(string p_name)
    {
        Debug.Log("######### LoadError " + p_name);
        is_story_playing = false;
        m_cur_story._stroy_id = 0;
    }

    /// <summary>
    /// Returns the FSM prefab name configured for a story id, or an empty string when the id has no
    /// StoryFsm entry.
    /// </summary>
    private string GetConfig(int id)
    {
        StoryFsm p_config = StoryFsmConfig.instance.Get(id);
        if (p_config != null)
        {
            return p_config.Fsm_name;
        }
        return string.Empty;
    }

    private void OnBigSkip()
    {

    }

    /// <summary>
    /// Walks the story ids filled in by PushStoryList; ids without a Story entry or without trigger
    /// ids are skipped.
    /// </summary>
    private void DoTrigger()
    {
        if (m_cur_story == null) { return; }
        if (m_cur_story._storys == null) { return; }

        if (m_cur_story._storys.Count > 0)
        {
            for (int i = 0; i < m_cur_story._storys.Count; i++)
            {
                Story p_story = StoryConfig.instance.Get(m_cur_story._storys[i]);
                if (p_story == null)
                {
                    continue;
                }

                if (p_story.Trigger_id != null && p_story.Trigger_id.Length > 0)
                {
                    // Each story's trigger ids are copied into a new list before being checked as
                    // story triggers.
                    List<int> list_trigger = new List<int>();
                    list_trigger.AddRange(p_story.Trigger_id);

                    Proxy<TriggerProxy>.Instance.CheckTrigger(list_trigger, TriggerType.Story);
                }
            }
        }
    }

    //战斗结束前台处理关闭剧情ui记录状态
    public void OnStoryBattleEnd()
    {
        // The name matches the default name Unity gives an instantiated ui_story prefab.
        Transform story_ui = Main.GetUIRoot().Find("ui_story(Clone)");
        if (story_ui != null)
        {
            Singleton<ViewControl>.instance.PushToStack(story_ui.GetComponent<ui_story>());
        }
    }

    /// <summary>
    /// Hands the PVE camera to the story; EndStory gives it back by clearing the same flag.
    /// </summary>
    public void ControlPveCamera()
    {
        if (PVEManager.GetInstance != null)
        {
            PVEManager.Instance.GetStoryControlPveCamera = true;
        }
    }
    public void DoPveCameraMove(StoryCameraMoveData p_data,Action p_call_back = null )
    {
        if (PVEManager.GetInstance == null) { return; }
        if (PVEManager.Instance.PVEMonoMain == null) { return; }

        Camera t_camera = PVEManager.Instance.PVEMonoMain.GetPVECamera();
        if (t_camera == null)
        {
            return ;
        }
        // A running move is stopped first, which also resets the elapsed time.
        if (m_camera_move_time_id != 0)
        {
            StopPveCameraMove();
        }

        //时间为0的时候位当做立即移动，速度为5
        float dis = Vector3.Distance(p_data._end_pos, t_camera.transform.localPosition);
        dis = Mathf.Abs(dis);
        float t_speed = 5;
        if (p_data._move_time != 0)
        {
            // Speed is distance over time: 10 units in 2 seconds gives 5 units per second.
            t_speed = dis / p_data._move_time;
        }

        // The direction is fixed from the camera's position when the move starts, so the camera
        // travels in a straight line toward the end point.
        Vector3 t_direction = p_data._end_pos - t_camera.transform.localPosition;
        t_direction = t_direction.normalized;
        m_camera_move_time_id = TimerManager.instance.AddLoopFrameTimerAction(1, (object t_data) =>
        {
            m_camera_move_time += Time.deltaTime;
            t_camera.transform.localPosition += t_direction * Time.deltaTime * t_speed;

            // With a move time of 0, the first tick already meets this test and the camera jumps
            // to the end; otherwise the final snap corrects any overshoot from the last frame
            // step.
            if (m_camera_move_time >= p_data._move_time)
            {
                StopPveCameraMove();
                t_camera.transform.localPosition = p_data._end_pos;
                if (p_call_back != null)
                {
                    p_call_back();
                }
            }
        });
    }

    private void StopPveCameraMove()
    {
        m_camera_move_time = 0;
        if (m_camera_move_time_id != 0)
        {
            TimerManager.instance.RemoveTimer(m_camera_move_time_id);
        }
    }

    /// <summary>
    /// Subtracts the current scene shake offset, undoing a PveCameraShake made with the same
    /// offset.
    /// </summary>
    public void PveCameraShakeBack()
    {
        if (PVEManager.GetInstance == null) { return; }
        if (PVEManager.Instance.PVEMonoMain == null) { return; }

        ControlPveCamera();
        Camera t_camera = PVEManager.Instance.PVEMonoMain.GetPVECamera();
        if (t_camera == null)
        {
            return;
        }
        t_camera.transform.localPosition -= m_shake_delta_scene_camera;
    }
    
    /// <summary>
    /// Takes camera control for the story and adds the shake offset to the camera position.
    /// </summary>
    public void PveCameraShake()
    {
        if (PVEManager.GetInstance == null) { return; }
        if (PVEManager.Instance.PVEMonoMain == null) { return; }

        ControlPveCamera();
        Camera t_camera = PVEManager.Instance.PVEMonoMain.GetPVECamera();
        if (t_camera == null)
        {
            return;
        }
        t_camera.transform.localPosition += m_shake_delta_scene_camera;
    }

    /// <summary>
    /// Removes the offset and then zeroes it, so later shake calls move the camera by nothing until
    /// a new offset is set.
    /// </summary>
    public void StopPveCameraShake()
    {
        if (PVEManager.GetInstance == null) { return; }
        if (PVEManager.Instance.PVEMonoMain == null) { return; }

        ControlPveCamera();
        Camera t_camera = PVEManager.Instance.PVEMonoMain.GetPVECamera();
        if (t_camera == null)
        {
            return;
        }
        t_camera.transform.localPosition -= m_shake_delta_scene_camera;
        m_shake_delta_scene_camera = Vector3.zero;
    }
}
