/*
 * Runs the story screen: the story state machine on Proxy<GameStoryProxy> sends notifications, and
 * each registered handler turns its body into visible UI. That UI covers talk lines with speaker
 * portraits, part and chapter titles, backgrounds, sounds, full-screen video, screen and phone
 * shakes, shown items, timed choice lists and black-screen captions. State that must outlive one
 * call is kept on the proxy singleton: skip flags, timer ids, current portrait and emoji names,
 * and shake accumulators. Loader callbacks and timer lambdas read that state back to decide
 * whether their result still applies. OnRefreshPanel hides every section and then starts the state
 * machine. OnSkipOne and OnSkipLogic set the skip flags and stop every running effect before
 * asking the proxy to advance.
 */
using GameStory;
using Game;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using HutongGames.PlayMaker.Actions.Behavior.STORY;
using System;
using TDStruct;
using PoolManager;
using Game.PVE;
using Newtonsoft.Json;
using Game.MainMenuScene;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using TMPro;

//剧情面板
class ui_story : BaseUIPanel
{
    /// <summary>
    /// Body of the ui_story_black_new notification, read by OnBlackNew: two caption lines that are
    /// typed one after the other, plus the whole display time in seconds.
    /// </summary>
    public class story_msg
    {
        public string _str;
        public string _str1;
        /// <summary>
        /// Whole caption duration. OnBlackNew schedules the fade-out at this value minus twice the
        /// length of the fade-in clip, counted from the end of the fade-in.
        /// </summary>
        public float _time;
    }
    private Button b_bg_click;

    private Transform b_talk;
    private YYRawImage b_bg;
    private Button b_skip;
    private Transform b_left_lihui;
    private Transform b_canvas_talk;
    private Image b_bg_right;
    private TextMeshProUGUI b_name_right;
    private Transform b_dianji_left;
    private Image b_bg_left;
    private TextMeshProUGUI b_name_left;
    private Transform b_dianji_right;
    private TextMeshProUGUI b_words;
    private Transform b_right_lihui;
    private Transform b_part;
    private TextMeshProUGUI b_title1;
    private TextMeshProUGUI b_title2;
    private Transform b_chapter;
    private TextMeshProUGUI b_chapter_text;
    //黑屏字幕
    private Transform b_blackpingmu;
    private TextMeshProUGUI b_black_desc;
    private TextMeshProUGUI b_black_desc1;
    /// <summary>
    /// Starts as black but OnRefreshPanel replaces it with a grey. ShowLeft and ShowRight use it to
    /// tint the portrait that is not speaking.
    /// </summary>
    private Color m_black_color = Color.black;
    private Transform b_choose;
    private GridLayoutGroup b_choose_grid;
    private Transform b_new_effect;
    private Transform b_mode;
    private Transform b_screenshot;
    private Transform b_wanglu;
    private Transform b_story_item;
    private Transform b_sound;
    private Button b_video_bg;
    private Transform b_video_player;
    /// <summary>
    /// Template for the pooled choice entries. ShowChooseList builds its prefab pool from this
    /// object's transform.
    /// </summary>
    private ui_story.choose_item b_t_choose_item;
    /// <summary>
    /// Shared by the talk, skip, video and click-wait code to tell whether text is still being
    /// typed on b_words.
    /// </summary>
    private TypeWriter m_type_writer = null;
    /// <summary>
    /// Written by OnUIVisable as the inverse of the requested visibility.
    /// </summary>
    private bool b_is_hide = false;
    /// <summary>
    /// Together with touchEnd, this is a two-stage press detector used by PlaySpeedClick: a press
    /// must begin and then end. OnPlaySpeed resets both flags before the wait starts.
    /// </summary>
    private bool touchStart = false;
    private bool touchEnd = false;
    /// <summary>
    /// Created lazily on the first ShowChooseList, reused for later choice lists, and destroyed in
    /// PoolDelete when the panel is destroyed.
    /// </summary>
    private PoolGroup m_mail_list_group;
    private PrefabPool m_mail_list_pool;
    /// <summary>
    /// Read position in the flat choice array. It moves forward by two per spawned entry, one step
    /// for the text and one for the event.
    /// </summary>
    private int _animIndex;
    /// <summary>
    /// Count of entries whose out animation has been started. While it is above zero, clicks on
    /// choices are ignored.
    /// </summary>
    private int _animIndexRemove;
    /// <summary>
    /// Id of the most recent staggered spawn timer from AddAnimItem. Each new spawn overwrites it,
    /// and OnDestroy removes whichever id is stored.
    /// </summary>
    private int _animTimer;

    public ui_story()
            : base()
    {
    }

    public override void SetPanlAttribite()
    {
        // Marks the panel as part of the UI stack; the flag is assigned before the base
        // implementation runs.
        IsInStack = true;

        base.SetPanlAttribite();
    }

    public override void AddComponentEvents()
    {
        Utility.AddButtonEvent(b_bg_click, OnBgClicked);
        Utility.AddButtonEvent(b_skip, OnSkipClicked);
        Utility.AddButtonEvent(b_video_bg, OnVideoBgClicked);
    }

    public override void RegNotifacationAndHandler()
    {
        // Each story notification id maps to one handler. The body type depends on the id: a
        // string, StoryPlayData, StoryShakeData, a boxed float or bool, StoryChoose.ChooseData or
        // story_msg.
        RegNotifacationAndHandler(ENotificationIDs.ui_story_talk, OnTalk);
        RegNotifacationAndHandler(ENotificationIDs.ui_story_skip, OnShowHideSkip);
        RegNotifacationAndHandler(ENotificationIDs.ui_story_part, OnPart);
        RegNotifacationAndHandler(ENotificationIDs.ui_story_chapter, OnChapter);
        RegNotifacationAndHandler(ENotificationIDs.ui_story_background, OnBackground);
        RegNotifacationAndHandler(ENotificationIDs.ui_story_sound, OnSound);
        RegNotifacationAndHandler(ENotificationIDs.ui_story_video, OnVideo);
        RegNotifacationAndHandler(ENotificationIDs.ui_story_screen_shake, OnScreenShake);
        RegNotifacationAndHandler(ENotificationIDs.ui_story_phone_shake, OnPhoneShake);
        RegNotifacationAndHandler(ENotificationIDs.ui_story_skip_one, OnSkipOne);
        RegNotifacationAndHandler(ENotificationIDs.ui_story_show_item, OnShowItem);
        RegNotifacationAndHandler(ENotificationIDs.ui_story_play_speed, OnPlaySpeed);
        RegNotifacationAndHandler(ENotificationIDs.ui_story_choose, OnChoose);
        RegNotifacationAndHandler(ENotificationIDs.ui_story_close, OnCloseAnim);
        RegNotifacationAndHandler(ENotificationIDs.ui_story_visable, OnUIVisable);
        RegNotifacationAndHandler(ENotificationIDs.ui_story_push_door, OnPushDoor);
        RegNotifacationAndHandler(ENotificationIDs.ui_story_black_new, OnBlackNew);
    }

    public override void OnRefreshPanel(System.Object obj)
    {
        // Set on every refresh and cleared again in OnDestroy, so the proxy can tell whether the
        // story UI is up.
        Proxy<GameStoryProxy>.Instance.is_ui_story_show = true;
        // Hides talk, part, chapter, choice and black-screen sections alike, so the first
        // notification from the state machine starts from an empty panel.
        SetVisable(false, false, false,false, false, false);
        // 100/255 is about 0.39, so the portrait that is not speaking is drawn mid-grey rather
        // than fully black.
        float t_v = (100.0f / 255.0f);
        m_black_color = new Color(t_v, t_v, t_v);

        Canvas t_canvas = transform.GetComponent<Canvas>();
        if (t_canvas != null)
        {
            t_canvas.sortingOrder = 0;
        }
        b_video_bg.gameObject.SetActive(false);
        b_story_item.gameObject.SetActive(false);
        b_sound.gameObject.SetActive(false);
        b_video_player.gameObject.SetActive(false);
        b_skip.gameObject.SetActive(false);
        b_choose.gameObject.SetActive(false);
        // The state machine starts only after every section is hidden. Its first notifications
        // therefore land on the reset panel.
        Proxy<GameStoryProxy>.Instance.StartFsm();
        Animation t_anim = b_talk.GetComponent<Animation>();
        // Stores the length of the ui_story_out clip on the proxy. OnCloseAnim later plays that
        // same clip. This requires an Animation with that clip on b_talk.
        Proxy<GameStoryProxy>.Instance.animationDuration = t_anim.GetClip("ui_story_out").length;
    }

    public override void OnDestroy()
    {
        // Returns the pooled choice entries before the base teardown runs.
        PoolDelete();
        base.OnDestroy();
        // OnSkipClicked and OnPlaySpeed change the global Time.timeScale. Closing the panel puts
        // it back to normal speed for the rest of the game.
        Time.timeScale = 1.0f;
        // Only the last staggered choice-spawn timer is cancelled here. A zero id means
        // AddAnimItem never scheduled one.
        if (_animTimer != 0)
        {
            Singleton<TimerManager>.instance.RemoveTimer(_animTimer);
        }
        Proxy<GameStoryProxy>.Instance.is_ui_story_show = false;
        // Tells other listeners that the story UI has gone, after the proxy flag is cleared.
        GlobalFunction.SendNotification(ENotificationIDs.ui_story_closeed, null);
    }

    public override bool GetCanClose()
    {
        // The panel refuses to close while the proxy reports that a story is still playing.
        if (Proxy<GameStoryProxy>.Instance.is_story_playing)
        {
            return false;
        }
        return true;
    }


