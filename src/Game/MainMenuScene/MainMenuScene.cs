/*
 * Drives the main menu's 3D scene. It opens the main panel, wires click handlers onto named scene
 * objects, points two offscreen cameras at render textures shown as shadow images, and animates
 * the central character. CreateScene must run first: it calls InitScene to find the nodes and
 * InitAnimation to fill animationMap, and only then starts the standby animation. Update then
 * cycles through standby, timed random and click-triggered animations. It shares
 * mCurAnimationMode, mRandomAnimationIndex and the timing flags with PlayRoleAnimation and
 * IsPlayAnimationOver. The static PreGoToPve and EnterPVE send the player into PVE, sometimes
 * after a story.
 */
using Game;
using Game.Loading;
using Game.PVE;
using Game.Graph;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.MainMenuScene
{
    //主菜单场景
    public class MainMenuScene : MonoBehaviour
    {
        //动画模式
        public enum AnimationMode : int
        {
            /// <summary>
            /// eNone is only the starting value of mCurAnimationMode; InitAnimation never adds an
            /// eNone entry to animationMap.
            /// </summary>
            eNone = 0,
            eStandBy = 1, //待机
            eRandom = 2, //随机
            eClick = 3 //点击
        }
        //动画类型
        public enum AnimationType : int
        {
            eNone = 0,
            eKanShu = 1, //看书
            eShuiJiao = 2, //睡觉
            /// <summary>
            /// eMax is the exclusive upper bound of the random pick in InitAnimation, so it is
            /// never chosen as a type.
            /// </summary>
            eMax = 3
        }
        /// <summary>
        /// Holds one clip list per mode for the type chosen by InitAnimation. PlayRoleAnimation and
        /// IsPlayAnimationOver index it directly, so InitAnimation must run before either of them.
        /// </summary>
        private Dictionary<AnimationMode, List<string>> animationMap = new Dictionary<AnimationMode, List<string>>(); //动画状态Map
        private Animation mWangLuShangShenAnimation; //主菜单(上半身)动画
        private Animation mWangLuTouAnimation; //主菜单(头部)动画
        private Animation mWangLuXiaShenAnimation; //主菜单(下半身)动画
        private GameObject mRootObj;
        /// <summary>
        /// Seconds counted since the last random animation fired; Update compares it with
        /// mRandomAnimationSwitchTime.
        /// </summary>
        private float mRandomAnimationTiming; //随机动画播放系统计时器
        /// <summary>
        /// Drawn again between 7 and 15 seconds each time a random animation fires, so the gap
        /// changes every cycle.
        /// </summary>
        private float mRandomAnimationSwitchTime; //随机动画播放间隔时间
        private AnimationMode mCurAnimationMode; //当前动画播放模式
        private AnimationType mCurAnimationType; //动画状态Type
        /// <summary>
        /// PlayRoleAnimation picks this index into the current mode's list. IsPlayAnimationOver
        /// reuses it to look up the same clip name, so both must be called with the same mode.
        /// </summary>
        private int mRandomAnimationIndex; //当前播放的动画索引
        /// <summary>
        /// Cleared while a click animation plays, so the random timer neither advances nor fires;
        /// it is set again when the click clip ends.
        /// </summary>
        private bool mIsTiming = true; //是否开启随机计时
        /// <summary>
        /// Set by the click handler and consumed on the next Update, so the animation switch
        /// happens inside the frame loop.
        /// </summary>
        private bool mIsClickRole; //是否点击了王鹿
        private static Action ack;

        /// <summary>
        /// The shadow camera under black/black_shuye renders into this texture, the wanglu_shadow
        /// mesh displays it, and Dispose releases it.
        /// </summary>
        private RenderTexture renderTexture1;
        /// <summary>
        /// The shadow camera under black/black_wanglu renders into this texture, the
        /// diban1_shadow/Plane002s001 mesh displays it, and Dispose releases it.
        /// </summary>
        private RenderTexture renderTexture2;
        public MainMenuScene()
        {
        }

        /// <summary>
        /// Called after the component is added. It opens the main panel and then builds the scene.
        /// InitAnimation must come before PlayRoleAnimation because PlayRoleAnimation reads
        /// animationMap.
        /// </summary>
        public void CreateScene()
        {
            ui_main_menu.OpenPanel(null, ui_main_menu.UIType.eMain);
            InitScene();
            InitAnimation();
            //初始化播放待机动画
            PlayRoleAnimation(AnimationMode.eStandBy);
        }

        /// <summary>
        /// 初始化场景
        /// </summary>
        public void InitScene()
        {
            // The root is the object this component is on, so Dispose destroys this component
            // along with it; HideRoot and ShowRoot toggle this same object.
            mRootObj = this.gameObject;
            Transform mWangLuTrans = mRootObj.transform.Find("scene/c_h_wanglumain"); //王鹿
            Transform mWanJieZhiMenTrans = mRootObj.transform.Find("s_wujian_wanjiezhimen"); //万界之门
            Transform mQunXianDaHuiTrans = mRootObj.transform.Find("s_wujian_qunxiandahui"); //群仙大会
            Transform mLiLianTrans = mRootObj.transform.Find("s_wujian_lilian"); //历练
            Transform mQianDaoTrans = mRootObj.transform.Find("s_zjm_fengling");//签到
            //初始化场景镜头
            Transform mCameraTrans = mRootObj.transform.Find("scene/camera/Camera001");
            Camera mCameraCom = mCameraTrans.GetComponent<Camera>();
            CameraAdopter.AdoptCamera(mCameraCom);

            //背后shadow
            renderTexture1 = new RenderTexture(256, 256, 8);
            // Each shadow texture is 256x256 with an 8-bit depth buffer. Its camera renders into
            // the texture instead of the screen, and a mesh material shows the result. Reading
            // .material gives each renderer its own material instance, so the shared material is
            // left unchanged.
            Camera camera1 = mRootObj.transform.Find("black/black_shuye/Camera001_s").GetComponent<Camera>();
            camera1.targetTexture = renderTexture1;
            MeshRenderer mr = transform.Find("wanglu_shadow").GetComponent<MeshRenderer>();
            mr.material.mainTexture = renderTexture1;

            //角色shadow
            renderTexture2 = new RenderTexture(256, 256, 8);
            Camera camera2 = mRootObj.transform.Find("black/black_wanglu/Camera001_w").GetComponent<Camera>();
            camera2.targetTexture = renderTexture2;
            mr = transform.Find("diban1_shadow/Plane002s001").GetComponent<MeshRenderer>();
            mr.material.mainTexture = renderTexture2;

            // Click targets are optional. Each one found gets an EventTriggerListener whose
            // onClick calls the matching handler; any that are missing are skipped.
            if (mWangLuTrans != null)
            {
                EventTriggerListener mEventTriggerListener = mWangLuTrans.gameObject.AddComponent<EventTriggerListener>();
                mEventTriggerListener.onClick = OnClickWangLu;
            }
            if (mWanJieZhiMenTrans != null)
            {
                EventTriggerListener mEventTriggerListener = mWanJieZhiMenTrans.gameObject.AddComponent<EventTriggerListener>();
                mEventTriggerListener.onClick = OnClickWanJieZhiMen;
            }
            if (mQunXianDaHuiTrans != null)
            {
                EventTriggerListener mEventTriggerListener = mQunXianDaHuiTrans.gameObject.AddComponent<EventTriggerListener>();
                mEventTriggerListener.onClick = OnClickQunXianDaHui;
            }
            if (mLiLianTrans != null)
            {
                EventTriggerListener mEventTriggerListener = mLiLianTrans.gameObject.AddComponent<EventTriggerListener>();
                mEventTriggerListener.onClick = OnClickLiLian;
            }
            if (mQianDaoTrans != null)
            {
                EventTriggerListener eventTriggerListener = mQianDaoTrans.gameObject.AddComponent<EventTriggerListener>();
                eventTriggerListener.onClick = OnClickQianDao;
            }
            //实例化动画节点(上半身)
            Transform mWangLuShangShenTrans = mRootObj.transform.Find("scene/c_h_wanglumain/c_h_wanglumain_shangshen");
            // The three body-part Animation fields stay null when their nodes are missing, and
            // then PlayRoleAnimation does nothing.
            if (mWangLuShangShenTrans != null)
            {
                mWangLuShangShenAnimation = mWangLuShangShenTrans.gameObject.GetComponent<Animation>();
            }
            //实例化动画节点(头部)
            Transform mWangLuTouTrans = mRootObj.transform.Find("scene/c_h_wanglumain/c_h_wanglumain_tou");
            if (mWangLuTouTrans != null)
            {
                mWangLuTouAnimation = mWangLuTouTrans.gameObject.GetComponent<Animation>();
            }
            //实例化动画节点(下半身)
            Transform mWangLuXiaShenTrans = mRootObj.transform.Find("scene/c_h_wanglumain/c_h_wanglumain_xiashen");
            if (mWangLuXiaShenTrans != null)
            {
                mWangLuXiaShenAnimation = mWangLuXiaShenTrans.gameObject.GetComponent<Animation>();
            }
        }

        //初始化动画播放
        private void InitAnimation()
        {
            // The int overload of Random.Range excludes its upper bound, so Range(1, 3) returns 1
            // (eKanShu) or 2 (eShuiJiao); this pick never reaches the default branch.
            mCurAnimationType = (AnimationType)UnityEngine.Random.Range(1, (int)AnimationType.eMax);
            // The float overload includes both ends, so the first random animation comes 7 to 15
            // seconds after start.
            mRandomAnimationSwitchTime = UnityEngine.Random.Range(7.0f, 15.0f); //初始化随机播放时间
            switch (mCurAnimationType)
            {
                case AnimationType.eKanShu:
                    string[] kanShuStandBy = new string[] { "c_h_wanglumain_kanshu" };
                    animationMap[AnimationMode.eStandBy] = new List<string>(kanShuStandBy);
                    string[] kanShuRandom = new string[] { "c_h_wanglumain_kanshu1" };
                    animationMap[AnimationMode.eRandom] = new List<string>(kanShuRandom);
                    string[] kanShuClick = new string[] { "c_h_wanglumain_kanshu2" };
                    animationMap[AnimationMode.eClick] = new List<string>(kanShuClick);
                    break;
                case AnimationType.eShuiJiao:
                    string[] shuiJiaoStandBy = new string[] { "c_h_wanglumain_shuijiao" };
                    animationMap[AnimationMode.eStandBy] = new List<string>(shuiJiaoStandBy);
                    string[] shuiJiaoRandom = new string[] { "c_h_wanglumain_shuijiao1" };
                    animationMap[AnimationMode.eRandom] = new List<string>(shuiJiaoRandom);
                    // Only this click list has two clips; PlayRoleAnimation picks one of them at
                    // random on each click.
                    string[] shuiJiaoClick = new string[] { "c_h_wanglumain_shuijiao2", "c_h_wanglumain_shuijiao3" };
                    animationMap[AnimationMode.eClick] = new List<string>(shuiJiaoClick);
                    break;
                default:
                    break;
            }
        }

        //播放角色动画
        private void PlayRoleAnimation(AnimationMode mode)
        {
            // If any part is missing, nothing plays and mCurAnimationMode stays unchanged, so the
            // end-of-clip checks in Update never fire.
            if (mWangLuShangShenAnimation == null || mWangLuTouAnimation == null || mWangLuXiaShenAnimation == null)
            {
                return;
            }
            // The mode is recorded before playing so Update knows which mode to poll for
            // completion.
            mCurAnimationMode = mode;
            List<string> animationList = animationMap[mode];
            // For a one-clip list, Range(0, 1) always returns 0; for the two shuijiao click clips
            // it returns 0 or 1.
            mRandomAnimationIndex = UnityEngine.Random.Range(0, animationList.Count);
            string animationName = animationList[mRandomAnimationIndex];
            // The same clip name plays on the upper body, head and lower body so the three parts
            // stay in step.
            mWangLuShangShenAnimation.Play(animationName);
            mWangLuTouAnimation.Play(animationName);
            mWangLuXiaShenAnimation.Play(animationName);
        }
        //检测动画是否播放结束
        private bool IsPlayAnimationOver(AnimationMode mode)
        {
            // Only the upper-body clip is polled; the head and lower-body clips are not checked.
            List<string> animationlist = animationMap[mode];
            string animationName = animationlist[mRandomAnimationIndex];
            // A clip that has stopped counts as finished. A playing clip is finished once
            // normalizedTime reaches 1: 0.8 returns false and 1.0 returns true.
            if (mWangLuShangShenAnimation.IsPlaying(animationName))
            {
                if (mWangLuShangShenAnimation[animationName].normalizedTime >= 1.0f) //归一化时间为1代表播放完成
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return true;
            }
        }

        // Update is called once per frame
        private void Update()
        {
            //随机计时
            if (mIsTiming)
            {
                // Time.deltaTime adds real frame time. With a 10 s switch time at 60 fps, the
                // random clip fires after about 600 frames.
                mRandomAnimationTiming += Time.deltaTime;
                if (mRandomAnimationTiming >= mRandomAnimationSwitchTime)
                {
                    // The counter is reset and a new 7–15 s gap is drawn before the random clip
                    // starts.
                    mRandomAnimationTiming = 0;
                    mRandomAnimationSwitchTime = UnityEngine.Random.Range(7.0f, 15.0f); //初始化随机播放时间
                    PlayRoleAnimation(AnimationMode.eRandom); //时间到播放随机动画
                }
                // This runs every frame while in random mode; when the random clip ends, the
                // character goes back to standby.
                if (mCurAnimationMode == AnimationMode.eRandom && IsPlayAnimationOver(AnimationMode.eRandom))
                {
                    PlayRoleAnimation(AnimationMode.eStandBy); //随机动画播放完成后恢复待机动画
                }
            }

            // Click handling runs even while the timer is off. It stops the timer and zeroes the
            // count, so once the click ends the next random animation waits the full remaining
            // interval.
            if (mIsClickRole)
            {
                mIsClickRole = false;
                mIsTiming = false;
                mRandomAnimationTiming = 0;
                PlayRoleAnimation(AnimationMode.eClick);
            }

            // This runs whatever mIsTiming is, since mIsTiming stays false for the whole click.
            // The return to standby and the timer restart both happen here.
            if (mCurAnimationMode == AnimationMode.eClick && IsPlayAnimationOver(AnimationMode.eClick))
            {
                mIsTiming = true;
                PlayRoleAnimation(AnimationMode.eStandBy); //点击动画播放后恢复待机动画
            }
        }

        /// <summary>
        /// Destroys the root immediately rather than at the end of the frame, then releases the GPU
        /// memory of both shadow textures.
        /// </summary>
        public void Dispose()
        {
            if (this.mRootObj != null)
            {
                MonoBehaviour.DestroyImmediate(this.mRootObj);
            }

            if (this.renderTexture1 != null)
            {
                renderTexture1.Release();
            }
            if (this.renderTexture2 != null)
            {
                renderTexture2.Release();
            }
        }

        public void OnClickWangLu(GameObject go)
        {
            // While Main.Instance.m_zhengdangflag is set, this handler and every other click
            // handler here return without acting.
            if (Main.Instance.m_zhengdangflag)
            {
                return;
            }
            // Clicks during a click animation are ignored. A click during standby or during a
            // random clip interrupts it on the next Update.
            if (mCurAnimationMode != AnimationMode.eClick)
            {
                mIsClickRole = true;
            }
        }

        public void OnClickWanJieZhiMen(GameObject go)
        {
            // The dungeon panel opens only if SystemType.e_dungeon is active and the flag is
            // clear.
            if (!Proxy<SystemActiveProxy>.Instance.IsSystemActive(SystemType.e_dungeon))
            {
                return;
            }
            if (Main.Instance.m_zhengdangflag)
            {
                return;
            }
            ui_dungeon.OpenPanel(null, null);
        }
        public void OnClickQunXianDaHui(GameObject go)
        {
            // This is gated on SystemType.e_wjzm being active before the flag is checked.
            if (!Proxy<SystemActiveProxy>.Instance.IsSystemActive(SystemType.e_wjzm))
            {
                return;
            }
            if (Main.Instance.m_zhengdangflag)
            {
                return;
            }
            ui_pvpactive_main.OpenPanel(null, null);
        }
        public void OnClickLiLian(GameObject go)
        {
            if (Main.Instance.m_zhengdangflag)
            {
                return;
            }
            PreGoToPve();
        }

        /// <summary>
        /// MainMenuSceneManager also calls this when the main scene system is inactive. If
        /// IsWatchStartMovie is true, story 10002 plays first and its completion callback calls
        /// EnterPVE(true); otherwise it calls EnterPVE(false) directly.
        /// </summary>
        public static void PreGoToPve()
        {
            if (Proxy<PlayerProxy>.Instance.PlayerInfo.IsWatchStartMovie)
            {
                Proxy<GameStoryProxy>.Instance.StartStory(10002, delegate ()
                {
                    EnterPVE(true);
                });
            }
            else
            {
                EnterPVE(false);
            }
        }

        public static void EnterPVE(bool useCustomCurtainFinish = true)
        {
            // The flag chooses the overload. When it is false, the parameterless EnterPVE runs and
            // useCustomCurtainFinish is ignored. When it is true, the call passes 1, NodeType.Born
            // and an empty string together with useCustomCurtainFinish.
            if (!Proxy<PlayerProxy>.Instance.PlayerInfo.IsWatchStartMovie)
                Game.PVE.PVEManager.EnterPVE();
            else
                Game.PVE.PVEManager.EnterPVE(1, NodeType.Born, string.Empty, useCustomCurtainFinish);
        }

        public void OnClickQianDao(GameObject go)
        {
            if (Main.Instance.m_zhengdangflag)
            {
                return;
            }
            AudioManager.Instance.PlayAudio(AudioManager.AudioType.eBtnClick, "uisound02", AudioManager.AudioSpaceType.e2D, AudioManager.AudioCreateType.eOnly);
            ui_sign_in.OpenPanel(null, null);
        }

        public void HideRoot()
        {
            if (this.mRootObj == null) return;
            // Deactivating the root also stops this component's Update, so the animation timer
            // pauses while the scene is hidden.
            this.mRootObj.gameObject.SetActive(false);
        }

        public void ShowRoot()
        {
            if (this.mRootObj == null) return;
            this.mRootObj.gameObject.SetActive(true);
            // Showing the root applies the savesenceeffect component again if present, just as the
            // manager does on first load.
            var savesenceComp = this.mRootObj.GetComponent<savesenceeffect>();
            if (null != savesenceComp) savesenceComp.DoApply();
        }
    }
}
