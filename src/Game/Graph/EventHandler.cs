/*
 * Relays event-system pointer events received on this GameObject to callbacks set by other code,
 * passing the GameObject along as CameraController's drag methods expect. Clicks and selection
 * both go to one clicked callback. An event whose callback is unset is ignored. Each setter
 * replaces the earlier callbacks, so one listener is held per event.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Graph
{
	public class EventHandler : MonoBehaviour,
		IPointerEnterHandler, ISelectHandler, IPointerClickHandler,
		IBeginDragHandler, IDragHandler, IEndDragHandler, IInitializePotentialDragHandler,
		IPointerDownHandler, IPointerUpHandler
	{
		private Action<GameObject> m_clicked_callback = null;

		//拖拽
		private Action<GameObject, PointerEventData> m_begin_drag_callback = null;
		private Action<GameObject, PointerEventData> m_drag_callback = null;
		private Action<GameObject, PointerEventData> m_end_drag_callback = null;
		//按下
		private Action<GameObject, PointerEventData> m_point_down_callback = null;
		private Action<GameObject, PointerEventData> m_point_up_callback = null;

		public void OnPointerClick(PointerEventData eventData)
		{
			Clicked();
		}

		public void OnSelect(BaseEventData eventData)
		{
			Clicked();
		}

		public void OnPointerEnter(PointerEventData eventData)
		{
		}

		/// <summary>
		/// With the drag threshold off, OnBeginDrag fires on the first pointer movement, so a map
		/// drag starts with no dead zone.
		/// </summary>
		public void OnInitializePotentialDrag(PointerEventData p_data)
		{
			p_data.useDragThreshold = false;
		}

		public void OnBeginDrag(PointerEventData eventData)
		{
			if (m_begin_drag_callback != null)
			{
				m_begin_drag_callback(gameObject, eventData);
			}
		}

		public void OnDrag(PointerEventData eventData)
		{
			if (m_drag_callback != null)
			{
				m_drag_callback(gameObject, eventData);
			}
		}
		
		public void OnEndDrag(PointerEventData eventData)
		{
			if (m_end_drag_callback != null)
			{
				m_end_drag_callback(gameObject, eventData);
			}
		}

		public void OnPointerDown(PointerEventData eventData)
		{
			if (m_point_down_callback != null)
			{
				m_point_down_callback(gameObject, eventData);
			}
		}

		public void OnPointerUp(PointerEventData eventData)
		{
			if (m_point_up_callback != null)
			{
				m_point_up_callback(gameObject, eventData);
			}
		}

		/// <summary>
		/// Stores the callback even without a Collider and only warns, because a PhysicsRaycaster
		/// can deliver pointer events only to objects that have colliders.
		/// </summary>
		public void SetClickedCallback(Action<GameObject> p_clicked_callback)
		{
			m_clicked_callback = p_clicked_callback;

			//检查一下碰撞盒
			var t_collider = this.gameObject.GetComponent<Collider>();
			if (t_collider == null)
			{
				LogHelper.LogWarnning("Error, EventHandler has no collider: " + TransformHelper.GetHierarchyPath(this.gameObject.transform));
			}
		}

		/// <summary>
		/// Passing null for any stage disables it, since each handler checks for null before
		/// calling.
		/// </summary>
		public void SetDragCallback(Action<GameObject, PointerEventData> p_begin_drag, Action<GameObject, PointerEventData> p_drag,
			Action<GameObject, PointerEventData> p_end_drag)
		{
			m_begin_drag_callback = p_begin_drag;
			m_drag_callback = p_drag;
			m_end_drag_callback = p_end_drag;
		}

		public void SetPointCallback(Action<GameObject, PointerEventData> p_point_down, Action<GameObject, PointerEventData> p_point_up)
		{
			m_point_down_callback = p_point_down;
			m_point_up_callback = p_point_up;
		}

		private void Clicked()
		{
			if (m_clicked_callback != null)
			{
				m_clicked_callback(gameObject);
			}
		}
	}
}
