// Part of the Unity engine stand-in: VertexHelper, the vertices and triangles of a UI mesh.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class VertexHelper
    {
        private readonly List<UIVertex> m_Vertices = new List<UIVertex>();
        private readonly List<int> m_Indices = new List<int>();

        public int currentVertCount
        {
            get { return m_Vertices.Count; }
        }

        public int currentIndexCount
        {
            get { return m_Indices.Count; }
        }

        public void Clear()
        {
            m_Vertices.Clear();
            m_Indices.Clear();
        }

        public void PopulateUIVertex(ref UIVertex vertex, int i)
        {
            vertex = m_Vertices[i];
        }

        public void SetUIVertex(UIVertex vertex, int i)
        {
            m_Vertices[i] = vertex;
        }

        public void AddVert(UIVertex v)
        {
            m_Vertices.Add(v);
        }

        public void AddVert(Vector3 position, Color32 color, Vector2 uv0)
        {
            UIVertex v = UIVertex.simpleVert;
            v.position = position;
            v.color = color;
            v.uv0 = uv0;
            m_Vertices.Add(v);
        }

        public void AddTriangle(int idx0, int idx1, int idx2)
        {
            m_Indices.Add(idx0);
            m_Indices.Add(idx1);
            m_Indices.Add(idx2);
        }

        // One vertex per triangle corner, in index order.
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            // A null stream throws here; Unity's VertexHelper returns without doing anything.
            stream.Clear();
            foreach (int i in m_Indices)
            {
                stream.Add(m_Vertices[i]);
            }
        }
    }
}
