// Part of the Unity engine stand-in: ScrollRect, a scrolled view of its content (nothing moves on screen).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2>
        {
        }

        [SerializeField] private RectTransform m_Content;
        [SerializeField] private bool m_Horizontal = true;
        [SerializeField] private bool m_Vertical = true;
        [SerializeField] private ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();
        // Starts at the top left, where a new scroll view shows its content.
        [SerializeField] private Vector2 m_NormalizedPosition = new Vector2(0f, 1f);

        // Unset, it is the descendant named "Content", as Unity's scroll view template names it.
        public RectTransform content
        {
            get
            {
                // Unity does no such search: its unset content stays null.
                if (m_Content == null)
                {
                    m_Content = FindContent(transform);
                }
                return m_Content;
            }
            set { m_Content = value; }
        }

        public bool horizontal
        {
            get { return m_Horizontal; }
            set { m_Horizontal = value; }
        }

        public bool vertical
        {
            get { return m_Vertical; }
            set { m_Vertical = value; }
        }

        public ScrollRectEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        // A new position fires onValueChanged, as the content moving does in Unity.
        public Vector2 normalizedPosition
        {
            get { return m_NormalizedPosition; }
            set
            {
                if (m_NormalizedPosition == value)
                {
                    return;
                }
                m_NormalizedPosition = value;
                // Fired at once from the setter here; Unity's ScrollRect raises it from
                // LateUpdate, after it sees that the content has moved.
                m_OnValueChanged.Invoke(value);
            }
        }

        public float horizontalNormalizedPosition
        {
            get { return m_NormalizedPosition.x; }
            set { normalizedPosition = new Vector2(value, m_NormalizedPosition.y); }
        }

        public float verticalNormalizedPosition
        {
            get { return m_NormalizedPosition.y; }
            set { normalizedPosition = new Vector2(m_NormalizedPosition.x, value); }
        }

        public virtual void OnInitializePotentialDrag(PointerEventData eventData)
        {
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
        }

        private static RectTransform FindContent(Transform t)
        {
            for (int i = 0; i < t.childCount; i++)
            {
                Transform c = t.GetChild(i);
                if (c.name == "Content")
                {
                    return c as RectTransform;
                }
                RectTransform found = FindContent(c);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
