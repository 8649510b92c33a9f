// Part of the Unity engine stand-in: RawImage, a UI texture (nothing is drawn).
namespace UnityEngine.UI
{
    public class RawImage : MaskableGraphic
    {
        [SerializeField] private Texture m_Texture;

        public Texture texture
        {
            get { return m_Texture; }
            set
            {
                if (m_Texture == value)
                {
                    return;
                }
                m_Texture = value;
                SetVerticesDirty();
                SetMaterialDirty();
            }
        }

        public override Texture mainTexture
        {
            get
            {
                if (m_Texture == null)
                {
                    return material != null && material.mainTexture != null ? material.mainTexture : s_WhiteTexture;
                }
                return m_Texture;
            }
        }

        // Sizes the rect to the texture.
        public override void SetNativeSize()
        {
            RectTransform rt = rectTransform;
            // With no texture set, nothing changes here; Unity sizes to mainTexture instead,
            // scaled by uvRect.
            if (m_Texture == null || rt == null)
            {
                return;
            }
            rt.anchorMax = rt.anchorMin;
            rt.sizeDelta = new Vector2(m_Texture.width, m_Texture.height);
            SetVerticesDirty();
        }
    }
}