    public override void OnSetActiveFalse()
    {
        Proxy<GameStoryProxy>.Instance.OnUIDisable();
    }



    private void OnEnable()
    {
        // Runs each time the panel becomes active, so any other stacked UI is hidden again
        // whenever the story view comes back.
        Singleton<ViewControl>.instance.StackHideAllUI();
    }

    private void OnTalk(INotification notification)
    {
        SetVisable(true, false, false,false, false, false);
        // The body is a Story config key written as text. OnTalkLogic parses it.
        string t_body = (string)notification.Body;
        OnTalkLogic(t_body);
    }

    private void OnShowHideSkip(INotification noti)
    {

    }

    private void OnPart(INotification noti)
    {
        // Only the part section stays visible; the "part" trigger restarts its animation when an
        // Animator is present.
        SetVisable(false, true, false,false, false, false);
        if (b_part != null)
        {
            Animator t_anim = b_part.GetComponent<Animator>();
            if (t_anim != null)
            {
                t_anim.SetTrigger("part");
            }
        }
        string t_title = (string)noti.Body;
        // Splits on either '&' or '|' and drops empty pieces. For example "Act&|Dawn" gives
        // ["Act", "Dawn"]. A single piece clears the second title. Three or more pieces leave both
        // titles unchanged.
        char[] t_spilist = { '&', '|' };
        string[] t_strs = t_title.Split(t_spilist, StringSplitOptions.RemoveEmptyEntries);
        if (t_strs.Length == 1)
        {
            b_title1.text = t_strs[0];
            b_title2.text = string.Empty;
        }
        else if (t_strs.Length == 2)
        {
            b_title1.text = t_strs[0];
            b_title2.text = t_strs[1];
        }
    }

    private void OnChapter(INotification noti)
    {
        SetVisable(false, false, true, false, false, false);
        if (b_chapter != null)
        {
            Animator t_anim = b_chapter.GetComponent<Animator>();
            if (t_anim != null)
            {
                t_anim.SetTrigger("chapter");
            }
        }
        string t_str = (string)noti.Body;
        // Only the exact two-character sequence "&|" becomes a line break. For example "Ch
        // 1&|Night" shows two lines, while a lone '&' or '|' is kept as text.
        b_chapter_text.text = t_str.Replace("&|", "\n");
    }

    private void OnBackground(INotification noti)
    {
        string t_res = (string)noti.Body;
        // An empty or null name hides the background instead of loading anything.
        if (string.IsNullOrEmpty(t_res))
        {
            b_bg.gameObject.SetActive(false);
            return;
        }
        b_bg.gameObject.SetActive(true);
        // Background images are looked up as story/<name>.png.
        GlobalFunction.ChangeRawImage(b_bg, string.Format("story/{0}.png", t_res), false);
    }

    private void OnSound(INotification noti)
    {
        // Bodies that are not StoryPlayData, and entries with no resource name, are ignored.
        StoryPlayData t_data = noti.Body as StoryPlayData;
        if (t_data == null)
        {
            return;
        }
        if (string.IsNullOrEmpty(t_data._res))
        {
            return;
        }
        // The flag is cleared before the load starts. A skip that arrives while loading sets it
        // back to true, and OnAudioLoaded then drops the clip.
        Proxy<GameStoryProxy>.Instance.m_skip_sound = false;
        // The resource name is passed twice to the loader, and OnAudioLoaded receives the clip
        // when loading finishes.
        ResourceManager.Instance.LoadCommonRes<AudioClip>(t_data._res, t_data._res, OnAudioLoaded);
    }

    void OnVideo(INotification noti)
    {
        StoryPlayData t_data = noti.Body as StoryPlayData;
        if(t_data==null)
        {
            return;
        }
        if(string.IsNullOrEmpty(t_data._res))
        {
            return;
        }
        // The entry's _time is passed along. DoVideoLogic itself returns early if a video timer is
        // already running.
        DoVideoLogic(t_data._res,t_data._time);
    }

    private void OnScreenShake(INotification noti)
    {
        StoryShakeData t_data = noti.Body as StoryShakeData;
        if(t_data==null)
        {
            return;
        }
        ScreenShakeLogic(t_data);
    }

    private void OnPhoneShake(INotification noti)
    {
        StoryShakeData t_data = noti.Body as StoryShakeData;
        if(t_data==null)
        {
            return;
        }
        PhoneShakeLogic(t_data);
    }

    private void OnSkipOne(INotification noti)
    {
        // While a video is playing and the static m_video_can_skip is false, a skip request is
        // dropped entirely.
        if(!GameStoryProxy.m_video_can_skip&&Proxy<GameStoryProxy>.Instance.m_is_play_video)
        {
            return;
        }
        // m_type_writer stays null until a line with text has played.
        if(m_type_writer!=null&&m_type_writer.GetIsWriting())
        {
            // The first skip only completes the line being typed. A further skip then takes the
            // full path below.
            m_type_writer.StopWriting();
            return;
        }
        // Effects are stopped before the proxy advances, so nothing from the old line keeps
        // running into the next one.
        OnSkipLogic();
        Proxy<GameStoryProxy>.Instance.DoSmallSkip();
    }

    /// <summary>
    /// Sets three skip flags so that pending asynchronous loads of sound, shown item and portrait
    /// throw their result away when it arrives. It then stops each running effect. Every Stop call
    /// returns early when its effect is not active, so with nothing running only the flags change.
    /// </summary>
    private void OnSkipLogic()
    {
        if (m_type_writer != null)
        {
            m_type_writer.StopWriting();
        }
        Proxy<GameStoryProxy>.Instance.m_skip_sound = true;
        Proxy<GameStoryProxy>.Instance.m_skip_show_item = true;
        Proxy<GameStoryProxy>.Instance.m_skip_load_lihui = true;
        StopSound();
        StopVideo();
        StopScreenShake();
        StopPhoneShake();
        RemoveShowItem();
    }

    private void OnShowItem(INotification noti)
    {
        string t_res = (string)noti.Body;
        if (string.IsNullOrEmpty(t_res))
        {
            return;
        }
        // Cleared before loading. A skip during the load sets it again, and load_item_call_back
        // then destroys the object it receives.
        Proxy<GameStoryProxy>.Instance.m_skip_show_item = false;
        Proxy<GameStoryProxy>.Instance.LoadGameObject(t_res, load_item_call_back);
    }

    private void OnPlaySpeed(INotification noti)
    {
        // The body is unboxed as a float. Zero or negative speeds never reach the overload.
        float t_play_speed = (float)noti.Body;
        if (t_play_speed > 0)
        {
            OnPlaySpeed(t_play_speed);
        }
    }

    private void OnChoose(INotification noti)
    {
        StoryChoose.ChooseData t_data = noti.Body as StoryChoose.ChooseData;
        // The talk section stays visible together with the choices, so the current line remains on
        // screen.
        SetVisable(true, false, false,false, true, false);
        // SetVisable above has just re-enabled bottom. The hide therefore lasts only until the
        // next SetVisable call.
        if(!t_data._show_talk)
        {
            b_talk.transform.Find("bottom").gameObject.SetActive(false);
        }
        // _str holds strings in pairs, the text and then the state-machine event, for example
        // ["Go", "evA", "Stay", "evB"]. It is copied into a string array for ShowChooseList.
        System.Object[] t_str = t_data._str;
        List<string> t_list = new List<string>();
        for (int i = 0; i < t_str.Length;i++ )
        {
            t_list.Add((string)t_str[i]);
        }
        ShowChooseList(t_list.ToArray());
    }

    private void OnCloseAnim(INotification noti)
    {
        Animation t_anim = b_talk.GetComponent<Animation>();
        // This is the clip whose length OnRefreshPanel stored on the proxy as animationDuration.
        t_anim.Play("ui_story_out");
    }

    private void OnUIVisable(INotification noti)
    {
        // True shows the panel and false hides it. b_is_hide records the hidden state.
        bool t_replay = (bool)noti.Body;
        b_is_hide = !t_replay;
        gameObject.SetActive(t_replay);
    }

    private void OnPushDoor(INotification noti)
    {
        // Hides the previous capture before PushDoor takes a new screenshot and shows it again.
        b_screenshot.gameObject.SetActive(false);
        PushDoor();
    }

