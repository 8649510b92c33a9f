// Part of the TextMeshPro stand-in: the text component's common base; nothing is drawn, the text is kept and measured roughly.
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        private string m_text = string.Empty;
        private float m_fontSize = 36f;

        public virtual string text
        {
            get { return m_text; }
            set { m_text = value ?? string.Empty; }
        }

        public float fontSize
        {
            get { return m_fontSize; }
            set { m_fontSize = value; }
        }

        /// <summary>
        /// The width of the longest line with rich-text tags left out: a wide (CJK) character
        /// counts one font size, any other half of one.
        /// </summary>
        public float preferredWidth
        {
            get
            {
                float widest = 0f;
                foreach (string line in PlainText().Split('\n'))
                {
                    float width = 0f;
                    foreach (char c in line)
                    {
                        width += c >= '\u2E80' ? m_fontSize : m_fontSize * 0.5f;
                    }
                    if (width > widest)
                    {
                        widest = width;
                    }
                }
                return widest;
            }
        }

        /// <summary>
        /// One font size per line.
        /// </summary>
        public float preferredHeight
        {
            get { return PlainText().Split('\n').Length * m_fontSize; }
        }

        public void SetText(string text)
        {
            this.text = text;
        }

        private string PlainText()
        {
            return System.Text.RegularExpressions.Regex.Replace(m_text, "<[^>]*>", string.Empty);
        }
    }
}
