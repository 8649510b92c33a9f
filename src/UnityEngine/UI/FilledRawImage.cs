/*
 * Draws a texture as one quad, with the four RectFill fractions cropping both the drawn area and
 * its texture coordinates. Because both are cropped together, the visible part keeps its scale and
 * place instead of stretching. Setters mark the vertices dirty on change, and OnPopulateMesh
 * rebuilds the quad from the pixel-adjusted rect, uvRect and padding.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;

namespace UnityEngine.UI
{
    /// <summary>
    /// Each value is the distance of that edge from the opposite side, as a share of the full size:
    /// 1 leaves the edge in place, and 0.5 moves it to the middle.
    /// </summary>
    [Serializable]
    //主要用于裁切无透明通道的背景
    public class RectFill
    {
        [Range(0f, 1f)] [SerializeField] public float _left = 1;
        [Range(0f, 1f)] [SerializeField] public float _right = 1;
        [Range(0f, 1f)] [SerializeField] public float _top = 1;
        [Range(0f, 1f)] [SerializeField] public float _bottom = 1;

        public RectFill() { }
        public RectFill(float left, float right, float top, float bottom)
        {
            _left = left;
            _right = right;
            _top = top;
            _bottom = bottom;
        }

        public float Left { get { return _left; } set { _left = value; } }
        public float Right { get { return _right; } set { _right = value; } }
        public float Top { get { return _top; } set { _top = value; } }
        public float Bottom { get { return _bottom; } set { _bottom = value; } }
    }

    /// <summary>
    /// 保存原有的UVRect（注意是为了保存）
    /// 默认原始大小
    /// 
    /// 因此自制的SetNativeSize必须以绘制图片尺寸作为基础
    /// </summary>
    [AddComponentMenu("UI/Filled Raw Image", 12)]
    public class FilledRawImage : MaskableGraphic
    {
        [FormerlySerializedAs("m_Tex")] [SerializeField] Texture m_Texture;
        [SerializeField] private Rect m_UVRect = new Rect(0f, 0f, 1f, 1f);
        [SerializeField] private RectFill m_Padding = new RectFill();

        protected FilledRawImage()
        {
            useLegacyMeshGeneration = false;
        }


        public RectFill padding
        {
            get { return m_Padding; }
            set
            {
                SetProperty(ref m_Padding, value);
            }
        }
        /// <summary>
        /// RectFill does not override Equals, so this compares references. Assigning the same
        /// instance after changing its fields leaves the mesh as it is, while a new RectFill
        /// triggers a rebuild. Editing fields through Left, Right, Top or Bottom never marks
        /// anything dirty.
        /// </summary>
        protected void SetProperty<T>(ref T currentValue, T newValue)
        {
            if ((currentValue == null && newValue == null) || (currentValue != null && currentValue.Equals(newValue)))
                return;
            currentValue = newValue;
            SetVerticesDirty();
        }

        /// <summary>
        /// Falls back to the material's main texture, then to the shared white texture.
        /// </summary>
        public override Texture mainTexture
        {
            get
            {
                if (m_Texture == null)
                {
                    if (material != null && material.mainTexture != null)
                    {
                        return material.mainTexture;
                    }
                    return s_WhiteTexture;
                }

                return m_Texture;
            }
        }

        public Texture texture
        {
            get
            {
                return m_Texture;
            }
            set
            {
                if (m_Texture == value)
                    return;

                m_Texture = value;
                // A new texture refreshes both the mesh and the material, while uvRect below
                // refreshes only the mesh.
                SetVerticesDirty();
                SetMaterialDirty();
            }
        }

        public Rect uvRect
        {
            get
            {
                return m_UVRect;

            }
            set
            {
                if (m_UVRect == value)
                    return;
                m_UVRect = value;
                SetVerticesDirty();
            }
        }

        /// <summary>
        /// Adjust the image rectTransform size to same size of texture.
        /// </summary>
        public override void SetNativeSize()
        {
            // Sizes the rect to the uvRect share of the texture and ignores padding. For example,
            // a 512 by 256 texture with uvRect width 0.5 gives 256 by 256. The anchors collapse
            // onto anchorMin first, so sizeDelta equals the final size.
            Texture tex = mainTexture;
            if (tex != null)
            {
                int w = Mathf.RoundToInt(tex.width * uvRect.width);
                int h = Mathf.RoundToInt(tex.height * uvRect.height);
                rectTransform.anchorMax = rectTransform.anchorMin;
                rectTransform.sizeDelta = new Vector2(w, h);
            }
        }

        protected override void OnPopulateMesh(VertexHelper vh)
        {
            Texture tex = mainTexture;
            vh.Clear();

            if (tex != null)
            {
                var r = GetPixelAdjustedRect();
                // v.x and v.z are the right and left edges, and v.y and v.w the bottom and top.
                // For example, Left 0.75 on a 200-wide rect at x 0 puts the left edge at 50, and
                // with the default uvRect the matching UV x starts at 0.25.
                var v = new Vector4(r.x + r.width * m_Padding.Right, r.y + r.height * (1 - m_Padding.Bottom),
                                    r.x + r.width * (1 - m_Padding.Left), r.y + r.height * m_Padding.Top);
                Color32 color32 = color;

                // Vertices run right-bottom, right-top, left-top, left-bottom, and the two
                // triangles below cover the quad through indices 0 to 3.
                vh.AddVert(new Vector3(v.x, v.y), color32, new Vector2(m_UVRect.xMin + (m_UVRect.xMax - m_UVRect.xMin) * m_Padding.Right, m_UVRect.yMin + (m_UVRect.yMax - m_UVRect.yMin) * (1 - m_Padding.Bottom)));
                vh.AddVert(new Vector3(v.x, v.w), color32, new Vector2(m_UVRect.xMin + (m_UVRect.xMax - m_UVRect.xMin) * m_Padding.Right, m_UVRect.yMax - (m_UVRect.yMax - m_UVRect.yMin) * (1 - m_Padding.Top)));
                vh.AddVert(new Vector3(v.z, v.w), color32, new Vector2(m_UVRect.xMax - (m_UVRect.xMax - m_UVRect.xMin) * m_Padding.Left, m_UVRect.yMax - (m_UVRect.yMax - m_UVRect.yMin) * (1 - m_Padding.Top)));
                vh.AddVert(new Vector3(v.z, v.y), color32, new Vector2(m_UVRect.xMax - (m_UVRect.xMax - m_UVRect.xMin) * m_Padding.Left, m_UVRect.yMin + (m_UVRect.yMax - m_UVRect.yMin) * (1 - m_Padding.Bottom)));

                vh.AddTriangle(0, 1, 2);
                vh.AddTriangle(2, 3, 0);
            }
        }
    }
}