    void OnBlackNew(INotification noti)
    {
        story_msg t_data = noti.Body as story_msg;
        b_black_desc.gameObject.SetActive(false);
        b_black_desc1.gameObject.SetActive(false);
        // Each caption rect is sized as character count times font size by one font size. For
        // example, 10 characters at size 36 give a 360 by 36 rect.
        float width=t_data._str.Length*b_black_desc.fontSize;
        RectTransform rt=b_black_desc.transform as RectTransform;
        rt.sizeDelta=new Vector2(width,b_black_desc.fontSize);
        float width1=t_data._str1.Length*b_black_desc1.fontSize;
        RectTransform rt1=b_black_desc1.transform as RectTransform;
        rt1.sizeDelta=new Vector2(width1,b_black_desc1.fontSize);
        // Only the black-screen section is shown; both caption texts were hidden above and appear
        // later from the timers.
        SetVisable(false, false, false,false, false, true);
        if (b_blackpingmu != null)
        {
            Animation t_anim = b_blackpingmu.GetComponent<Animation>();
            if (t_anim != null)
            {
                // The captions start only after ui_blackpingmu_hei has played for its clip length,
                // through the timer below.
                t_anim.Play("ui_blackpingmu_hei");
                AnimationClip t_clip = t_anim.GetClip("ui_blackpingmu_hei");
                Singleton<TimerManager>.instance.AddTimerAction(t_clip.length, (obj) =>
                {
                    // The timer can fire after the panel is destroyed. A destroyed Unity object
                    // compares equal to null, so the callback stops here.
                    if(b_blackpingmu==null)
                    {
                        return;
                    }
                    b_black_desc.text=string.Empty;
                    b_black_desc.gameObject.SetActive(true);
                    // The TypeWriter is reused between captions. ReSetText clears what the earlier
                    // caption left behind, and a new component is added only the first time.
                    TypeWriter t_type=b_black_desc.gameObject.GetComponent<TypeWriter>();
                    if(t_type==null)
                    {
                        t_type=b_black_desc.gameObject.AddComponent<TypeWriter>();
                    }
                    else
                    {
                        t_type.ReSetText();
                    }
                    t_type.SetWords(t_data._str);
                    t_type.SetSpeed(0.2f);
                    // The second line is not started here. It is started from a callback given to
                    // the first TypeWriter, so the two lines do not appear together.
                    t_type.SetTypeCallBack(null,()=>
                    {
                        b_black_desc1.text=string.Empty;
                        b_black_desc1.gameObject.SetActive(true);
                        TypeWriter t_type1=b_black_desc1.gameObject.GetComponent<TypeWriter>();
                        if(t_type1==null)
                        {
                            t_type1=b_black_desc1.gameObject.AddComponent<TypeWriter>();
                        }
                        else
                        {
                            t_type1.ReSetText();
                        }
                        t_type1.SetWords(t_data._str1);
                        t_type1.SetSpeed(0.2f);
                    });
                    // Schedules the fade-out. For example, with _time 6 and a 1-second clip, it
                    // fires 4 s after the fade-in ends, 5 s after the start. If ui_blackpingmu_bai
                    // is as long as the fade-in, the fade-out ends at 6 s.
                    Singleton<TimerManager>.instance.AddTimerAction(t_data._time - t_clip.length * 2, (a) =>
                    {
                        if(b_blackpingmu==null)
                        {
                            return;
                        }
                        b_black_desc.gameObject.SetActive(false);
                        b_black_desc1.gameObject.SetActive(false);
                        Animation t_anim1 = b_blackpingmu.GetComponent<Animation>();
                        if (t_anim1 != null)
                        {
                            t_anim1.Play("ui_blackpingmu_bai");
                        }
                    });
                });
            }
        }

    }

    /// <summary>
    /// Each flag switches one section. Missing sections are skipped. Every call re-enables b_talk's
    /// bottom child, which undoes the hide done in OnChoose.
    /// </summary>
    private void SetVisable(bool p_talk, bool p_part, bool p_chapter,bool p_push_door, bool p_choose,bool b_black_new)
    {
        if (b_talk != null)
        {
            b_talk.gameObject.SetActive(p_talk);
            b_talk.transform.Find("bottom").gameObject.SetActive(true);
        }
        if (b_part != null)
        {
            b_part.gameObject.SetActive(p_part);
        }

        if(b_chapter != null)
        {
            b_chapter.gameObject.SetActive(p_chapter);
        }
        if(b_choose!=null)
        {
            b_choose.gameObject.SetActive(p_choose);
        }
        if(b_blackpingmu!=null)
        {
            b_blackpingmu.gameObject.SetActive(b_black_new);
        }
    }

    private void OnBgClicked()
    {
        Debug.Log("OnBgClicked");
    }

    private void OnSkipClicked()
    {
        Debug.Log("OnSkipClicked");
        // Turns on fast play and sets the global Time.timeScale to the stored speed. This speeds
        // up every scaled-time timer and animation until OnPlaySpeed(1) or OnDestroy restores it.
        Proxy<GameStoryProxy>.Instance.m_is_play_speed = true;
        if(Time.timeScale!=Proxy<GameStoryProxy>.Instance.m_play_speed)
        {
            Time.timeScale = Proxy<GameStoryProxy>.Instance.m_play_speed;
        }
    }

    private void OnVideoBgClicked()
    {
        Debug.Log("OnVideoBgClicked");
        // Two checks must pass before a tap on the video background stops the video: the proxy's
        // general skip rule and the static video-skip flag.
        if(!Proxy<GameStoryProxy>.Instance.GetCanSkip())
        {
            return;
        }
        if(GameStoryProxy.m_video_can_skip)
        {
            StopVideo();
        }
    }

