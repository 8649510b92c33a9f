/*
 * Moves a scene camera over a ground map, either following the graph manager's player traveller or
 * panning under pointer drags. Init must run first to store the manager and the camera object.
 * Each frame, Update smooth-damps the camera toward the traveller in the Tracing and LookAtTarget
 * modes. The drag callbacks project pointer movement onto the y = 0 plane and move the camera
 * against it, and a release may start a fling tween. Each drag step is checked against the default
 * section's drag bound.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;
using System.Collections.Generic;
using DG.Tweening;

namespace Game.Graph
{
	public class CameraController : MonoBehaviour
	{
		private IGraphManager m_graph_manager = null;

		/// <summary>
		/// If the camera object is null, this logs and returns after storing only the manager,
		/// leaving the offset and the raycaster unset.
		/// </summary>
		public void Init(IGraphManager p_graph_manager, GameObject p_cam_go, Vector3 p_cam_offset, Vector3 p_cam_rotation)
		{
			m_graph_manager = p_graph_manager;
			m_cam_go = p_cam_go;
			if (m_cam_go == null)
			{
				LogHelper.LogError("Camera go is null.");
				return;
			}

			// Reuses or adds a PhysicsRaycaster so that colliders seen by this camera get
			// event-system pointer events; the mask has only bit 13 set.
			var t_raycaster = m_cam_go.GetComponent<PhysicsRaycaster>();
			if (t_raycaster == null)
			{
				t_raycaster = m_cam_go.AddComponent<PhysicsRaycaster>();
			}
			t_raycaster.eventMask = (1 << 13);

			m_cam_offset = p_cam_offset;
			// Only the height comes from the offset here, because tracing later adds the offset's
			// x and z to the traveller position.
			m_cam_go.transform.position = new Vector3(m_cam_go.transform.position.x, p_cam_offset.y, m_cam_go.transform.position.z);
			m_cam_go.transform.localEulerAngles = p_cam_rotation;
		}

		public const float CAM_DRAG_EXPAND_LR = 2.0f;         //地图区域（拉进相机）扩展的偏移值
		public const float CAM_DRAG_EXPAND_BOTTOM = 3.5f;         //地图区域（拉进相机）向下扩展的偏移值
		public const float CAM_DRAG_EXPAND_TOP = 4.0f;            //地图区域（拉进相机）向上扩展的偏移值

		//---------------------------------------------------------拖动的缓动---------------------------------------------------------
		private const int MAX_DRAG_LEN = 10;
		private const int DRAG_SAMPLE_COUNT = 2;
		//拖动的缓动时间
		private const float DRAG_INERTIA_TIME = 1.0f;
		//缓动的阈值
		private const float DRAG_INERTIA_THRESHHOLD = 0.5f;
		//相机跟随的缓动时间
		private const float TRACE_TIME = 0.1f;
		//拖拽结束
		private Ease m_drag_ease_type = Ease.OutQuart;
		private Tweener m_drag_inertia_tweener;

		public GameObject m_cam_go = null;

		
		private CameraMode m_camera_mode;

		public CameraMode CameraMode
		{
			get { return m_camera_mode; }
			// Any mode change kills tweens on the camera transform and the inertia tween, so
			// starting a new drag stops a fling that is still gliding.
			set
			{
				m_camera_mode = value;
				//之前的相机动画已经结束
				m_cam_go.transform.DOKill();
				if (m_drag_inertia_tweener != null)
				{
					m_drag_inertia_tweener.Kill();
					m_drag_inertia_tweener = null;
				}
			}
		}

		public Camera Camera
		{
			get { return m_cam_go.GetComponent<Camera>(); }
		}

		public GameObject CameraGo
		{
			get { return m_cam_go; }
		}

		public Vector2 CameraOffsetXZ
		{
			get { return new Vector2(m_cam_offset.x, m_cam_offset.z); }
		}
		public Vector3 CameraOffset
		{
			get { return m_cam_offset; }
		}
		private Vector3 m_trace_velocity = Vector3.zero; //缓动速度
		public Vector3 m_cam_offset = new Vector3(0f, 0f, 0f);
		/// <summary>
		/// Lets tracing call UpdateTravellerScreenPos only on frames where the camera actually
		/// moved.
		/// </summary>
		private Vector3 m_last_camera_pos = Vector3.zero;

		public IGraphManager GraphManager
		{
			get
			{
				return m_graph_manager;
			}
		}

		private void Update()
		{
			if (m_graph_manager == null)
			{
				LogHelper.LogWarnning("GraphManager is null.");
				return;
			}
			//剧情控制相机做移动 直接返回
			if (m_graph_manager.GetStoryControlPveCamera 
                || m_graph_manager.GetGuideControlPveCamera)
            {
                return;
			}
			switch (this.CameraMode)
			{
				// Dragging, and any mode not listed, does nothing per frame; movement then comes
				// only from the drag callbacks and the inertia tween.
				case CameraMode.Dragging:
					break;
				case CameraMode.Tracing:
				case CameraMode.LookAtTarget:
					UpdateCameraTracing();
					break;
			}
		}

		/// <summary>
		/// 相机的跟随
		/// </summary>
		private void UpdateCameraTracing()
		{
			if (m_cam_go == null)
			{
				LogHelper.Log("CamGo is null.");
				return;
			}

			if (m_graph_manager.PlayerTraveller == null)
			{
				LogHelper.Log("PVEManager.PlayerCharacter is null.");
				return;
			}

			Vector3 t_travel_pos = m_graph_manager.PlayerTraveller.Position;
			if (this.CameraMode == CameraMode.LookAtTarget)
			{
				t_travel_pos = m_graph_manager.PlayerTraveller.LookAtPosition;
			}

			//height
			t_travel_pos.y = m_cam_go.transform.position.y;
			t_travel_pos.x += CameraOffsetXZ.x;
			t_travel_pos.z += CameraOffsetXZ.y;
			//缓动
			Vector3 t_new_pos = Vector3.SmoothDamp(m_cam_go.transform.position, t_travel_pos, ref m_trace_velocity, TRACE_TIME);
			m_cam_go.transform.position = t_new_pos;

			if (m_last_camera_pos != t_new_pos)
			{
				m_graph_manager.UpdateTravellerScreenPos();
				m_last_camera_pos = t_new_pos;
			}
		}


		#region Drag

		/// <summary>
		/// Holds the newest per-event world deltas and their times, capped at MAX_DRAG_LEN;
		/// OnEndDrag derives the fling speed from this list.
		/// </summary>
		private List<DragInfo> m_drag_data_list = new List<DragInfo>();
		private Vector3 m_cur_camera_speed = Vector3.zero;
		private Vector3 t_cam_begin_pos = Vector3.zero;
		private Vector3 t_touch_begin_pos = Vector3.zero;

		public void OnBeginDrag(GameObject p_go, PointerEventData p_data)
		{
			if (SkipDrag())
			{
				return;
			}

			//切换到拖动状态
			this.CameraMode = CameraMode.Dragging;
			t_touch_begin_pos = p_data.pointerPressRaycast.worldPosition;
			t_cam_begin_pos = Camera.transform.position;
		}

		public void OnDrag(GameObject p_go, PointerEventData p_data)
		{
			if (SkipDrag())
			{
				return;
			}

			//地图拖动
			var t_cur_hit_pos = CalculateHitPos(p_data.position);
			var t_last_hit_pos = CalculateHitPos(p_data.position - p_data.delta);
			var t_delta = t_cur_hit_pos - t_last_hit_pos;

			//计算delta
			UpdateCameraDrag(t_delta);

			//记录移动信息
			var t_drag_info = new DragInfo();
			t_drag_info.m_delta = t_delta;
			t_drag_info.m_time = Time.time;
			m_drag_data_list.Add(t_drag_info);

			//如果已经满了就移除最前面的几个
			while (m_drag_data_list.Count > MAX_DRAG_LEN)
			{
				m_drag_data_list.RemoveAt(0);
			}
		}

		public void OnEndDrag(GameObject p_go, PointerEventData p_data)
		{
			if (SkipDrag())
			{
				return;
			}

			// Fewer than three samples means no fling.
			if (m_drag_data_list.Count < 3)
			{
				return;
			}

			//如果离上次记录有一定时间了就不执行惯性
			var t_last_time = m_drag_data_list[m_drag_data_list.Count - 1].m_time;
			// If the pointer rested for DRAG_INERTIA_THRESHHOLD seconds or more after the last
			// sample, the release counts as a stop.
			if (Time.time - t_last_time >= DRAG_INERTIA_THRESHHOLD)
			{
				return;
			}

			//计算拖动总位置
			var t_delta = Vector3.zero;
			for (int t_i = 0; t_i < DRAG_SAMPLE_COUNT; t_i++)
			{
				var t_info = m_drag_data_list[m_drag_data_list.Count - t_i - 1];
				t_delta += t_info.m_delta;
			}
			var t_last_info = m_drag_data_list[m_drag_data_list.Count - 1];
			var t_next_last_info = m_drag_data_list[m_drag_data_list.Count - 2];
			//这样直接除以差值已经算出了speed
			var t_speed = t_delta / (t_last_info.m_time - t_next_last_info.m_time);
			t_speed = MathHelper.CheckVector3(t_speed);
			m_cur_camera_speed = t_speed;

			// The speed decays to zero over DRAG_INERTIA_TIME with OutQuart, fast at first and
			// then gliding. Each update moves the camera by speed times frame time through
			// UpdateCameraDrag.
			m_drag_inertia_tweener = DOTween.To(
				() => { return m_cur_camera_speed; },
				 value => { m_cur_camera_speed = value; },
				 Vector3.zero, DRAG_INERTIA_TIME);
			m_drag_inertia_tweener.SetEase(m_drag_ease_type);
			m_drag_inertia_tweener.onUpdate = OnInertiaUpdate;
			m_drag_inertia_tweener.OnComplete(OnInertiaComplete);
		}

		private void OnInertiaUpdate()
		{
			//计算delta
			UpdateCameraDrag(m_cur_camera_speed * Time.deltaTime);
		}

		private void OnInertiaComplete()
		{
		}

		private Vector3 CalculateCameraDelta(Vector3 p_data_0, Vector3 p_data_1)
		{
			var t_delta = p_data_1 - p_data_0;
			return t_delta;
		}

		/// <summary>
		/// Drops the vertical part and moves the camera opposite to the delta, keeping the grabbed
		/// ground point under the pointer. The move stays only if DragBound marks it valid. t_valid
		/// starts false, so with no bound every move is undone. UpdateTravellerScreenPos runs in
		/// both cases.
		/// </summary>
		private void UpdateCameraDrag(Vector3 p_delta)
		{
			if (p_delta.y != 0)
			{
				p_delta.y = 0;
			}

			//计算拖拽后位置
			var t_start_pos = m_cam_go.transform.position;
			var t_end_pos = t_start_pos - p_delta;

			t_end_pos = MathHelper.CheckVector3(t_end_pos);

			//设置拖拽后相机位置
			m_cam_go.transform.position = t_end_pos;

			bool t_valid = false;

			//PVE禁止划走
			ISectionManager t_manager = m_graph_manager.DefaultSectionManager;
			GraphDragBound t_bound = t_manager.DragBound;
			if (t_bound != null)
			{
				t_bound.IsValid(t_end_pos, ref t_valid);
			}

			if (!t_valid)
			{
				//回退
				m_cam_go.transform.position = t_start_pos;
			}

			m_graph_manager.UpdateTravellerScreenPos();
		}

		/// <summary>
		/// Blocks a drag while the guide UI is shown, while an existing player traveller is not
		/// Idle, or in PVE when the scene config looked up by the section's ChapterId has
		/// EnableDrag of 0.
		/// </summary>
		protected bool SkipDrag()
		{
			//新手引导界面
			if (Proxy<GuideProxy>.Instance.Guide_ui_state)
			{
				return true;
			}

			//只在Idle的时候拖动地图
			if (this.GraphManager != null &&
				this.GraphManager.PlayerTraveller != null && this.GraphManager.PlayerTraveller.TravellerState != TravellerState.Idle)
			{
				return true;
			}

			//是否允许拖动地图
			if (this.GraphManager != null && this.GraphManager.IsPVE())
			{
				int t_sceneid = this.GraphManager.DefaultSectionManager.ChapterId;
				var t_cfg = Singleton<SceneConfig>.instance.GetSceneCfgById(t_sceneid);
				if (t_cfg.EnableDrag == 0)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Intersects the screen ray with the y = 0 plane: the distance along the unit direction is
		/// height / |dir.y|. Example: height 10 and dir.y -0.5 give 20.
		/// </summary>
		private Vector3 CalculateHitPos(Vector2 p_screen_pos)
		{
			var t_ray = Camera.ScreenPointToRay(p_screen_pos);
			Vector3 t_camera_to_pos = t_ray.direction.normalized;
			Vector3 t_camera_pos = m_cam_go.transform.position;
			//拖拽到水平面的交点
			float t_distance = t_camera_pos.y / Mathf.Abs(t_camera_to_pos.y);
			Vector3 t_plane_pos = t_camera_pos + t_distance * t_camera_to_pos;
			return t_plane_pos;
		}

		#endregion
		public static string GetDragColliderName()
		{
			return "CameraDragCollider";
		}
	}
}
