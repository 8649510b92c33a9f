/*
 * Recolors a UI graphic's mesh with a gradient along y when direction is vertical, and along x
 * otherwise. It copies the vertices, finds the lowest and highest coordinate on that axis, and
 * colors each vertex by its place between them. Each vertex keeps its own alpha.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("UI/Effects/FontGradient")]
public class FontGradient : BaseMeshEffect
{
    public GradientDirection direction = GradientDirection.vertical;
    public Color32 startColor = Color.white;
    public Color32 endColor = Color.black;

    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive())
            return;

        var count = vh.currentVertCount;
        if (count == 0)
            return;
        List<UIVertex> vertexList = new List<UIVertex>();
        for (int i = 0; i < count; i++)
        {
            UIVertex uiVertex = new UIVertex();
            vh.PopulateUIVertex(ref uiVertex, i);
            vertexList.Add(uiVertex);
        }
        float top = direction == GradientDirection.vertical ? vertexList[0].position.y : vertexList[0].position.x;
        float bottom = direction == GradientDirection.vertical ? vertexList[0].position.y : vertexList[0].position.x;

        // An else-if is enough here, because a value above top cannot also lie below bottom.
        for (int i = 1; i < count; i++)
        {
            float v = direction == GradientDirection.vertical ? vertexList[i].position.y : vertexList[i].position.x;
            if (v > top)
            {
                top = v;
            }
            else if (v < bottom)
            {
                bottom = v;
            }
        }
        var height = top - bottom;
        for (int i = 0; i < count; i++)
        {
            UIVertex uiVertex = vertexList[i];
            // The lowest vertex gets endColor and the highest gets startColor. For example, with
            // bottom -10 and top 10, a vertex at 0 gets t 0.5, the midpoint of the two colors.
            var color32 = Color32.Lerp(endColor, startColor, ((direction == GradientDirection.vertical ? uiVertex.position.y : uiVertex.position.x) - bottom) / height);
            color32.a = uiVertex.color.a;
            uiVertex.color = color32;
            vh.SetUIVertex(uiVertex, i);
        }
    }
}