    private void OnTalkLogic(string words)
    {        
        int t_key = 0;
        // TryParse leaves the key at 0 on failure. A body that is not a number and a key of 0 both
        // log message 1304 and stop.
        int.TryParse(words, out t_key);
        if(t_key==0)
        {
            Debug.Log(Singleton<CommonMsgConfig>.instance.GetString(1304));
            return;
        }
        // A key with no config row logs message 1305 and nothing else happens for this line.
        Story t_story = Singleton<StoryConfig>.instance.Get(t_key);

        if(t_story==null)
        {
            Debug.Log(Singleton<CommonMsgConfig>.instance.GetString(1305));
            return;
        }

        if (!string.IsNullOrEmpty(t_story.Storys))
        {
            Proxy<GameStoryProxy>.Instance.PushStoryList(t_story.Storys);
        }
        // The time this line started and the row's Cant_skip_time are stored on the proxy
        // together.
        Proxy<GameStoryProxy>.Instance.m_talk_start_time = Time.timeSinceLevelLoad;
        Proxy<GameStoryProxy>.Instance.m_talk_cant_skip_time = t_story.Cant_skip_time;

        if (!string.IsNullOrEmpty(t_story.Text))
        {
            b_words.gameObject.SetActive(true);
            // One TypeWriter on b_words is kept for all lines. It is added only the first time a
            // line has text.
            m_type_writer = b_words.gameObject.GetComponent<TypeWriter>();
            if (m_type_writer == null)
            {
                m_type_writer = b_words.gameObject.AddComponent<TypeWriter>();
            }
            m_type_writer.SetWords(t_story.Text);
        }
        // If this row has no Text, a positive Speed is applied to the writer left over from an
        // earlier line.
        if (t_story.Speed > 0&&m_type_writer!=null)
        {
            m_type_writer.SetSpeed(t_story.Speed);
        }

        // A Play_speed above zero takes the same path as the ui_story_play_speed notification.
        if(t_story.Play_speed>0)
        {
            OnPlaySpeed(t_story.Play_speed);
        }

        if (!string.IsNullOrEmpty(t_story.Name))
        {
            // Pos picks which name plate shows the speaker name. Values other than the four left
            // and right variants leave both plates as they were.
            ShowPos t_show = (ShowPos)t_story.Pos;
            switch (t_show)
            {
                case ShowPos._left:
                case ShowPos._left_and_clear_right:
                    b_bg_right.gameObject.SetActive(false);
                    b_bg_left.gameObject.SetActive(true);
                    b_name_left.GetComponent<TextMeshProUGUI>().text = t_story.Name;
                    break;
                case ShowPos._right:
                case ShowPos._right_and_clear_left:
                    b_bg_right.gameObject.SetActive(true);
                    b_bg_left.gameObject.SetActive(false);
                    b_name_right.GetComponent<TextMeshProUGUI>().text = t_story.Name;
                    break;
                default:
                    break;
            }
        }

        if (!string.IsNullOrEmpty(t_story.Bg))
        {
            // "hide" and "show" only toggle the current background. Any other value is loaded from
            // story/<Bg>.png, and the image is shown in the load callback.
            if (t_story.Bg == "hide")
            {
                b_bg.gameObject.SetActive(false);
            }
            else if (t_story.Bg == "show")
            {
                b_bg.gameObject.SetActive(true);
            }
            else
            {
                GlobalFunction.ChangeRawImage(b_bg, string.Format("story/{0}.png", t_story.Bg),(t_image)=>{
                    b_bg.gameObject.SetActive(true);
                }, false); 
            }
        }
        // Sound is trimmed before the test, so a value of only whitespace plays nothing.
        if (!string.IsNullOrEmpty(t_story.Sound.Trim()))
        {
            Proxy<GameStoryProxy>.Instance.m_skip_sound = false;
            AudioManager.Instance.PlayAudio(AudioManager.AudioType.eTalk, t_story.Sound, AudioManager.AudioSpaceType.e2D, AudioManager.AudioCreateType.eOnly);
        }
        // A Video column does not play anything here; it only asks the proxy to advance one step.
        if(!string.IsNullOrEmpty(t_story.Video))
        {
            Proxy<GameStoryProxy>.Instance.DoSmallSkip();
  
        }
        if(!string.IsNullOrEmpty(t_story.Scree_shake))
        {
            // Needs exactly five comma-separated fields: shake type, shake target, pause time,
            // shake time and total time. For example "type,target,0.1,0.2,1.5" alternates 0.2 s of
            // shaking with 0.1 s of rest until 1.5 s have passed. Any other field count is
            // ignored.
            string[] t_array = t_story.Scree_shake.Split(',');
            if(t_array.Length==5)
            {
                StoryShakeData t_data = new StoryShakeData();
                t_data._type = (StoryShakeType)GlobalFunction.StringToInt(t_array[0]);
                t_data._shake = (StoryShake)GlobalFunction.StringToInt(t_array[1]);
                t_data._space_time = GlobalFunction.StringToFloat(t_array[2]);
                t_data._shake_time = GlobalFunction.StringToFloat(t_array[3]);
                t_data._total_time = GlobalFunction.StringToFloat(t_array[4]);
                ScreenShakeLogic(t_data);
            }
        }
        if(!string.IsNullOrEmpty(t_story.Phone_shake))
        {
            // Needs exactly three fields: pause time, vibrate time and total time, with the same
            // timing rules as the screen shake.
            string[] t_array = t_story.Phone_shake.Split(',');
            if(t_array.Length==3)
            {
                StoryShakeData t_data = new StoryShakeData();
                t_data._space_time = GlobalFunction.StringToFloat(t_array[0]);
                t_data._shake_time = GlobalFunction.StringToFloat(t_array[1]);
                t_data._total_time = GlobalFunction.StringToFloat(t_array[2]);
                PhoneShakeLogic(t_data);
            }
        }
        if(!string.IsNullOrEmpty(t_story.Camera_move))
        {
            // Needs exactly four fields: the end position x, y, z and the move time. The proxy
            // takes control of the PVE camera before the move starts.
            string[] t_array = t_story.Camera_move.Split(',');
            if(t_array.Length==4)
            {
                StoryCameraMoveData t_data = new StoryCameraMoveData();
                t_data._end_pos.x = GlobalFunction.StringToFloat(t_array[0]);
                t_data._end_pos.y = GlobalFunction.StringToFloat(t_array[1]);
                t_data._end_pos.z = GlobalFunction.StringToFloat(t_array[2]);
                t_data._move_time = GlobalFunction.StringToFloat(t_array[3]);
                Proxy<GameStoryProxy>.Instance.ControlPveCamera();
                Proxy<GameStoryProxy>.Instance.DoPveCameraMove(t_data);
            }
        }
        // Any item shown by the previous line is removed before this row may load a new one.
        RemoveShowItem();
        if (!string.IsNullOrEmpty(t_story.Special))
        {
            Proxy<GameStoryProxy>.Instance.m_skip_show_item = false;
            Proxy<GameStoryProxy>.Instance.LoadGameObject(t_story.Special, load_item_call_back);
        }
        // Stored for DoLihuiEnterLogic. It is reset to null when empty, so a row without enter
        // data turns the portrait animators off.
        if (!string.IsNullOrEmpty(t_story.Lihui_enter_type))
        {
            Proxy<GameStoryProxy>.Instance.m_lihui_anim = t_story.Lihui_enter_type;
        }
        else
        {
            Proxy<GameStoryProxy>.Instance.m_lihui_anim = null;
        }
        ShowPos t_story_icon = (ShowPos)t_story.Pos;
        // The two clear variants remove the opposite side's portrait at once, before the new
        // portrait is loaded.
        if (t_story_icon == ShowPos._left_and_clear_right)
        {
            //清除上一图的立绘
            if (b_right_lihui.childCount > 0)
            {
                GameObject.DestroyImmediate(b_right_lihui.GetChild(0).gameObject);
            }
        }
        else if (t_story_icon == ShowPos._right_and_clear_left)
        {
            //清除上一图的立绘
            if (b_left_lihui.childCount > 0)
            {
                GameObject.DestroyImmediate(b_left_lihui.GetChild(0).gameObject);
            }
        }

        switch(t_story_icon)
        {
            case ShowPos._left:
            case ShowPos._left_and_clear_right:
                // Rows without an Emoji fall back to the fixed name "kaixin". EmojiLogic switches
                // on the child with that name.
                if(string.IsNullOrEmpty(t_story.Emoji))
                {
                    Proxy<GameStoryProxy>.Instance.m_cur_left_emoji_name = "kaixin";
                }
                else
                {
                    Proxy<GameStoryProxy>.Instance.m_cur_left_emoji_name = t_story.Emoji;
                }
                // A new load starts only when the resource changed or the slot is empty. Otherwise
                // the existing model is shown again and only its emoji changes. m_cur_story_icon
                // tells load_call_back which side to fill.
                if (Proxy<GameStoryProxy>.Instance.m_cur_left_res_name != t_story.Lihui || b_left_lihui.transform.childCount == 0)
                {
                    Proxy<GameStoryProxy>.Instance.m_cur_left_res_name = t_story.Lihui;
                    Proxy<GameStoryProxy>.Instance.m_cur_story_icon = t_story_icon;
                    Proxy<GameStoryProxy>.Instance.m_skip_load_lihui = false;
                    // If the load fails, LoadErrorLeft still runs ShowLeft, so the highlight and
                    // enter animation play even without a model.
                    Proxy<GameStoryProxy>.Instance.LoadGameObject(t_story.Lihui, load_call_back, LoadErrorLeft);
                }
                else
                {
                    ShowLeft();
                    EmojiLogic();
                }
                break;
            case ShowPos._right:
            case ShowPos._right_and_clear_left:
                if (string.IsNullOrEmpty(t_story.Emoji))
                {
                    Proxy<GameStoryProxy>.Instance.m_cur_right_emoji_name = "kaixin";
                }
                else
                {
                    Proxy<GameStoryProxy>.Instance.m_cur_right_emoji_name = t_story.Emoji;
                }
                if (Proxy<GameStoryProxy>.Instance.m_cur_right_res_name != t_story.Lihui || b_right_lihui.transform.childCount == 0)
                {
                    Proxy<GameStoryProxy>.Instance.m_cur_right_res_name = t_story.Lihui;
                    Proxy<GameStoryProxy>.Instance.m_cur_story_icon = t_story_icon;
                    Proxy<GameStoryProxy>.Instance.m_skip_load_lihui = false;
                    Proxy<GameStoryProxy>.Instance.LoadGameObject(t_story.Lihui, load_call_back, LoadErrorRight);
                }
                else
                {
                    ShowRight();
                    EmojiLogic();
                }
                break;
            default:
                break;
        }

        // Only positive entries are kept. For example [3, 0, 5] becomes [3, 5]. Both filtered
        // lists must be non-empty and a PVEManager must exist for the rotation change to be sent.
        if (t_story.Rotation1 != null && t_story.Rotation1.Length > 0 && t_story.Rotation2 != null && t_story.Rotation2.Length > 0)
        {
            List<int> t_rotations1 = new List<int>();
            for (int i = 0; i < t_story.Rotation1.Length; i++)
            {
                if (t_story.Rotation1[i] > 0)
                {
                    t_rotations1.Add(t_story.Rotation1[i]);
                }
            }
            List<int> t_rotations2 = new List<int>();
            for (int i = 0; i < t_story.Rotation2.Length; i++)
            {
                if (t_story.Rotation2[i] > 0)
                {
                    t_rotations2.Add(t_story.Rotation2[i]);
                }
            }
            if (PVEManager.Instance != null && t_rotations1.Count > 0 && t_rotations2.Count > 0)
            {
                PVEManager.Instance.ChangeRotation(t_rotations1, t_rotations2);
            }
        }
    }

    /// <summary>
    /// Assigns the layer to the object and, depth-first, to every descendant, so a loaded model
    /// renders through the camera that draws its new parent.
    /// </summary>
    public static void set_layer(GameObject p_obj, int p_layer)
    {
        p_obj.layer = p_layer;
        if (p_obj.transform.childCount > 0)
        {
            for (int i = 0; i < p_obj.transform.childCount; i++)
            {
                set_layer(p_obj.transform.GetChild(i).gameObject,p_layer);
            }
        }
    }

    void load_call_back(string p_name, GameObject p_obj)
    {
        // A skip during loading, or a destroyed slot, throws the model away. The flag is reset so
        // that it cancels only this one load.
        if (Proxy<GameStoryProxy>.Instance.m_skip_load_lihui || b_left_lihui == null || b_right_lihui == null)
        {
            GameObject.DestroyImmediate(p_obj);
            Proxy<GameStoryProxy>.Instance.m_skip_load_lihui = false;
            return;
        }
        // The side is read from the proxy when the callback runs. If a later line started another
        // load, the later side is used.
        switch (Proxy<GameStoryProxy>.Instance.m_cur_story_icon)
        {
            case ShowPos._left:
            case ShowPos._left_and_clear_right:
                if (b_left_lihui.childCount > 0)
                {
                    GameObject.DestroyImmediate(b_left_lihui.GetChild(0).gameObject);
                }
                set_layer(p_obj, b_left_lihui.gameObject.layer);
                // The previous portrait was destroyed just above, so each slot holds at most one
                // child. The local transform is then reset to the slot origin.
                p_obj.transform.parent = b_left_lihui;
                p_obj.transform.localPosition = Vector3.zero;
                p_obj.transform.localRotation = Quaternion.Euler(0, 0, 0);
                p_obj.transform.localScale = Vector3.one;
                ShowLeft();
                break;
            case ShowPos._right:
            case ShowPos._right_and_clear_left:
                if (b_right_lihui.childCount > 0)
                {
                    GameObject.DestroyImmediate(b_right_lihui.GetChild(0).gameObject);
                }
                set_layer(p_obj, b_left_lihui.gameObject.layer);
                p_obj.transform.parent = b_right_lihui;
                p_obj.transform.localPosition = Vector3.zero;
                p_obj.transform.localRotation=Quaternion.Euler(0,0,0);
                p_obj.transform.localScale = Vector3.one;
                ShowRight();
                break;
        }
        // Runs after the model is attached so the emoji children of the new portrait are switched
        // too.
        EmojiLogic();
    }

    void LoadErrorLeft(string p_name)
    {
        ShowLeft();
    }

    void LoadErrorRight(string p_name)
    {
        ShowRight();
    }

    /// <summary>
    /// Tints every skinned and plain mesh under p_tran through the "_Color" property and sets its
    /// sorting order. Reading Renderer.material gives each renderer its own material instance.
    /// </summary>
    void SetItemColor(Transform p_tran,Color p_color,int p_order)
    {
        SkinnedMeshRenderer[] t_skins = p_tran.GetComponentsInChildren<SkinnedMeshRenderer>();
        foreach (SkinnedMeshRenderer t_skin in t_skins)
        {
            t_skin.material.SetColor("_Color", p_color);
            t_skin.sortingOrder = p_order;
        }
        MeshRenderer[] t_lists = p_tran.GetComponentsInChildren<MeshRenderer>();
        foreach (MeshRenderer t_list in t_lists)
        {
            t_list.material.SetColor("_Color", p_color);
            t_list.sortingOrder = p_order;
        }
    }

