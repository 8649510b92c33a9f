// Part of the Unity engine stand-in: text layout types (anchors, line info) and TextAsset.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Line layout here leaves every line's height and topY at 0, where Unity fills them from
    /// measured text.
    /// </summary>
    public enum TextAnchor
    {
        UpperLeft = 0,
        UpperCenter = 1,
        UpperRight = 2,
        MiddleLeft = 3,
        MiddleCenter = 4,
        MiddleRight = 5,
        LowerLeft = 6,
        LowerCenter = 7,
        LowerRight = 8
    }

    public struct UILineInfo
    {
        public int startCharIdx;
        public int height;
        public float topY;
    }

    // Nothing is drawn, so a text's lines are the ones its line breaks make.
    public sealed class TextGenerator
    {
        private readonly List<UILineInfo> m_Lines = new List<UILineInfo>();

        public int lineCount { get { return m_Lines.Count; } }
        public int characterCount { get; private set; }

        // Lays out the text (called by Text when its text changes).
        internal void SetText(string text)
        {
            m_Lines.Clear();
            text = text ?? "";
            characterCount = text.Length;
            if (text.Length == 0)
            {
                return;
            }
            UILineInfo first = new UILineInfo();
            m_Lines.Add(first);
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '\n' && i + 1 < text.Length)
                {
                    UILineInfo line = new UILineInfo();
                    line.startCharIdx = i + 1;
                    m_Lines.Add(line);
                }
            }
        }

        public UILineInfo[] GetLinesArray()
        {
            return m_Lines.ToArray();
        }
    }

    public class TextAsset : Object
    {
        private readonly byte[] m_Bytes;

        public TextAsset()
            : this("")
        {
        }

        public TextAsset(string text)
        {
            m_Bytes = Encoding.UTF8.GetBytes(text ?? "");
        }

        internal TextAsset(byte[] bytes)
        {
            m_Bytes = bytes ?? new byte[0];
        }

        public string text { get { return Encoding.UTF8.GetString(m_Bytes); } }
        public byte[] bytes { get { return m_Bytes; } }

        public override string ToString()
        {
            return text;
        }
    }
}
