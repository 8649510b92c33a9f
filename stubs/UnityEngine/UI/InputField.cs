// Part of the Unity engine stand-in: InputField, an editable text.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        [Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        [SerializeField] protected string m_Text = string.Empty;
        [SerializeField] private OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        [SerializeField] private SubmitEvent m_OnEndEdit = new SubmitEvent();
        [SerializeField] protected Text m_TextComponent;

        // A new text fires onValueChanged, then shows in textComponent.
        public string text
        {
            get { return m_Text; }
            set
            {
                string v = value ?? string.Empty;
                if (m_Text == v)
                {
                    return;
                }
                m_Text = v;
                m_OnValueChanged.Invoke(v);
                if (textComponent != null)
                {
                    textComponent.text = v;
                }
            }
        }

        // The Text that shows the input: a prefab names it; unnamed, the first Text under the field.
        public Text textComponent
        {
            get { return m_TextComponent != null ? m_TextComponent : (m_TextComponent = GetComponentInChildren<Text>()); }
            set { m_TextComponent = value; }
        }

        public OnChangeEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        // Fired when the user ends editing.
        public SubmitEvent onEndEdit
        {
            get { return m_OnEndEdit; }
            set { m_OnEndEdit = value; }
        }
    }
}