    void ShowLeft()
    {
        Animation t_anim = b_canvas_talk.GetComponent<Animation>();
        t_anim.Play();
        DoLihuiEnterLogic();
        // The speaker gets white and order 3, the listener gets the grey tint and order 1, so the
        // speaker is drawn in front.
        SetItemColor(b_left_lihui, Color.white, 3);
        SetItemColor(b_right_lihui, m_black_color,1);
    }

    void ShowRight()
    {
        Animation t_anim = b_canvas_talk.GetComponent<Animation>();
        t_anim.Play();
        DoLihuiEnterLogic();
        SetItemColor(b_right_lihui, Color.white, 3);
        SetItemColor(b_left_lihui, m_black_color, 1);
    }

    void DoLihuiEnterLogic()
    {
        // Both slots are returned to their origin before any enter animation, so offsets left by
        // earlier animations do not carry over.
        b_left_lihui.transform.localPosition = Vector3.zero;
        b_right_lihui.transform.localPosition = Vector3.zero;
        // With no enter data, both slot Animators are turned off so they stop driving position,
        // and the positions are zeroed again after that.
        if (string.IsNullOrEmpty(Proxy<GameStoryProxy>.Instance.m_lihui_anim))
        {
            Animator t_left_lihui_anim = b_left_lihui.GetComponent<Animator>();
            if (t_left_lihui_anim != null && t_left_lihui_anim.enabled)
            {
                t_left_lihui_anim.enabled = false;
            }
            Animator t_right_lihui_anim = b_right_lihui.GetComponent<Animator>();
            if (t_right_lihui_anim != null && t_right_lihui_anim.enabled)
            {
                t_right_lihui_anim.enabled = false;
            }
            b_left_lihui.transform.localPosition = Vector3.zero;
            b_right_lihui.transform.localPosition = Vector3.zero;
        }
        else
        {
            // Groups are separated by '$' and each group needs five comma fields. For example
            // "1,0,1,3,1$2,0.5,2,4,1" moves the left slot in from the left at once and the right
            // slot out to the right after 0.5 s. Groups with another field count are skipped.
            string[] t_strs = Proxy<GameStoryProxy>.Instance.m_lihui_anim.Split('$');
            if (t_strs == null)
            {
                return;
            }
            if (t_strs.Length == 0)
            {
                return;
            }
            for (int i = 0; i < t_strs.Length; i++)
            {
                string[] t_array = t_strs[i].Split(',');
                if (t_array == null)
                {
                    continue;
                }
                if (t_array.Length != 5)
                {
                    continue;
                }
                DoLihuiLogic(t_array);
            }
        }
    }

    /// <summary>
    /// Field order: slot (1 is left, 2 is right, anything else has no target), delay in seconds,
    /// mode (1 is in, 2 is out), direction (1 top, 2 bottom, 3 left, 4 right) and speed multiplier.
    /// </summary>
    void DoLihuiLogic(string[] p_str)
    {
        int t_pos_type = GlobalFunction.StringToInt(p_str[0]);
        Transform t_target = null;
        if (t_pos_type == 1)
        {
            t_target = b_left_lihui;
        }
        else if (t_pos_type == 2)
        {
            t_target = b_right_lihui;
        }
        float t_delay_starttime = GlobalFunction.StringToFloat(p_str[1]);
        int t_anim_from = GlobalFunction.StringToInt(p_str[2]);
        int t_anim_direct = GlobalFunction.StringToInt(p_str[3]);
        float t_speed = GlobalFunction.StringToFloat(p_str[4]);
        // A field that parsed to int.MaxValue or float.MaxValue drops the whole group before any
        // timer is added.
        if (t_pos_type == int.MaxValue)
        {
            return;
        }
        if (t_anim_from == int.MaxValue)
        {
            return;
        }
        if (t_anim_direct == int.MaxValue)
        {
            return;
        }
        if (t_delay_starttime == float.MaxValue)
        {
            return;
        }
        if (t_speed == float.MaxValue)
        {
            return;
        }
        // The numbers are packed into a float array and passed to the timer as its user data, then
        // read back inside the lambda.
        float[] t_params = { t_anim_from, t_anim_direct, t_speed };
        Singleton<TimerManager>.instance.AddTimerAction(t_delay_starttime, (t_obj) =>
        {
            if (t_obj == null)
            {
                return;
            }
            float[] t_nor_params = t_obj as float[];
            if (t_target != null)
            {
                Animator t_layer_anim = t_target.GetComponent<Animator>();
                if (t_layer_anim != null)
                {
                    if (!t_layer_anim.enabled)
                    {
                        t_layer_anim.enabled = true;
                    }
                    // The speed is multiplied rather than set. Two groups with speed 2 on the same
                    // Animator leave it at four times its earlier speed.
                    t_layer_anim.speed *= t_nor_params[2];
                    // Mode and direction together select one of eight trigger names, for example
                    // mode 1 with direction 3 fires "left_in". Values outside 1 to 4 fire nothing.
                    if (t_nor_params[0] == 1)
                    {
                        if (t_nor_params[1] == 1)
                        {
                            t_layer_anim.SetTrigger("top_in");
                        }
                        else if (t_nor_params[1] == 2)
                        {
                            t_layer_anim.SetTrigger("bottom_in");
                        }
                        else if (t_nor_params[1] == 3)
                        {
                            t_layer_anim.SetTrigger("left_in");
                        }
                        else if (t_nor_params[1] == 4)
                        {
                            t_layer_anim.SetTrigger("right_in");
                        }
                    }
                    else if (t_nor_params[0] == 2)
                    {
                        if (t_nor_params[1] == 1)
                        {
                            t_layer_anim.SetTrigger("top_out");
                        }
                        else if (t_nor_params[1] == 2)
                        {
                            t_layer_anim.SetTrigger("bottom_out");
                        }
                        else if (t_nor_params[1] == 3)
                        {
                            t_layer_anim.SetTrigger("left_out");
                        }
                        else if (t_nor_params[1] == 4)
                        {
                            t_layer_anim.SetTrigger("right_out");
                        }
                    }
                }
            }
        }, t_params, false);
    }

    /// <summary>
    /// For each slot's portrait, every direct child except those named with the "c_" prefix is
    /// active only when its name equals that side's current emoji name. "c_" children are left as
    /// they are.
    /// </summary>
    void EmojiLogic()
    {
        if (b_left_lihui.childCount > 0)
        {
            Transform t_tran = b_left_lihui.GetChild(0);
            for (int i = 0; i < t_tran.childCount; i++)
            {
                Transform t_child = t_tran.GetChild(i);
                if (t_child.gameObject.name.StartsWith("c_"))
                {
                    continue;
                }
                t_child.gameObject.SetActive(t_child.gameObject.name == Proxy<GameStoryProxy>.Instance.m_cur_left_emoji_name);
            }
        }
        if (b_right_lihui.childCount > 0)
        {
            Transform t_tran = b_right_lihui.GetChild(0);
            for (int i = 0; i < t_tran.childCount; i++)
            {
                Transform t_child = t_tran.GetChild(i);
                if (t_child.gameObject.name.StartsWith("c_"))
                {
                    continue;
                }
                t_child.gameObject.SetActive(t_child.gameObject.name == Proxy<GameStoryProxy>.Instance.m_cur_right_emoji_name);
            }
        }
    }

    void OpenAudioListener()
    {
        Transform t_root = Main.GetUIRoot();
        if (t_root == null)
        {
            return;
        }
        AudioListener t_listener = t_root.GetComponent<AudioListener>();
        if (t_listener == null)
        {
            return;
        }
        // Stores the listener's current enabled state on the proxy before forcing it on.
        // SetBackAudioListener later writes that stored value back.
        Proxy<GameStoryProxy>.Instance.m_defult_audio_listener = t_listener.enabled;
        if (!t_listener.enabled)
        {
            t_listener.enabled = true;
        }
    }

    void SetBackAudioListener()
    {
        Transform t_root = Main.GetUIRoot();
        if (t_root == null)
        {
            return;
        }
        AudioListener t_listener = t_root.GetComponent<AudioListener>();
        if (t_listener == null)
        {
            return;
        }
        t_listener.enabled = Proxy<GameStoryProxy>.Instance.m_defult_audio_listener;
    }

    void OnAudioLoaded(string res, AudioClip clip)
    {
        // A skip during loading sets this flag. The clip is dropped and the flag is consumed.
        if (Proxy<GameStoryProxy>.Instance.m_skip_sound)
        {
            Proxy<GameStoryProxy>.Instance.m_skip_sound = false;
            return;
        }
        // While a story sound timer is running, a newly loaded clip is ignored instead of
        // replacing the playing sound.
        if (Proxy<GameStoryProxy>.Instance.m_sound_timer_id != 0)
        {
            return;
        }
        if(b_sound==null)
        {
            return;
        }
        AudioSource t_source = b_sound.GetComponent<AudioSource>();
        if(t_source==null)
        {
            return;
        }
        OpenAudioListener();
        Proxy<GameStoryProxy>.Instance.m_is_play_sound = true;
        t_source.clip = clip;
        b_sound.gameObject.SetActive(true);
        t_source.Play();
        // The end timer uses the clip length. Its lambda hides b_sound and calls StopSound, which
        // removes this same timer and clears the id.
        float t_time = t_source.clip.length;
        Proxy<GameStoryProxy>.Instance.m_sound_timer_id = Singleton<TimerManager>.instance.AddTimerAction(t_time, (data) =>
        {
            if (b_sound != null)
            {
                b_sound.gameObject.SetActive(false);
            }
            StopSound();
        });
    }

