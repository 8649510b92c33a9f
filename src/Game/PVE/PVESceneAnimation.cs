/*
 * Plays a one-shot wake-up animation on this object's Animation component after a configurable
 * delay, then tracks it until it stops. Awake records the start time, turns off automatic playback
 * and starts the default clip. Update then moves a three-state machine forward only: Waiting, then
 * Playing, then Done. Leaving m_wake_up_animation_name at its placeholder value logs an error.
 */
using UnityEngine;

namespace Game.PVE
{
	/// <summary>
	/// 角色站立动画播放
	/// </summary>
	class PVESceneAnimation : MonoBehaviour
	{
		/// <summary>
		/// 动画状态
		/// </summary>
		public enum AnimationConfigState
        {
			/// <summary>
			/// Update only ever advances the state forward, and Done is never left.
			/// </summary>
			Waiting = 0,
			Playing,
			Done
        }

		#region 原型属性
		/// <summary>
		/// 动画延迟时间
		/// </summary>
		[Header("控制第一次播放的延迟(单位：秒)")]
		public float m_delay_time_s;
		/// <summary>
		/// 默认站立名字
		/// </summary>
		private const string DEFAULT_WAKE_UP_ANIMATION_NAME = "wake_up_animation_name";
		/// <summary>
		/// 站立动画名称
		/// </summary>
		[Header("纸片站立的动画名")]
		public string m_wake_up_animation_name = DEFAULT_WAKE_UP_ANIMATION_NAME;
		/// <summary>
		/// 开始时间
		/// </summary>
		private float m_start_time = 0;
		/// <summary>
		/// 保存unity动画播放控制
		/// </summary>
		private Animation m_animation = null;
		/// <summary>
		/// 保存动画状态
		/// </summary>
		private AnimationConfigState m_animation_state = AnimationConfigState.Waiting;
        #endregion

        #region MonoBehaviour

        /// <summary>
        /// 初始化 开始时间  动画状态和动画播放的方式
        /// </summary>
        void Awake()
		{
			// The delay counts from Awake, not from OnEnable; for example, with Awake at 3.0s and
			// a delay of 1.5s, the clip starts on the first Update where Time.time is at least
			// 4.5.
			m_start_time = Time.time;
			m_animation = gameObject.GetComponent<Animation>();
			m_animation_state = AnimationConfigState.Waiting;

			if (null != m_animation)
			{
				m_animation.playAutomatically = false;
				// Play with no name starts the component's default clip at once; the wake-up clip
				// replaces it once the delay passes.
				m_animation.Play();
			}
            else { Debug.LogError("animation is null."); }

			if (m_wake_up_animation_name == DEFAULT_WAKE_UP_ANIMATION_NAME)
            {
				Debug.LogError("WakeUp animation should not be: " + m_wake_up_animation_name);
            }

		}

		void OnEnable()
		{
		}

		void Update()
        {
			switch (m_animation_state)
			{
				//初始化算出多久时间到了要播动画
				case AnimationConfigState.Waiting:
					// A delay of zero or less passes on the very first Update.
					if (Time.time - m_start_time >= m_delay_time_s)
					{
						m_animation_state = AnimationConfigState.Playing;

						if (m_animation != null) {
							m_animation.Play(m_wake_up_animation_name);
						}
					}
					break;
				//播动画
				case AnimationConfigState.Playing:
					// With no Animation component the state stays Playing.
					if (null != m_animation && !m_animation.isPlaying)
					{
						//动画播完了就是完成了
						m_animation_state = AnimationConfigState.Done;
					}
					break;
				//已经播完了
				case AnimationConfigState.Done:
					break;
				default:
					Debug.LogError("State not defined: " + m_animation_state);
					break;
			}
		}
        #endregion

    }
}
