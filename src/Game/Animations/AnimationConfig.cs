/*
 * Plays a GameObject's default Animation clip after a delay, starting part-way into the clip, and
 * tracks it through the Waiting, Playing and Done states. Awake finds the Animation, stops it and
 * sets autoplay according to the mode. Update moves from Waiting to Playing once m_delay_time_s
 * has passed since m_start_time, then to Done when the clip stops. PlayWhenActive resets this
 * cycle in OnEnable so the clip replays on each activation, while PlayOnce and Default run it once
 * per component.
 */
namespace Game.Animations
{
    using UnityEngine;

    class AnimationConfig : MonoBehaviour
    {
        public enum AnimationConfigState
        {
            Waiting,
            Playing,
            Done,
        }

        [Header("控制第一次播放的延迟(单位：秒)")]
        public float m_delay_time_s = 0;
        [Header("控制动作起始的偏移量(0.00为起始，1.00为末尾)")]
        public float m_1st_anim_percentage = 0;
        [Header("控制是否仅仅播放一次")]
        public AnimationType m_animation_mode = AnimationType.Default;

        /// <summary>
        /// Reference time for the delay; set in Awake, and again on each enable in PlayWhenActive
        /// mode.
        /// </summary>
        float m_start_time;
        Animation m_animation;
        AnimationConfigState m_animation_state;

        void Awake()
        {
            //事件开始时间
            m_start_time = Time.time;
            //查找Animation组件
            this.m_animation = this.gameObject.GetComponent<Animation>();

            // If no Animation is found, the state stays at its default of Waiting, and
            // UpdateWaiting checks for null before playing.
            if (m_animation == null)
            {
                Debug.LogError("Animation not exist: " + this.gameObject);
                return;
            }
            //目前处在等待状态
            m_animation_state = AnimationConfigState.Waiting;
            //设置等待状态
            if (m_animation_mode == AnimationType.PlayOnce)
            {
                // Autoplay is turned off and the clip stopped, so UpdateWaiting alone starts it
                // after the delay.
                m_animation.playAutomatically = false;
                m_animation.Stop();
            }
            else if (m_animation_mode == AnimationType.PlayWhenActive)
            {
                m_animation.playAutomatically = true;
                m_animation.Stop();
            }
            else
            {
                m_animation.Stop();
            }
        }

        /// <summary>
        /// Runs after Awake on each activation; only PlayWhenActive reacts here, restarting the
        /// delay and the state so the clip plays again once the delay passes.
        /// </summary>
        void OnEnable()
        {
            if (m_animation == null)
            {
                Debug.LogError("Animation not exist: " + this.gameObject);
                return;
            }
            
            switch (m_animation_mode)
            {
                case AnimationType.PlayOnce: break;
                case AnimationType.PlayWhenActive:
                    {
                        m_start_time = Time.time;
                        m_animation_state = AnimationConfigState.Waiting;
                        m_animation.playAutomatically = true;
                        m_animation.Stop();

                        break;
                    }
                case AnimationType.Default: break;
                default: break;
            }
        }


        /// <summary>
        /// The three handled modes all drive the same state steps; any other mode, such as
        /// PlayWhenSelect, logs an error every frame.
        /// </summary>
        void Update()
        {
            if (m_animation_mode == AnimationType.PlayOnce)
            {
                switch (m_animation_state)
                {
                    case AnimationConfigState.Waiting: UpdateWaiting(); break;
                    case AnimationConfigState.Playing: UpdatePlaying(); break;
                    case AnimationConfigState.Done: break;
                    default: Debug.LogError("State not defined: " + m_animation_state); break;
                }
            }
            else if (m_animation_mode == AnimationType.PlayWhenActive)
            {
                switch (m_animation_state)
                {
                    case AnimationConfigState.Waiting: UpdateWaiting(); break;
                    case AnimationConfigState.Playing: UpdatePlaying(); break;
                    case AnimationConfigState.Done: break;
                    default: Debug.LogError("State not defined: " + m_animation_state); break;
                }
            }
            else if (m_animation_mode == AnimationType.Default)
            {
                switch (m_animation_state)
                {
                    case AnimationConfigState.Waiting: UpdateWaiting(); break;
                    case AnimationConfigState.Playing: UpdatePlaying(); break;
                    case AnimationConfigState.Done: break;
                    default: Debug.LogError("State not defined: " + m_animation_state); break;
                }
            }
            else 
            {
                Debug.LogError("Mode not defined: " + m_animation_mode);
            }
        }

        /// <summary>
        /// The state changes before the null check, so the delay test passes only once.
        /// </summary>
        void UpdateWaiting()
        {
            //到达设置参数指定的播放时间
            if (Time.time - this.m_start_time >= m_delay_time_s)
            {
                m_animation_state = AnimationConfigState.Playing;
                if (m_animation != null)
                {
                    //播放动画
                    m_animation.Play();
                    // This reads the default clip's name, so a default clip must be assigned.
                    AnimationState state = m_animation[m_animation.clip.name];

                    // Example: a 2-second clip with m_1st_anim_percentage at 0.25 starts at 0.5
                    // seconds; 0 starts at the beginning and 1 at the end.
                    if (state != null)
                    {
                        //动画从百分比原偏移量开始
                        state.time = state.length * m_1st_anim_percentage;
                    }
                }
            }
        }

        /// <summary>
        /// Moves to Done once the clip has stopped; a looping clip keeps playing, so it stays in
        /// Playing.
        /// </summary>
        void UpdatePlaying()
        {
            if (m_animation != null)
            {
                if (m_animation.isPlaying == false)
                {
                    m_animation_state = AnimationConfigState.Done;
                }
            }
        }
    }
}