    void StopSound()
    {
        // A zero timer id means no story sound is playing, so nothing is stopped or restored.
        if (Proxy<GameStoryProxy>.Instance.m_sound_timer_id == 0)
        {
            return;
        }
        if (b_sound == null)
        {
            return;
        }
        AudioSource t_source = b_sound.GetComponent<AudioSource>();
        if (t_source == null)
        {
            return;
        }
        Proxy<GameStoryProxy>.Instance.m_is_play_sound = false;
        t_source.Stop();
        t_source.clip = null;
        // Restores the listener state that OnAudioLoaded saved before playback.
        SetBackAudioListener();
        Singleton<TimerManager>.instance.RemoveTimer(Proxy<GameStoryProxy>.Instance.m_sound_timer_id);
        Proxy<GameStoryProxy>.Instance.m_sound_timer_id = 0;
    }

    void DoVideoLogic(string p_video,float p_time)
    {
        // A nonzero video timer id blocks a new video until StopVideo clears it.
        if (Proxy<GameStoryProxy>.Instance.m_video_timer_id != 0)
        {
            return;
        }
        if(b_video_player==null)
        {
            return;
        }
        if (b_sound == null)
        {
            return;
        }
        VideoPlayer t_player = b_video_player.GetComponent<VideoPlayer>();
        if (t_player == null)
        {
            return;
        }
        AudioSource t_source = b_sound.GetComponent<AudioSource>();
        if (t_source == null)
        {
            return;
        }
        OpenAudioListener();
        Proxy<GameStoryProxy>.Instance.m_is_play_video = true;
        if (m_type_writer != null)
        {
            m_type_writer.StopWriting();
        }
        // The main camera is turned off during the video and cached on the proxy. StopVideo turns
        // it back on.
        if (Camera.main != null && Camera.main.enabled)
        {
            Proxy<GameStoryProxy>.Instance.m_cache_camera = Camera.main;
            Camera.main.enabled = false;
        }
        CanvasScaler t_scaler = this.GetComponent<CanvasScaler>();
        if(t_scaler!=null)
        {
            // A CanvasScaler matching mostly by height makes the video fit vertically. Otherwise
            // it fits horizontally.
            if(t_scaler.matchWidthOrHeight>0.5f)
            {
                t_player.aspectRatio = VideoAspectRatio.FitVertically;
            }
            else
            {
                t_player.aspectRatio = VideoAspectRatio.FitHorizontally;
            }
        }
        // Any story sound is stopped without restoring the audio listener, because the listener
        // was just opened for the video.
        StopSoundOnPlayVideo();
        b_video_bg.gameObject.SetActive(true);
        b_talk.gameObject.SetActive(false);
        // The talk section and the main-menu scene are hidden while the video plays, and StopVideo
        // shows the scene again.
        if (MainMenuSceneManager.Instance.mMainMenuScene != null)
        {
            MainMenuSceneManager.Instance.mMainMenuScene.gameObject.SetActive(false);
        }
        StartCoroutine(AndroidPlayVideo(p_video));
    }

    System.Collections.IEnumerator AndroidPlayVideo(string p_video)
    {
        // Plays video/<name>.mp4 full screen on a black background, scaled to fit. Input cancels
        // it.
        Handheld.PlayFullScreenMovie("video/" + p_video + ".mp4", Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFit);
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        Debug.Log("Play Movie is finish !!!");
        // After two end-of-frame waits, the video state is torn down and the proxy is asked for a
        // big skip.
        StopVideo();
        Proxy<GameStoryProxy>.Instance.DoBigSkip();
    }

    /// <summary>
    /// Plays through the VideoPlayer on the UI root camera's near plane, with its single audio
    /// track routed into b_sound's AudioSource.
    /// </summary>
    void PlayVideoPlayer(string p_video,float p_time)
    {
        VideoPlayer t_player = b_video_player.GetComponent<VideoPlayer>();
        if(t_player==null)
        {
            return;
        }
        AudioSource t_audio = b_sound.GetComponent<AudioSource>();
        if(t_audio==null)
        {
            return;
        }
        t_player.renderMode = VideoRenderMode.CameraNearPlane;
        t_player.targetCamera = Main.UIRootCamera();
        t_player.source = VideoSource.Url;
        // The first seven characters of the resolved path are removed before it is used as the
        // URL.
        t_player.url = ResourcePath.GetVideoPath(p_video + ".mp4").Remove(0, 7);
        t_player.controlledAudioTrackCount = 1;
        t_player.SetTargetAudioSource(0, t_audio);
        b_sound.gameObject.SetActive(true);
        b_video_player.gameObject.SetActive(true);
        // Play starts in Prepared once preparation completes, not right after Prepare is called.
        t_player.prepareCompleted += Prepared;
        t_player.Prepare();
        t_player.errorReceived += ErrorReceived;
        t_player.frameDropped += FrameDropped;
        // Stops the video after p_time seconds. Storing the id also blocks DoVideoLogic until
        // StopVideo clears it.
        Proxy<GameStoryProxy>.Instance.m_video_timer_id = Singleton<TimerManager>.instance.AddTimerAction(p_time, (data) =>
        {
            StopVideo();
        });
    }

    void Prepared(VideoPlayer vPlayer)
    {
        Debug.Log("############ End reached!");
        vPlayer.Play();
    }

    void ErrorReceived(VideoPlayer vPlayer, string msg)
    {
        Debug.Log("############ ErrorReceived! " + msg);
    }

    void FrameDropped(VideoPlayer vPlayer)
    {
        Debug.Log("############ FrameDropped! ");
    }

    /// <summary>
    /// Stops the story sound in the same way as StopSound, except that it leaves the audio listener
    /// as it is.
    /// </summary>
    void StopSoundOnPlayVideo()
    {
        if (Proxy<GameStoryProxy>.Instance.m_sound_timer_id == 0)
        {
            return;
        }
        if (b_sound == null)
        {
            return;
        }
        AudioSource t_source = b_sound.GetComponent<AudioSource>();
        if (t_source == null)
        {
            return;
        }
        Proxy<GameStoryProxy>.Instance.m_is_play_sound = false;
        t_source.Stop();
        t_source.clip = null;
        if (Proxy<GameStoryProxy>.Instance.m_sound_timer_id != 0)
        {
            Singleton<TimerManager>.instance.RemoveTimer(Proxy<GameStoryProxy>.Instance.m_sound_timer_id);
        }
        Proxy<GameStoryProxy>.Instance.m_sound_timer_id = 0;
    }

    /// <summary>
    /// Does nothing unless a video is playing; any null among the sound, video player or their
    /// components also stops the teardown early.
    /// </summary>
    void StopVideo()
    {
        if (!Proxy<GameStoryProxy>.Instance.m_is_play_video)
        {
            return;
        }
        if (b_sound == null)
        {
            return;
        }
        AudioSource t_source = b_sound.GetComponent<AudioSource>();
        if (t_source == null)
        {
            return;
        }
        if (b_video_player == null)
        {
            return;
        }
        VideoPlayer t_player = b_video_player.GetComponent<VideoPlayer>();
        if (t_player == null)
        {
            return;
        }
        // Turns the cached main camera back on, undoing the switch-off in DoVideoLogic.
        if (Proxy<GameStoryProxy>.Instance.m_cache_camera != null)
        {
            Proxy<GameStoryProxy>.Instance.m_cache_camera.enabled = true;
        }
        Proxy<GameStoryProxy>.Instance.m_is_play_video = false;
        if (t_player != null)
        {
            t_player.Stop();
        }
        if (t_source != null)
        {
            t_source.Stop();
        }
        if (b_sound != null)
        {
            b_sound.gameObject.SetActive(false);
        }
        if (b_video_player != null)
        {
            b_video_player.gameObject.SetActive(false);
        }
        // Puts the listener back to the state saved when the video started.
        SetBackAudioListener();
        if (b_video_bg != null)
        {
            b_video_bg.gameObject.SetActive(false);
        }
        // The timer id is cleared after everything else is restored.
        if (Proxy<GameStoryProxy>.Instance.m_video_timer_id != 0)
        {
            Singleton<TimerManager>.instance.RemoveTimer(Proxy<GameStoryProxy>.Instance.m_video_timer_id);
        }
        Proxy<GameStoryProxy>.Instance.m_video_timer_id = 0;
        // Shows the main-menu scene again, after it was hidden for the video.
        if (MainMenuSceneManager.Instance.mMainMenuScene != null)
        {
            MainMenuSceneManager.Instance.mMainMenuScene.gameObject.SetActive(true);
        }
    }

