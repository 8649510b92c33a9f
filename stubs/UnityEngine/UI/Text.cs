// Part of the Unity engine stand-in: Text, a UI label (no font is drawn).
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        // Size in pixels of one character when measuring, as no font is loaded.
        private const float k_CharWidth = 14f;
        private const float k_LineHeight = 16f;

        [SerializeField] protected string m_Text = string.Empty;
        private TextGenerator m_TextCache;

        public virtual string text
        {
            get { return m_Text; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    if (string.IsNullOrEmpty(m_Text))
                    {
                        return;
                    }
                    m_Text = string.Empty;
                    SetVerticesDirty();
                }
                else if (m_Text != value)
                {
                    m_Text = value;
                    SetVerticesDirty();
                }
            }
        }

        public TextGenerator cachedTextGenerator
        {
            get { return m_TextCache ?? (m_TextCache = new TextGenerator()); }
        }

        // Measured as if every character had the same width.
        public virtual float preferredWidth
        {
            get
            {
                int longest = 0;
                foreach (string line in (m_Text ?? string.Empty).Split('\n'))
                {
                    longest = Mathf.Max(longest, line.Length);
                }
                return longest * k_CharWidth;
            }
        }

        public virtual float preferredHeight
        {
            get { return string.IsNullOrEmpty(m_Text) ? 0f : m_Text.Split('\n').Length * k_LineHeight; }
        }

        // No glyphs are made without a font, so the mesh stays empty.
        protected override void OnPopulateMesh(VertexHelper toFill)
        {
            toFill.Clear();
        }
    }
}
