// Part of the Unity engine stand-in: Toggle, an on/off control that a click flips.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        public ToggleEvent onValueChanged = new ToggleEvent();

        [SerializeField] private ToggleGroup m_Group;
        [SerializeField] private bool m_IsOn;

        public ToggleGroup group
        {
            get { return m_Group; }
            set
            {
                if (m_Group != null)
                {
                    m_Group.UnregisterToggle(this);
                }
                m_Group = value;
                if (m_Group != null)
                {
                    m_Group.RegisterToggle(this);
                    if (m_IsOn && IsActive())
                    {
                        m_Group.NotifyToggleOn(this);
                    }
                }
            }
        }

        // Setting a new value fires onValueChanged; in a group, turning one on turns the others
        // off, and the last one on stays on unless the group allows switching off.
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value)
                {
                    return;
                }
                m_IsOn = value;
                if (m_Group != null && IsActive())
                {
                    if (m_IsOn || (!m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff))
                    {
                        m_IsOn = true;
                        m_Group.NotifyToggleOn(this);
                    }
                }
                onValueChanged.Invoke(m_IsOn);
            }
        }

        // A prefab names the group; a view cannot, so a toggle takes the ToggleGroup of its parent.
        protected override void Awake()
        {
            if (m_Group == null && transform.parent != null)
            {
                m_Group = transform.parent.GetComponent<ToggleGroup>();
            }
        }

        // As in Unity, a toggle is in its group while enabled.
        protected override void OnEnable()
        {
            base.OnEnable();
            group = m_Group;
        }

        protected override void OnDisable()
        {
            if (m_Group != null)
            {
                m_Group.UnregisterToggle(this);
            }
            base.OnDisable();
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (!IsActive() || !IsInteractable())
            {
                return;
            }
            isOn = !isOn;
        }
    }
}
