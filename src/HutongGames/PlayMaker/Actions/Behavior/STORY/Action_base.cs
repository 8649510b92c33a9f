/*
 * Defines PlayMaker state actions in the BehaviorSTORY category that a story state machine runs to
 * drive cutscenes: camera moves, dialogue, UI panels, NPCs, player placement, shakes and audio.
 * Most actions copy their inspector fields into a data object or argument. They pass it to
 * GlobalFunction.SendNotification or to a proxy or manager singleton, then call Finish at once so
 * the FSM moves on. StoryStart stores the running PlayMakerFSM in GameStoryProxy, and StoryEnd
 * calls EndStory on the same proxy. Shared state lives in GameStoryProxy, PVEManager and
 * AudioManager, not in these classes. StoryTalk can finish later, from an audio-length callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions.Behavior.STORY
{
    /// <summary>
    /// Moves the camera to a fixed end position over a set time, through GameStoryProxy.
    /// </summary>
    [ActionCategory("BehaviorSTORY")]
    [Tooltip(" 剧情: 镜头动画.")]
    public class StoryCameraMove : FsmStateAction
    {
        [Tooltip("结束位置.")]
        public Vector3 _end_pos;
        [Tooltip("移动时间.")]
        public float _move_time;

        public override void OnEnter()
        {
            GameStory.StoryCameraMoveData t_data = new GameStory.StoryCameraMoveData();
            t_data._end_pos = _end_pos;
            t_data._move_time = _move_time;

            // ControlPveCamera is called before DoPveCameraMove, so the proxy takes control of the
            // PVE camera before the move data reaches it.
            Proxy<GameStoryProxy>.Instance.ControlPveCamera();
            Proxy<GameStoryProxy>.Instance.DoPveCameraMove(t_data);
            // Finish is called right after the move is issued, so the FSM does not wait here for
            // the camera to arrive.
            this.Finish();
        }
    }

    [ActionCategory("BehaviorSTORY")]
    [Tooltip(" 剧情: 开始.")]
    public class StoryStart : FsmStateAction
    {
        public override void OnEnter()
        {
            // Finds the PlayMakerFSM on the GameObject that owns this FSM and stores it in
            // GameStoryProxy as the current story FSM.
            Proxy<GameStoryProxy>.Instance.SetCurFsm(base.Fsm.GameObject.GetComponent<PlayMakerFSM>());
            this.Finish();
        }
    }
    [ActionCategory("BehaviorSTORY")]
    [Tooltip(" 剧情: 开始.")]
    public class StoryEnd : FsmStateAction
    {
        /// <summary>
        /// Passed unchanged to EndStory; it defaults to true.
        /// </summary>
        public bool DoTrigger = true;
        public override void OnEnter()
        {          
            Proxy<GameStoryProxy>.Instance.EndStory(DoTrigger);     
            this.Finish();
        }
    }
    [ActionCategory("BehaviorSTORY")]
    [Tooltip(" 剧情: 对话.")]
    public class StoryTalk : FsmStateAction
    {
        /// <summary>
        /// Being an FsmFloat, this can be bound to an FSM variable, so the wait time written in
        /// OnEnter can be read by other states.
        /// </summary>
        [Tooltip("等待时间.")]
        public FsmFloat mTime;
        [Tooltip("对话内容.")]
        public string mWords = string.Empty;

        /// <summary>
        /// The text in mWords is sent to the talk UI first and only then parsed as a story config
        /// id. For example, "1203" gives id 1203, while "abc" or "0" leaves TryParse at 0, which is
        /// logged and finishes at once.
        /// </summary>
        public override void OnEnter()
        {
            GlobalFunction.SendNotification(ENotificationIDs.ui_story_talk, mWords);
            int t_id = 0;
            int.TryParse(mWords, out t_id);
            if (t_id != 0)
            {
                TDStruct.Story t_stroy = Singleton<StoryConfig>.instance.Get(t_id);
                if (t_stroy != null)
                {
                    // The configured Time is written first, so an entry without sound keeps this
                    // value when the action finishes.
                    mTime.Value = t_stroy.Time;
                    // With a non-blank sound, mTime is set to 5 and the FSM is disabled until the
                    // clip length arrives. The callback then sets the final time, re-enables the
                    // FSM and finishes.
                    if (!string.IsNullOrEmpty(t_stroy.Sound.Trim()))
                    {
                        this.mTime.Value = 5F;
                        Proxy<GameStoryProxy>.Instance.EnableFsm(false);
                        AudioManager.Instance.GetAudioClipLength(t_stroy.Sound, delegate(float length)
                        {
                            if (this.mTime != null)
                            {
                                // A length of zero or less falls back to the configured Time. For
                                // example, length 0 with Time 3 gives 3, while length 4.2 gives
                                // 4.2 even when Time is 3.
                                if (length <= float.Epsilon)
                                {
                                    this.mTime.Value = t_stroy.Time;
                                }
                                else
                                {
                                    this.mTime.Value = length; // 剧情音效不截断播放
                                }
                            }
                            else
                            {
                                this.mTime.Value = Mathf.Max(5F, length);
                            }
                            
                            // The FSM is re-enabled before Finish, so the state transition that
                            // Finish triggers runs on an enabled FSM.
                            Proxy<GameStoryProxy>.Instance.EnableFsm(true);
                            this.Finish();
                        });
                    }
                    else
                    {
                        this.Finish();
                    }
                }
                else
                {
                    // The id parsed but has no StoryConfig entry; the action still finishes so the
                    // story does not stall.
                    Debug.Log("剧情对话id找不到：" + mWords);
                    this.Finish();
                }
            }
            else
            {
                Debug.Log("StoryTalk Action 填了一个无效的剧情对话id：" + mWords);
                this.Finish();
            }
        }
    }
    [ActionCategory("BehaviorSTORY")]
    [Tooltip(" 剧情: UI打开关闭.")]
    public class StoryOpenCloseUI : FsmStateAction
    {
        /// <summary>
        /// Used as the card UI argument, as the reward config id for ui_reward, or as an extra
        /// OpenPanel argument when it is non-zero.
        /// </summary>
        [Tooltip("追加参数，用于打开界面传递界面类型.")]
        public int mParam = 0;
        public enum StoryUIOpenClose
        {
            open = 1, //打开
            close = 2, //关闭
        }
        [Tooltip("选择操作类型.")]
        public StoryUIOpenClose mOpenClose = StoryUIOpenClose.open;
        [Tooltip("UI名称.")]
        public string mUIName = "ui_story";
       
        public override void OnEnter()
        {
            switch (mOpenClose)
            {
                case StoryUIOpenClose.open:
                    // The card UI gets Time.timeScale reset to 1 before it opens.
                    if (mUIName == "ui_card")
                    {
                        Time.timeScale = 1.0f;
                        Proxy<CardProxy>.Instance.OpenCardUI(mParam);
                    }
                    else if(mUIName == "ui_reward")
                    {
						// mParam serves both as the reward id stored in the panel data and as the
						// key into RewardConfig for the reward list.
						ui_reward.C_reward _data = new ui_reward.C_reward();
						_data._rewardCfgId = mParam;
                        _data._title = Singleton<CommonMsgConfig>.instance.GetString(1082); //您获得了以下奖励：
						TDStruct.RewardTemplate t_temp = Singleton<RewardConfig>.instance.Get(mParam);
						_data._list = t_temp.GetRewardList();
						Proxy<RewardProxy>.Instance.ShowRewardPanel(_data);                        	
                    }
                    else
                    {
                        // A zero mParam opens the panel with no extra argument.
                        if (mParam != 0)
                        {
                            GlobalFunction.OpenPanel(mUIName, mParam);
                        }
                        else
                        {
                            GlobalFunction.OpenPanel(mUIName);
                        }
                    }
                    break;                  
                case StoryUIOpenClose.close:
                    // Closing ui_story first notifies the story UI. It then defers the real
                    // ClosePanel through TimerManager by GameStoryProxy.animationDuration; any
                    // other panel closes at once.
                    if (mUIName == "ui_story")
                    {
                        GlobalFunction.SendNotification(ENotificationIDs.ui_story_close);
                        TimerManager.instance.AddTimerAction(Proxy<GameStoryProxy>.Instance.animationDuration, this.OnClose);
                    }
                    else
                    {
                        GlobalFunction.ClosePanel(mUIName);
                    }
                    break;
                default:
                    break;
            }

            // Finish runs without waiting for the deferred ui_story close.
            this.Finish();
        }
        /// <summary>
        /// Timer callback: it ignores its argument and closes whatever mUIName holds when the timer
        /// fires.
        /// </summary>
        void OnClose(object obj)
        {
            GlobalFunction.ClosePanel(mUIName);
        }
    }
    [ActionCategory("BehaviorSTORY")]
    [Tooltip(" 剧情: 设置快进速度.")]
    public class StorySetPlaySpeed : FsmStateAction
    {
        [Tooltip("操作类型.")]
        public float mPlaySpeed = 1;
        
        public override void OnEnter()
        {
            // Broadcasts the speed value as a float; the default is 1.
            GlobalFunction.SendNotification(ENotificationIDs.ui_story_play_speed, this.mPlaySpeed);
            this.Finish();
        }
    }
    [ActionCategory("BehaviorSTORY")]
    [Tooltip(" 剧情: UI显隐.")]
    public class StoryShowHideUI : FsmStateAction
    {
        public enum ShowHide
        {
            show_normal_ui_root = 1, //显示
            hide_normal_ui_root = 2, //隐藏
        }
        [Tooltip("操作类型.")]
        public ShowHide mShowHide = ShowHide.show_normal_ui_root;

        public override void OnEnter()
        {
            this.Finish();
        }
    }
    [ActionCategory("BehaviorSTORY")]
    [Tooltip(" 剧情: 修改主角位置.")]
    public class StoryChangePlayerPos : FsmStateAction
    {
        [Tooltip("指定主角点位.")]
        public int mPos;

        public override void OnEnter()
        {
            // Only positive point ids are used; zero or negative ones are logged with message 1146
            // and the action just finishes.
            if (mPos > 0)
            {
                if (Game.PVE.PVEManager.GetInstance != null)
                {
                    // The story camera-control flag is set only when a PVEManager instance exists.
                    Game.PVE.PVEManager.Instance.GetStoryControlPveCamera = true;
                }
                // The point id is combined with the current chapter's id, and the result is
                // written back into mPos, so the field holds the composed id after OnEnter.
                mPos = Game.PVE.PVEManager.ComposeId(Game.PVE.PVEManager.Instance.DefaultSectionManager.ChapterId, mPos);
                Game.PVE.PVEManager.Instance.PlayerTraveller.LinkNode(mPos, true);
            }
            else
            {
                Debug.Log(Singleton<CommonMsgConfig>.instance.GetString(1146)); //请填写主角点位id.
            }

            this.Finish();
        }
    }
    [ActionCategory("BehaviorSTORY")]
    [Tooltip(" 剧情: 调整角色朝向.")]
    public class StoryChangeTargetRotation : FsmStateAction
    {
        [Tooltip("第一组.")]
        public int[] m_group_1;
        [Tooltip("第二组.")]
        public int[] m_group_2;

        public override void OnEnter()
        {
            // Both arrays must be set. They are copied into lists and passed together to
            // ChangeRotation, which receives the two groups side by side; a missing array is
            // logged instead.
            if ((m_group_1 != null) && (m_group_2 != null))
            {
                List<int> group_1 = new List<int>();
                group_1.AddRange(m_group_1);
                List<int> group_2 = new List<int>();
                group_2.AddRange(m_group_2);
                Game.PVE.PVEManager.Instance.ChangeRotation(group_1, group_2);
            }
            else
            {
                Debug.Log(Singleton<CommonMsgConfig>.instance.GetString(1147)); //必须填写两组对应id,两组对应序列id数量必须一致.
            }

            this.Finish();
        }
    }

    [ActionCategory("BehaviorSTORY")]
    [Tooltip(" 剧情: 设置背景.")]
    public class StoryBackground : FsmStateAction
    {
        public enum BackgroundType
        {
            none = 0,
            png = 1,
            gameobject = 2,
            video = 3,
        }
        [Tooltip("背景类型")]
        public BackgroundType type;
        [Tooltip("背景资源名")]
        public string name;

        public override void OnEnter()
        {
            // none sends an empty name to the story background UI, and png sends the resource
            // name. gameobject and video send nothing and just finish.
            switch (type)
            {
                case BackgroundType.none:
                    GlobalFunction.SendNotification(ENotificationIDs.ui_story_background, string.Empty);
                    break;
                case BackgroundType.png:
                    GlobalFunction.SendNotification(ENotificationIDs.ui_story_background, this.name);
                    break;
                case BackgroundType.gameobject:                   
                    break;
                case BackgroundType.video:
                    break;
            }

            this.Finish();
        }
    }
    [ActionCategory("BehaviorSTORY")]
    [Tooltip(" 剧情: 展示剧情特殊效果.")]
    public class StoryShowItem : FsmStateAction
    {
        [Tooltip("资源名")]
        public string res_name;
        public override void OnEnter()
        {
            // Sends res_name on ui_story_show_item.
            GlobalFunction.SendNotification(ENotificationIDs.ui_story_show_item, res_name);
            this.Finish();
        }
    }
    [ActionCategory("BehaviorSTORY")]
    [Tooltip(" 剧情: 支线任务剧情.")]
    public class StoryBranchTaskEnd : FsmStateAction
    {
        [Tooltip("支线主任务id")]
        public int branchTaskId;

        [Tooltip("支线任务剧情id")]
        public int storyId;

        public override void OnEnter()
        {
            // The payload is GameStoryProxy's current story id, not a value taken from this
            // action's fields.
            GlobalFunction.SendNotification(ENotificationIDs.ui_story_branch_task_end, Proxy<GameStoryProxy>.Instance.GetCurStoryId());
            this.Finish();
        }
    }
    [ActionCategory("BehaviorSTORY")]
    [Tooltip(" 剧情: 音效.")]
    public class StorySound : FsmStateAction
    {
        [Tooltip("音频资源名")]
        public string mSoundName;
        [Tooltip("音频播放开始后，不可跳过的时间，0表示默认长度")]
        public float mPlayTime;

        public override void OnEnter()
        {          
            // Sound name and play time are packed into a StoryPlayData and sent to the story UI;
            // no audio call is made here.
            GameStory.StoryPlayData t_data = new GameStory.StoryPlayData();
            t_data._res = mSoundName;
            t_data._time = mPlayTime;

            GlobalFunction.SendNotification(ENotificationIDs.ui_story_sound, t_data);

            this.Finish();
        }
    }
    [ActionCategory("BehaviorSTORY")]
    [Tooltip(" 剧情: 推门.")]
    public class StoryPush : FsmStateAction
    {
        public override void OnEnter()
        {
            GlobalFunction.SendNotification(ENotificationIDs.ui_story_push_door);
            this.Finish();
        }
    }
    [ActionCategory("BehaviorSTORY")]
    [Tooltip(" 剧情: 部.")]
    public class StoryPart : FsmStateAction
    {
        [Tooltip("标题")]
        public string title;

        [Tooltip("描述")]
        public string desc;

        [Tooltip("时间")]
        public float time = 6;

        public override void OnEnter()
        {
            // StoryPart, StoryBlackNew and StoryChapter build the same story_msg and send it on
            // the same ui_story_black_new notification. The receiver sees identical payloads from
            // all three.
            GlobalFunction.SendNotification(ENotificationIDs.ui_story_black_new, new ui_story.story_msg()
            {
                _str = title,
                _str1 = desc,
                _time = time,
            });

            this.Finish();
        }
    }
    [ActionCategory("BehaviorSTORY")]
    [Tooltip(" 剧情: 新黑屏效果.")]
    public class StoryBlackNew : FsmStateAction
    {
        [Tooltip("标题")]
        public string title;

        [Tooltip("描述")]
        public string desc;

        [Tooltip("时间")]
        public float time = 6;

        public override void OnEnter()
        {
            GlobalFunction.SendNotification(ENotificationIDs.ui_story_black_new, new ui_story.story_msg()
            {
                _str = title,
                _str1 = desc,
                _time = time,
            });

            this.Finish();
        }
    }
    [ActionCategory("BehaviorSTORY")]
    [Tooltip(" 剧情: 部.")]
    public class StoryChapter : FsmStateAction
    {
        [Tooltip("标题")]
        public string title;

        [Tooltip("描述")]
        public string desc;

        [Tooltip("时间")]
        public float time = 6;

        public override void OnEnter()
        {
            GlobalFunction.SendNotification(ENotificationIDs.ui_story_black_new, new ui_story.story_msg()
            {
                _str = title,
                _str1 = desc,
                _time = time,
            });

            this.Finish();
        }
    }
    [ActionCategory("BehaviorSTORY")]
    [Tooltip(" 剧情: 保存主角位置.")]
    public class StorySavePve : FsmStateAction
    {
        [Tooltip("目标章.")]
        public int m_chapter;
        
        [Tooltip("目标节点.")]
        public int m_node;

        public override void OnEnter()
        {
            // Combines chapter and node into one id and saves it as the player's node; the player
            // is not moved here.
            Game.PVE.PVEProxy.SavePlayerNodeId(Game.PVE.PVEManager.ComposeId(m_chapter, m_node));
            this.Finish();
        }
    }
    [ActionCategory("BehaviorSTORY")]
    [Tooltip(" 剧情: 角色传送.")]
    public class StoryTransport : FsmStateAction
    {
        [Tooltip("目标章.")]
        public int m_chapter;

        [Tooltip("目标节点.")]
        public int m_node;

        public override void OnEnter()
        {
            // The traveller is stopped before PortalToPVE. The target chapter comes from
            // m_chapter, unlike StoryChangePlayerPos, which uses the current chapter.
            Game.PVE.PVEManager.Instance.PlayerTraveller.Stop();
            Game.PVE.PVEManager.Instance.PortalToPVE(Game.PVE.PVEManager.ComposeId(m_chapter, m_node));
            this.Finish();
        }
    }
    [ActionCategory("BehaviorSTORY")]
    [Tooltip(" 剧情: 角色移动,根据剧情配置，播放主角、npc的移动，不会触发事件.")]
    public class StoryMoveTargetTo : FsmStateAction
    {
        [Tooltip("目标id,约定如果id为-1,则表示主角.")]
        public int m_target_id;

        [Tooltip("目标点.")]
        public int m_target_node_id;

        [Tooltip("速度.npc需要设置速度，主角则忽略速度，走默认行为")]
        public float m_speed;

        [Tooltip("动作名.npc需要设置移动动作名，主角则忽略动作名，走默认行为")]
        public string m_anim;

        public override void OnEnter()
        {
            // is_story_can_moving is true only for the span of the StoryMoveTo call and reset
            // right after. Code that checks the flag during that call sees true; code that checks
            // it later sees false.
            Proxy<GameStoryProxy>.Instance.is_story_can_moving = true;
            // The node id is combined with the current chapter and written back into the field,
            // like mPos in StoryChangePlayerPos.
            m_target_node_id = Game.PVE.PVEManager.ComposeId(Game.PVE.PVEManager.Instance.DefaultSectionManager.ChapterId, m_target_node_id);

            Game.PVE.PVEManager.Instance.StoryMoveTo(m_target_id, m_target_node_id, m_speed, m_anim);
            Proxy<GameStoryProxy>.Instance.is_story_can_moving = false;
            this.Finish();
        }
    }
    [ActionCategory("BehaviorSTORY")]
    [Tooltip(" 剧情: 创建npc.")]
    public class StoryCreateNpc : FsmStateAction
    {
        [Tooltip("创建npc id.")]
        public int m_mpc_id;

        [Tooltip("删除特效.")]
        public string m_effect_name = string.Empty;

        [Tooltip("删除等待时间.")]
        public float m_wait_time = 0.5f;

        public override void OnEnter()
        {
            // Only positive ids are handled. The scene-instance config names the owning chapter,
            // and the NPC is added to that chapter's section manager.
            if (m_mpc_id > 0)
            {
                TDStruct.SceneInstanceCfg t_instance_cfg = Singleton<SceneInstanceConfig>.instance.GetInfoById(m_mpc_id);
                Game.Graph.ISectionManager t_manager = Game.PVE.PVEManager.Instance.GetSectionManager(t_instance_cfg.OwnerDotChapterId);
                Game.Graph.IAttachment t_attachment =  t_manager.AddAttachment(m_mpc_id, true);

                // A view is created only when the new attachment's node belongs to the current
                // default chapter; NPCs in other chapters get no view here.
                if (Game.PVE.PVEManager.DecomposeChapterId(t_attachment.NodeId) == Game.PVE.PVEManager.Instance.DefaultSectionManager.ChapterId) //该npc添加到默认章(即：当前章)
                {
                    t_attachment.CreateView(Game.PVE.PVEManager.Instance.GetLayerGo(Game.Graph.LayerEnum.Attachment_Logic));
                    // With an effect name, the model is hidden, the effect plays, and the model is
                    // shown again after m_wait_time (0.5 by default). Finish runs before that
                    // timer fires.
                    if (!string.IsNullOrEmpty(m_effect_name))
                    {
                        t_attachment.AttachmentView.AttachmentModelGo.SetActive(false);
                        t_attachment.AttachmentView.ShowGeneralFx(m_effect_name);
                        TimerManager.instance.AddTimerAction(m_wait_time, (a) =>
                            {
                                t_attachment.AttachmentView.AttachmentModelGo.SetActive(true);
                            });
                    }
                }
            }
            else
            {
                Debug.Log(Singleton<CommonMsgConfig>.instance.GetString(1148)); //npc id不对，请重新配置.
            }

            this.Finish();
        }
    }
    [ActionCategory("BehaviorSTORY")]
    [Tooltip(" 剧情: 删除npc.")]
    public class StoryDestoryNpc : FsmStateAction
    {
        [Tooltip("删除npc id.")]
        public int m_mpc_id;

        [Tooltip("删除特效.")]
        public string m_effect_name = string.Empty;

        [Tooltip("删除等待时间.")]
        public float m_wait_time = 0.5f;

        public override void OnEnter()
        {
            if (m_mpc_id > 0)
            {
                // With an effect, the effect plays on the NPC from the current chapter and
                // deletion is deferred by m_wait_time; without one, the NPC is deleted at once.
                // The lookup uses DefaultSectionManager only.
                if (!string.IsNullOrEmpty(m_effect_name))
                {
                    Game.Graph.IAttachment t_attachment = Game.PVE.PVEManager.Instance.DefaultSectionManager.GetAttachment(m_mpc_id);
                    t_attachment.AttachmentView.ShowGeneralFx(m_effect_name);
                    TimerManager.instance.AddTimerAction(m_wait_time, (a) =>
                    {
                        // The timer reads m_mpc_id when it fires, not when it is scheduled.
                        Game.PVE.PVEManager.Instance.DefaultSectionManager.DeleteAttachment(m_mpc_id);
                    });
                }
                else 
                {
                    Game.PVE.PVEManager.Instance.DefaultSectionManager.DeleteAttachment(m_mpc_id);                    
                }
            }
            else
            {
                Debug.Log(Singleton<CommonMsgConfig>.instance.GetString(1149));  //npc id不对，请重新配置.
            }

            this.Finish();
        }
    }
    [ActionCategory("BehaviorSTORY")]
    [Tooltip(" 剧情: 重设目标旋转.")]
    public class StoryResetTargetRotation : FsmStateAction
    {
        [Tooltip("指定npc id.")]
        public int m_mpc_id;

        public override void OnEnter()
        {
            // Looks the NPC up through PVEManager itself rather than a section manager; a missing
            // NPC is logged with message 1150.
            Game.Graph.IAttachment t_attachment = Game.PVE.PVEManager.Instance.GetAttachment(m_mpc_id);
            if (t_attachment != null)
            {
                t_attachment.ResetRotation();
            }
            else
            {
                Debug.Log(Singleton<CommonMsgConfig>.instance.GetString(1150)); //npc id不对，请重新配置.
            }

            this.Finish();
        }
    }

    [ActionCategory("BehaviorSTORY")]
    [Tooltip(" 剧情: 手机震动.")]
    public class StoryPhoneShake : FsmStateAction
    {
        [Tooltip("震动间隔（秒）")]
        public float _space_time;
        [Tooltip("震动单次时长（秒）")]
        public float _shake_time;
        [Tooltip("震动总时长（秒）")]
        public float _total_time;

        public override void OnEnter()
        {
            // Only the timing values are filled in; _type and _shake keep their default values for
            // the phone shake.
            GameStory.StoryShakeData t_data = new GameStory.StoryShakeData();
            t_data._space_time = _space_time;
            t_data._shake_time = _shake_time;
            t_data._total_time = _total_time;

            GlobalFunction.SendNotification(ENotificationIDs.ui_story_phone_shake, t_data);

            this.Finish();
        }
    }
    [ActionCategory("BehaviorSTORY")]
    [Tooltip(" 剧情: 屏幕震动.")]
    public class StoryScreenShake : FsmStateAction
    {
        [Tooltip("震动强弱")]
        public GameStory.StoryShakeType _type;
        [Tooltip("震动类型")]
        public GameStory.StoryShake _shake;
        [Tooltip("震动间隔（秒）")]
        public float _space_time;
        [Tooltip("震动单次时长（秒）")]
        public float _shake_time;
        [Tooltip("震动总时长（秒）")]
        public float _total_time;

        public override void OnEnter()
        {
            // Same StoryShakeData as StoryPhoneShake, but with strength and shake kind set as
            // well, sent on ui_story_screen_shake.
            GameStory.StoryShakeData t_data = new GameStory.StoryShakeData();
            t_data._type = _type;
            t_data._shake = _shake;
            t_data._space_time = _space_time;
            t_data._shake_time = _shake_time;
            t_data._total_time = _total_time;

            GlobalFunction.SendNotification(ENotificationIDs.ui_story_screen_shake, t_data);

            this.Finish();
        }
    }
    [ActionCategory("BehaviorSTORY")]
    [Tooltip(" 剧情: 删除数据.")]
    public class StoryArrayDel : FsmStateAction
    {
        [RequiredField]
        [UIHint(UIHint.Variable)]
        [Tooltip("The Array Variable to use.")]
        public FsmArray array;

        [RequiredField]
        [UIHint(UIHint.Variable)]
        [Tooltip("Event.")]
        public string eventName;

        /// <summary>
        /// Treats the array as pairs laid out as key then event name. It finds eventName, removes
        /// it and the element just before it, and writes the shorter array back. For example, [k1,
        /// e1, k2, e2] with eventName "e2" gives index 3 and key k2, and leaves [k1, e1].
        /// </summary>
        public override void OnEnter()
        {
            List<object> t_list = new List<object>(array.Values);
            // IndexOf compares with Equals, so a string element with the same text as eventName
            // matches.
            int index = t_list.IndexOf(eventName);
            object key = t_list[index - 1];
            t_list.Remove(t_list[index]);
            t_list.Remove(key);

            array.Values = t_list.ToArray();
            this.Finish();
        }
    }

    [ActionCategory("BehaviorSTORY")]
    [Tooltip(" 剧情: 显示选择.")]
    public class StoryChoose : FsmStateAction
    {
        [RequiredField]
        [UIHint(UIHint.Variable)]
        [Tooltip("The Array Variable to use.")]
        public FsmArray array; 
        [Tooltip("是否显示对话")]
        public bool show_talk = true; 

        public class ChooseData
        {
            public object[] _str;
            public bool _show_talk;
        }

        public override void OnEnter()
        {
            // Sends the array's values together with show_talk to the choice UI.
            ChooseData t_data = new ChooseData();
            t_data._str = array.Values;
            t_data._show_talk = show_talk;
            GlobalFunction.SendNotification(ENotificationIDs.ui_story_choose, t_data);

            this.Finish();
        }
    }
    [ActionCategory("BehaviorSTORY")]
    public class StoryDisposeAudio : FsmStateAction
    {
        public override void OnEnter()
        {
            // Disposes the three audio channels that StoryStopAudio can stop: other music, talk
            // and story sound effects.
            AudioManager.Instance.Dispose(AudioManager.AudioType.eOtherMusic);
            AudioManager.Instance.Dispose(AudioManager.AudioType.eTalk);
            AudioManager.Instance.Dispose(AudioManager.AudioType.eStorySF);

            this.Finish();
        }
    }
    [ActionCategory("BehaviorSTORY")]
    [Tooltip(" 剧情: 关闭Loading.")]
    public class StoryCloseLoading : FsmStateAction
    {
        public override void OnEnter()
        {
            // Only writes a log line and finishes.
            LogHelper.Log("StoryCloseLoading ==> loading_let_curtain_out");
            this.Finish();
        }
    }
    [ActionCategory("BehaviorSTORY")]
    [Tooltip(" 剧情: 开始对话")]
    public class StoryTalkStart : FsmStateAction
    {     
        public override void OnEnter()
        {
            // Sends play_scene_obj_animation with no payload.
            GlobalFunction.SendNotification(ENotificationIDs.play_scene_obj_animation);
            this.Finish();
        }
    }


    [ActionCategory("BehaviorSTORY")]
    [Tooltip(" 剧情: 是否显示剧情按钮.")]
    public class StoryShowHideSkip : FsmStateAction
    {
        [Tooltip("是否显示剧情按钮.")]
        public bool showSkipButton;
        public override void OnEnter()
        {
            GlobalFunction.SendNotification(ENotificationIDs.ui_story_skip, showSkipButton);
            this.Finish();
        }
    }

    [ActionCategory("BehaviorSTORY")]
    public class StoryTimeLine : FsmStateAction
    {
        public string mTimeLineABName;

		public override void OnEnter() 
		{    
		    // An empty asset name finishes the action at once.
		    if (string.IsNullOrEmpty(mTimeLineABName))
		    {
		        this.Finish();
		        return;
		    }
		    
            // Builds a one-item loading list for the prefab and sends a TimelineLoader with
            // LoadComplete as its callback. This path does not call Finish, so the state is still
            // active when OnEnter returns.
            List<Game.Loading.ILoadingItemInfo> _list  = new List<Game.Loading.ILoadingItemInfo>()
            {
                new Game.Loading.LoadingItemInfo(mTimeLineABName, Game.Loading.LoadingAssetType.Model_Prefab),
            };

            GlobalFunction.SendNotification(ENotificationIDs.loading,
                    new Game.Timeline.TimelineLoader(_list, LoadComplete));
		}

		/// <summary>
		/// Loader callback: it restores normal time scale, marks the story fight in GameStoryProxy,
		/// hides the UI root, and fetches the prefab using the same name for both arguments.
		/// </summary>
		public void LoadComplete()
        {        
            Time.timeScale = 1.0f;
            Proxy<GameStoryProxy>.Instance.m_is_story_fight = true;
        
            Main.GetUIRoot().gameObject.SetActive(false);
            var _mob = ResourceManager.Instance.GetPrefabGO(mTimeLineABName, mTimeLineABName);
        }
	}

    [ActionCategory("BehaviorSTORY")]
    public class StoryStopAudio : FsmStateAction
    {
        [Tooltip("是否静音场景音乐")]
        public bool bMuteSceneMusic;
        [Tooltip("是否静音场景物件音效")]
        public bool bMuteSceneSoundEffect;
        [Tooltip("是否屏蔽剧情音乐")]
        public bool bStopStoryMusic;
        [Tooltip("是否屏蔽剧情对白")]
        public bool bStopStoryTalk;
        [Tooltip("是否屏蔽剧情音效")]
        public bool bStopStorySoundEffect;

        public override void OnEnter()
        {
            // Each mute flag is applied both ways, so every run sets the mute state to true or
            // false. The three stop flags act only when true, and false leaves that audio playing.
            if (bMuteSceneMusic)
            {
                AudioManager.Instance.MuteAudio(AudioManager.AudioType.eBGMusic, true);
            }
            else 
            {
                AudioManager.Instance.MuteAudio(AudioManager.AudioType.eBGMusic, false);
            }
            if (bMuteSceneSoundEffect)
            {
                GlobalFunction.SendNotification(ENotificationIDs.mute_scene_obj_auido, true);
            }
            else 
            {
                GlobalFunction.SendNotification(ENotificationIDs.mute_scene_obj_auido, false);
            }
            if (bStopStoryMusic)
            {
                AudioManager.Instance.StopAudio(AudioManager.AudioType.eOtherMusic);
            }
            if (bStopStoryTalk)
            {
                AudioManager.Instance.StopAudio(AudioManager.AudioType.eTalk);
            }
            if (bStopStorySoundEffect)
            {
                AudioManager.Instance.StopAudio(AudioManager.AudioType.eStorySF);             
            }
            this.Finish();
        }
    }

    [ActionCategory("BehaviorSTORY")]
    public class StoryPlayAudio : FsmStateAction
    {
        public enum Type
        {
            eStoryMusic,
            eStorySF,
        }

        public string mAudioName;
        public float mDelayTime;
        public Type type;

        public override void OnEnter()
        {
            // Story music fades in on the eOtherMusic channel, while story sound effects play
            // without fading on eStorySF. The audio is 2D, uses eOnly and waits mDelayTime before
            // playing.
            AudioManager.AudioType t_type = AudioManager.AudioType.eNone;            
            bool t_is_fade_in = false;

            if (type == Type.eStoryMusic)
            {
                t_is_fade_in = true;
                t_type = AudioManager.AudioType.eOtherMusic;
            }
            else if (type == Type.eStorySF)
            {
                t_is_fade_in = false;
                t_type = AudioManager.AudioType.eStorySF;
            }

            AudioManager.Instance.PlayAudio(t_type, mAudioName, AudioManager.AudioSpaceType.e2D, AudioManager.AudioCreateType.eOnly, t_is_fade_in, mDelayTime);
            this.Finish();
        }
    }
}
