/*
 * On start, looks up the legacy Animation on this object and applies the two inspector values as
 * playback speeds of the named walk and run states.
 */
namespace Game.PVE
{
	using UnityEngine;

	//根据配置设置角色行走动画和跑步动画的速度
	class PVECharacterRunAnimSpeed : MonoBehaviour {

		//角色的走路速度
		[Header("主角的走路动画速度")]
		public float m_walk_anim_speed = 1f;

		//角色的跑动速度
		[Header("主角的跑步动画速度")]
		public float m_run_anim_speed = 1f;

		void Start () {

			Animation a = GetComponent<Animation>();
			if (a == null)
			{
				Debug.LogError ("Animation is null.");
				return;
			}
			
			//设置行走动画的速度
			string walk_state_name = "c_h_pve_wanglu_move";
			AnimationState walk_state = a[walk_state_name];
			// A missing walk state logs and returns before the run state is touched, so the run
			// speed is then left as it was.
			if (walk_state == null)
			{
				Debug.LogError("Walk animation is null: " + walk_state_name);
				return;
			}
			walk_state.speed = m_walk_anim_speed;
			
			//设置跑步动画的速度
			string run_state_name = "c_h_pve_wanglu_run";
			AnimationState run_state = a[run_state_name];
			if (run_state == null)
			{
				Debug.LogError("Run animation is null: " + run_state_name);
				return;
			}
			run_state.speed = m_run_anim_speed;
		}
	}

}