    void ScreenShakeLogic(StoryShakeData t_data)
    {
        // The starting value is always replaced: strong shakes use 8 and every other type uses 3.
        float t_strength = 5.0f;
        if(t_data._type==StoryShakeType.strong)
        {
            t_strength = 8;
        }
        else
        {
            t_strength = 3;
        }
        // Only one screen shake runs at a time. A request made while one is running is ignored.
        if (Proxy<GameStoryProxy>.Instance.m_screen_shake_timer != 0)
        {
            return;
        }
        // Runs every frame. The phase flag m_screen_space alternates a pause of _space_time with
        // shaking for _shake_time until _total_time has passed. The phase flag and phase clock
        // persist on the proxy between shakes.
        Proxy<GameStoryProxy>.Instance.m_screen_shake_timer = Singleton<TimerManager>.instance.AddLoopFrameTimerAction(1, (obj) =>
        {
            // Time.deltaTime is scaled, so a faster Time.timeScale also shortens the shake phases
            // in real time.
            Proxy<GameStoryProxy>.Instance.m_screen_shake_now_time += Time.deltaTime;
            Proxy<GameStoryProxy>.Instance.m_screen_shake_all_time += Time.deltaTime;
            // Ends once the total time passes or the panel is gone; a scene-only shake never moved
            // b_talk, so its offset is cleared before StopScreenShake removes the timer.
            if (b_talk == null || Proxy<GameStoryProxy>.Instance.m_screen_shake_all_time >= t_data._total_time)
            {
                if(!GetShakeUI(t_data._shake))
                {
                    Proxy<GameStoryProxy>.Instance.m_shake_delta = Vector3.zero;
                }
                StopScreenShake();
                if (GetShakeScene(t_data._shake))
                {
                    Proxy<GameStoryProxy>.Instance.StopPveCameraShake();
                }
                return;
            }
            if (Proxy<GameStoryProxy>.Instance.m_screen_space)
            {
                if (Proxy<GameStoryProxy>.Instance.m_screen_shake_now_time >= t_data._space_time)
                {
                    Proxy<GameStoryProxy>.Instance.m_screen_shake_now_time = 0.0f;
                    Proxy<GameStoryProxy>.Instance.m_screen_space = false;
                }
            }
            else
            {
                if (Proxy<GameStoryProxy>.Instance.m_screen_shake_now_time >= t_data._shake_time)
                {
                    Proxy<GameStoryProxy>.Instance.m_screen_shake_now_time = 0.0f;
                    Proxy<GameStoryProxy>.Instance.m_screen_space = true;
                }
                if (GetShakeUI(t_data._shake))
                {
                    // The previous frame's offset is removed before a new one is added, so b_talk
                    // wobbles around its rest position and does not drift.
                    b_talk.localPosition -= Proxy<GameStoryProxy>.Instance.m_shake_delta;
                }
                if (GetShakeScene(t_data._shake))
                {
                    Proxy<GameStoryProxy>.Instance.PveCameraShakeBack();
                }
                Proxy<GameStoryProxy>.Instance.m_shake_delta_scene_camera = UnityEngine.Random.insideUnitSphere;
                // A random point in the unit sphere is scaled by the strength for the UI, with z
                // cleared. The scene camera keeps the raw point with y cleared. For example, (0.5,
                // -0.2, 0.3) at strength 8 gives a UI offset of (4, -1.6, 0) and a camera offset
                // of (0.5, 0, 0.3).
                Proxy<GameStoryProxy>.Instance.m_shake_delta = Proxy<GameStoryProxy>.Instance.m_shake_delta_scene_camera * t_strength;
                Proxy<GameStoryProxy>.Instance.m_shake_delta.z = 0.0f;
                Proxy<GameStoryProxy>.Instance.m_shake_delta_scene_camera.y = 0.0f;
                if (GetShakeUI(t_data._shake))
                {
                    b_talk.localPosition += Proxy<GameStoryProxy>.Instance.m_shake_delta;
                }
                if (GetShakeScene(t_data._shake))
                {
                    Proxy<GameStoryProxy>.Instance.PveCameraShake();
                }
            }
        });
    }

    void StopScreenShake()
    {
        if (Proxy<GameStoryProxy>.Instance.m_screen_shake_timer == 0)
        {
            return;
        }
        if (b_talk != null)
        {
            // Removes the last UI offset so b_talk ends at its rest position. The phase flag and
            // phase clock are not reset.
            b_talk.localPosition -= Proxy<GameStoryProxy>.Instance.m_shake_delta;
        }
        Proxy<GameStoryProxy>.Instance.m_screen_shake_all_time = 0.0f;
        Proxy<GameStoryProxy>.Instance.m_shake_delta = Vector3.zero;
        Singleton<TimerManager>.instance.RemoveTimer(Proxy<GameStoryProxy>.Instance.m_screen_shake_timer);
        Proxy<GameStoryProxy>.Instance.m_screen_shake_timer = 0;
    }

