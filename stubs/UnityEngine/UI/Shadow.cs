// Part of the Unity engine stand-in: Shadow, the text and image shadow effect.
namespace UnityEngine.UI
{
    public class Shadow : BaseMeshEffect
    {
        [SerializeField] private Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);

        public Color effectColor
        {
            get { return m_EffectColor; }
            set { m_EffectColor = value; }
        }

        // The shadow is only seen on screen; the mesh is left as it is.
        public override void ModifyMesh(VertexHelper vh)
        {
        }
    }
}