    /// <summary>
    /// True for targets that move the panel: ui and ui_scene.
    /// </summary>
    bool GetShakeUI(StoryShake _shake)
    {
        if(_shake==StoryShake.ui||_shake==StoryShake.ui_scene)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True for targets that move the PVE camera: scene and ui_scene.
    /// </summary>
    bool GetShakeScene(StoryShake _shake)
    {
        if (_shake == StoryShake.scene || _shake == StoryShake.ui_scene)
        {
            return true;
        }
        return false;
    }

    void PhoneShakeLogic(StoryShakeData t_data)
    {
        // Only one phone shake runs at a time, in the same way as the screen shake.
        if (Proxy<GameStoryProxy>.Instance.m_phone_shake_timer != 0)
        {
            return;
        }
        Proxy<GameStoryProxy>.Instance.m_phone_shake_timer = Singleton<TimerManager>.instance.AddLoopFrameTimerAction(1, (obj) =>
        {
            Proxy<GameStoryProxy>.Instance.m_phone_shake_now_time += Time.deltaTime;
            Proxy<GameStoryProxy>.Instance.m_phone_shake_all_time += Time.deltaTime;
            // Once the total time passes, the shake ends inside its own timer and clears its id.
            if (Proxy<GameStoryProxy>.Instance.m_phone_shake_all_time >= t_data._total_time)
            {
                Proxy<GameStoryProxy>.Instance.m_phone_shake_all_time = 0.0f;
                Singleton<TimerManager>.instance.RemoveTimer(Proxy<GameStoryProxy>.Instance.m_phone_shake_timer);
                Proxy<GameStoryProxy>.Instance.m_phone_shake_timer = 0;
                return;
            }
            if (Proxy<GameStoryProxy>.Instance.m_phone_space)
            {
                if (Proxy<GameStoryProxy>.Instance.m_phone_shake_now_time >= t_data._space_time)
                {
                    Proxy<GameStoryProxy>.Instance.m_phone_shake_now_time = 0.0f;
                    Proxy<GameStoryProxy>.Instance.m_phone_space = false;
                }
            }
            else
            {
                if (Proxy<GameStoryProxy>.Instance.m_phone_shake_now_time >= t_data._shake_time)
                {
                    Proxy<GameStoryProxy>.Instance.m_phone_shake_now_time = 0.0f;
                    Proxy<GameStoryProxy>.Instance.m_phone_space = true;
                }
                else
                {
                    // Vibrates on every frame of the shaking phase except the frame that ends it.
                    // For example, 0.2 s of shaking at 60 frames per second gives about 11 vibrate
                    // calls.
                    Handheld.Vibrate();
                }
            }
        });
    }

    void StopPhoneShake()
    {
        if (Proxy<GameStoryProxy>.Instance.m_phone_shake_timer == 0)
        {
            return;
        }
        // Resets only the total time. The phase clock and phase flag remain for the next shake.
        Proxy<GameStoryProxy>.Instance.m_phone_shake_all_time = 0.0f;
        Singleton<TimerManager>.instance.RemoveTimer(Proxy<GameStoryProxy>.Instance.m_phone_shake_timer);
        Proxy<GameStoryProxy>.Instance.m_phone_shake_timer = 0;
    }

    void load_item_call_back(string p_name, GameObject p_obj)
    {
        // The panel may have been destroyed while the item loaded. In that case the object is
        // destroyed.
        if (b_story_item == null)
        {
            GameObject.DestroyImmediate(p_obj);
            return;
        }
        if (Proxy<GameStoryProxy>.Instance.m_skip_show_item)
        {
            Proxy<GameStoryProxy>.Instance.m_skip_show_item = false;
            GameObject.DestroyImmediate(p_obj);
            return;
        }
        // Marks the item as shown so RemoveShowItem knows there is something to clear. Any older
        // child is replaced.
        Proxy<GameStoryProxy>.Instance.m_is_show_item = true;
        b_story_item.gameObject.SetActive(true);
        if (b_story_item.childCount > 0)
        {
            GameObject.DestroyImmediate(b_story_item.GetChild(0).gameObject);
        }
        set_layer(p_obj, b_story_item.gameObject.layer);
        // Passing false keeps the prefab's local layout under b_story_item. The "move" trigger
        // then starts its animation when an Animator is present.
        p_obj.transform.SetParent(b_story_item, false);
        Animator t_anim = p_obj.GetComponent<Animator>();
        if (t_anim != null)
        {
            t_anim.SetTrigger("move");
        }
    }

    /// <summary>
    /// Returns early when no item is marked as shown.
    /// </summary>
    void RemoveShowItem()
    {
        if (!Proxy<GameStoryProxy>.Instance.m_is_show_item)
        {
            return;
        }
        b_story_item.gameObject.SetActive(false);
        if (b_story_item.childCount > 0)
        {
            GameObject.DestroyImmediate(b_story_item.GetChild(0).gameObject);
        }
        Proxy<GameStoryProxy>.Instance.m_is_show_item = false;
    }

    void OnPlaySpeed(float p_play_speed)
    {
        // Speed 1 arriving during fast play ends fast play. It pauses the state machine, waits for
        // a tap, puts Time.timeScale back to 1 and clears the fast-play flag.
        if (p_play_speed == 1.0f && Proxy<GameStoryProxy>.Instance.m_is_play_speed)
        {
            touchStart = false;
            touchEnd = false;
            Proxy<GameStoryProxy>.Instance.m_is_wait_click = true;
            Proxy<GameStoryProxy>.Instance.EnableFsm(false);
            PlaySpeedClick();
            Time.timeScale = p_play_speed;
            Proxy<GameStoryProxy>.Instance.m_is_play_speed = false;
        }
        // The skip button is shown only for speeds above 1.
        b_skip.gameObject.SetActive(p_play_speed > 1.0f);
        // Only speeds of 1 or more are stored. For example, 0.5 hides the skip button but keeps
        // the previously stored speed.
        if (p_play_speed >= 1.0f)
        {
            Proxy<GameStoryProxy>.Instance.m_play_speed = p_play_speed;
        }
    }

    void PlaySpeedClick()
    {
        // Any earlier wait timer is removed before a new one starts, so only one wait loop is
        // checking for the tap.
        if (Proxy<GameStoryProxy>.Instance.m_wait_click_timer > 0)
        {
            Singleton<TimerManager>.instance.RemoveTimer(Proxy<GameStoryProxy>.Instance.m_wait_click_timer);
        }
        Proxy<GameStoryProxy>.Instance.m_wait_click_timer = Singleton<TimerManager>.instance.AddLoopFrameTimerAction(1, (a) =>
        {
            if (m_type_writer == null)
            {
                return;
            }
            // Taps made while text is still being typed are not counted; they only take effect
            // after typing ends.
            if (m_type_writer.GetIsWriting())
            {
                return;
            }
            // A touch that begins or a left mouse press arms the detector. The matching end or
            // release can be seen on the same frame or a later one.
            if (!touchStart)
            {
                for (int i = 0; i < Input.touchCount; ++i)
                {
                    if (Input.GetTouch(i).phase == TouchPhase.Began)
                    {
                        touchStart = true;
                        break;
                    }
                }
                if (Input.GetMouseButtonDown(0))
                {
                    touchStart = true;
                }
            }
            if(touchStart)
            {
                for (int i = 0; i < Input.touchCount; ++i)
                {
                    if (Input.GetTouch(i).phase == TouchPhase.Ended)
                    {
                        touchEnd = true;
                        break;
                    }
                }
                if (Input.GetMouseButtonUp(0))
                {
                    touchEnd = true;
                }
            }            
            // On release, the state machine is resumed, this loop removes itself and the proxy
            // advances one step.
            if(touchEnd)
            {
                Proxy<GameStoryProxy>.Instance.EnableFsm(true);
                Singleton<TimerManager>.instance.RemoveTimer(Proxy<GameStoryProxy>.Instance.m_wait_click_timer);
                Proxy<GameStoryProxy>.Instance.DoSmallSkip();
            }
        });
    }

    void ShowChooseList(string[] p_data)
    {
        if (p_data == null)
        {
            return;
        }
        b_choose.gameObject.SetActive(true);
        // The "story_choose_list" pool group is created only once, from the template entry.
        if (m_mail_list_group == null)
        {
            m_mail_list_group = PoolManager.PoolManager.groups.Create("story_choose_list");
            m_mail_list_pool = new PrefabPool();
            m_mail_list_pool.logMessages = false;
            m_mail_list_pool.prefab = b_t_choose_item.transform;
            m_mail_list_group.CreatePool(m_mail_list_pool);
        }
        // Returns every entry from an earlier list to the pool and resets both animation counters
        // before spawning.
        m_mail_list_group.DespawnAll();
        _animIndex = 0;
        _animIndexRemove = 0;
        AddAnimItem(p_data);
    }

    /// <summary>
    /// Spawns one entry, takes two array slots, and schedules the next entry 0.2 s later. With
    /// ["Go", "evA", "Stay", "evB"], "Go" appears at once and "Stay" after 0.2 s.
    /// </summary>
    void AddAnimItem(string[] p_data)
    {
        if (_animIndex >= p_data.Length)
        {
            return;
        }
        ui_story.choose_item t_item = m_mail_list_group.Spawn(b_t_choose_item.transform, b_choose_grid.transform).GetComponent<ui_story.choose_item>();
        t_item.transform.SetParent(b_choose_grid.transform, false);
        t_item.transform.SetAsLastSibling();
        t_item.b_desc.text = p_data[_animIndex];
        _animIndex++;
        // With an odd count, the last text is spawned without an event or click handler being
        // assigned to it.
        if (_animIndex >= p_data.Length)
        {
            return;
        }
        t_item._event = p_data[_animIndex];
        Utility.SetButtonEvent(t_item.b_item, OnClickChooseItem);
        _animIndex++;
        if (_animIndex < p_data.Length)
        {
            // Each new spawn timer id overwrites _animTimer. OnDestroy cancels only the latest
            // one.
            _animTimer = Singleton<TimerManager>.instance.AddTimerAction(0.2f, (obj) =>
            {
                AddAnimItem(p_data);
            });
        }
    }

    /// <summary>
    /// Plays the out clip on each grid child in turn, waiting for each clip's length, so the
    /// entries leave one by one.
    /// </summary>
    void RemoveAnimItem(choose_item t_item)
    {
        if (_animIndexRemove < b_choose_grid.transform.childCount)
        {
            Animation t_anim = b_choose_grid.transform.GetChild(_animIndexRemove).GetComponent<Animation>();
            t_anim.Play("ui_story_tchoose_out");
            float t_time = t_anim.GetClip("ui_story_tchoose_out").length;
            _animIndexRemove++;
            Singleton<TimerManager>.instance.AddTimerAction(t_time, (obj) =>
            {
                RemoveAnimItem(t_item);
            });
        }
        else
        {
            // The chosen entry's event goes to the state machine only after every out animation
            // has finished.
            Proxy<GameStoryProxy>.Instance.SendCurFsmEvent(t_item._event);
            b_choose.gameObject.SetActive(false);
            //防止关闭动画后再次打开时位置不对
            for (int i = 0; i < b_choose_grid.transform.childCount; i++)
            {
                // Both the button and the text are put back at their local origin on each entry.
                ui_story.choose_item t_reset = b_choose_grid.transform.GetChild(i).GetComponent<ui_story.choose_item>();
                Transform t_transform = t_reset.b_desc.transform;
                Vector3 t_pos = Vector3.zero;
                t_reset.b_item.transform.localPosition = t_pos;
                t_transform.localPosition = t_pos;
            }
        }
    }

    void PoolDelete()
    {
        if (m_mail_list_group != null)
        {
            m_mail_list_group.Destroy();
        }
    }

    void OnClickChooseItem(Button p_bt)
    {
        if (p_bt == null)
        {
            return;
        }
        // The button's parent carries the choice_item component that holds the event name.
        ui_story.choose_item t_item = p_bt.transform.parent.GetComponent<ui_story.choose_item>();
        if (t_item == null)
        {
            return;
        }
        if (string.IsNullOrEmpty(t_item._event))
        {
            return;
        }
        Animation t_anim = t_item.GetComponent<Animation>();
        // A click is ignored while the item still animates, so its entry animation cannot be cut
        // off, and while a removal chain runs, so a double tap cannot start it twice.
        if ((t_anim != null && t_anim.isPlaying) || _animIndexRemove > 0)
        {
            return;
        }
        // Starts the removal chain at the first grid child.
        _animIndexRemove = 0;
        RemoveAnimItem(t_item);
    }

    void PushDoor()
    {
        // DestroyImmediate removes the child at once, so the count test below then sees an empty
        // slot and loads a new model.
        if (b_wanglu.transform.childCount > 0)
        {
            GameObject.DestroyImmediate(b_wanglu.transform.GetChild(0).gameObject);
        }
        if (b_wanglu.transform.childCount == 0)
        {
            Proxy<GameStoryProxy>.Instance.LoadGameObject("c_h_pve_wanglu", load_model_call_back);
        }
        MeshRenderer t_render=b_screenshot.GetComponent<MeshRenderer>();
        // The screenshot combines the game-graph camera and the UI root camera. It is applied as
        // the main texture of b_screenshot's material and shown.
        t_render.material.SetTexture("_MainTex", CScreenShoter.ScreenShot(-1, -1, Game.Graph.GraphManager.Camera, Main.UIRootCamera()));
        b_screenshot.gameObject.SetActive(true);
    }

    /// <summary>
    /// Attaches the loaded model to b_wanglu and plays its c_h_pve_wanglu_tuimubu clip together
    /// with the b_new_effect animation.
    /// </summary>
    void load_model_call_back(string p_name, GameObject p_obj)
    {
        if (b_new_effect == null)
        {
            GameObject.DestroyImmediate(p_obj);
            return;
        }
        b_new_effect.gameObject.SetActive(true);
        set_layer(p_obj, b_wanglu.gameObject.layer);
        p_obj.transform.SetParent(b_wanglu, false);
        Animation t_anim = p_obj.GetComponent<Animation>();
        t_anim.Play("c_h_pve_wanglu_tuimubu");
        Animation t_new_anim = b_new_effect.GetComponent<Animation>();
        t_new_anim.Play();
        // "End" is sent to the state machine as soon as the model is placed, without waiting for
        // the animations.
        Proxy<GameStoryProxy>.Instance.SendCurFsmEvent("End");
        // Hides the effect after its default clip length, unless the panel has been destroyed
        // first.
        Singleton<TimerManager>.instance.AddTimerAction(t_new_anim.clip.length, (a) => {
            if (b_new_effect == null)
            {
                return;
            }
            b_new_effect.gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// Component on each pooled choice entry. It holds the button, the shown text and the
    /// state-machine event that RemoveAnimItem sends when the entry is chosen.
    /// </summary>
    public class choose_item : MonoBehaviour
    {
        public Button b_item;
        public TextMeshProUGUI b_desc;
        public string _event;
    }
}
