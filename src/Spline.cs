/*
 * Turns a list of points into a flat ribbon mesh that follows a smooth curve through them.
 * SetPathVectorLst pads the points with one mirrored control point at each end. DrawPath samples
 * m_itemCount points on the Catmull-Rom curve, pushes each sample out to both sides by a width
 * that grows toward the ends, and writes the two edges as an interleaved triangle strip with UVs
 * into LineMesh's MeshFilter. _posList, _vec3List1 and _vec3List2 carry data between these steps,
 * so they must run in that order. The Vector2 overloads do the same curve math in 2D, and DrawPath
 * does not use them.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 使用样条曲线作图
/// </summary>
public class Spline : MonoBehaviour
{   
    /// <summary>
    /// Number of samples taken along the curve, shared by every instance; SetParallel needs at
    /// least 2.
    /// </summary>
    public static int m_itemCount = 100;  //样条曲线精度

    public Material lineMaterial;
    public float lineWidth;

    public GameObject LineMesh;
    /// <summary>
    /// After SetPathVectorLst this holds the caller's points plus one extra control point at each
    /// end, so it is two items longer than the input.
    /// </summary>
    public List<Vector3> Vec3List; //点集合

    private Vector3[] _posList;
    private Vector3[] _vec3List1;
    private Vector3[] _vec3List2;

    public uint m_pathid;

    private List<Vector3> _lst;
    /// <summary>
    /// Read from the static once, when the instance is built: two vertices per sample. If
    /// m_itemCount changes later, this keeps the old value while SetParallel sizes its arrays from
    /// the new one.
    /// </summary>
    private readonly int m_vertexCount = m_itemCount * 2;

    public float uvLength = 1;
    public float m_addtionWidth = 1;
    /// <summary>
    /// 初始化绘制路径坐标与长度参数
    /// </summary>
    /// <param name="lst"></param>
    public void SetPathVectorLst(List<Vector3> lst)
    {
        _lst = lst;

        calculateDistance(lst);

        // BuildSplinePath reads pts[0], pts[1] and the last two items, so the list needs at least
        // two points.
        Vec3List = BuildSplinePath(lst);
    }


    /// <summary>
    /// 计算路径长度
    /// </summary>
    /// <param name="lst"></param>
    private void calculateDistance(List<Vector3> lst)
    {
        float __length = 0;

        for (int i = 1; i < lst.Count; i++)
        {
            __length += Vector3.Distance(lst[i - 1], lst[i]);
        }
        //长度异常判定
        __length = __length < uvLength ? uvLength : __length;
    }

    /// <summary>
    /// 绘制路径
    /// </summary>
    public void DrawPath()
    {
        if (Vec3List == null) return;

        // Each step reads the array written by the step before it: samples, then edge points, then
        // the mesh.
        _posList = Interpolation(Vec3List, m_itemCount);
        SetParallel();

        SetupLineMesh();
    }


    public static List<Vector2> BuildSplinePath(List<Vector2> pts)
    {
        // 计算首尾路径
        List<Vector2> controlPoints = new List<Vector2>(pts);
        // Mirrors the second point through the first, so (0,0) then (1,0) inserts (-1,0). This
        // lets the first segment start exactly at pts[0]. The end is padded the same way.
        controlPoints.Insert(0, pts[0] + (pts[0] - pts[1]));
        controlPoints.Add(pts[pts.Count - 1] + (pts[pts.Count - 1] - pts[pts.Count - 2]));
        return controlPoints;
    }

    public static Vector2[] Interpolation(List<Vector2> Vec3List, int num)
    {
        Vector2[] m_pointPos = new Vector2[num];
        //单个之间的间隔参数
        float interval = 1f / m_itemCount;

        // The step is 1/m_itemCount, so with 100 samples t runs 0, 0.01, ..., 0.99.
        for (int i = 0; i < num; i++)
        {
            m_pointPos[i] = InsertPoint(Vec3List, (i * interval));
        }

        return m_pointPos;
    }

    public static List<Vector3> BuildSplinePath(List<Vector3> pts)
    {
        // 计算首尾路径
        List<Vector3> controlPoints = new List<Vector3>(pts);
        controlPoints.Insert(0, pts[0] + (pts[0] - pts[1]));
        controlPoints.Add(pts[pts.Count - 1] + (pts[pts.Count - 1] - pts[pts.Count - 2]));
        return controlPoints;
    }

    public static Vector3[] Interpolation(List<Vector3> Vec3List, int num)
    {
        Vector3[] m_pointPos = new Vector3[num];
        //单个之间的间隔参数
        float interval = 1f / m_itemCount;

        for (int i = 0; i < num; i++)
        {
            m_pointPos[i] = InsertPoint(Vec3List, (i * interval));
        }

        return m_pointPos;
    }

    //得到平行线的坐标
    private void SetParallel()
    {
        int currentNum = m_itemCount - 1;
        float mCurrentNum = m_itemCount / 2f;

        _vec3List1 = new Vector3[m_itemCount];
        _vec3List2 = new Vector3[m_itemCount];

        // Stops one short of the last sample, because each edge point needs the direction to the
        // next sample.
        for (int i = 0; i < currentNum; i++)
        {
            // The cross product with world up is perpendicular to the segment. The half-width is
            // lineWidth plus m_addtionWidth scaled by distance from the middle sample: with 100
            // samples, i = 0 gives lineWidth + m_addtionWidth and i = 50 gives lineWidth.
            var p1 = Vector3.Cross(_posList[i] - _posList[i + 1], Vector3.up).normalized * (lineWidth + Mathf.Abs(i - mCurrentNum) / mCurrentNum * m_addtionWidth) + _posList[i];
            // Crossing with down flips the direction, so p2 sits on the opposite side at the same
            // distance.
            var p2 = Vector3.Cross(_posList[i] - _posList[i + 1], Vector3.down).normalized * (lineWidth + Mathf.Abs(i - mCurrentNum) / mCurrentNum * m_addtionWidth) + _posList[i];
            _vec3List1[i] = p1;
            _vec3List2[i] = p2;
        }

        // The last sample has no next point, so it reuses the previous sample's sideways offset.
        var p3 = _vec3List1[currentNum-1] - _posList[currentNum - 1] + _posList[currentNum];
        var p4 = _vec3List2[currentNum-1] - _posList[currentNum - 1] + _posList[currentNum];

        _vec3List1[currentNum] = p3;
        _vec3List2[currentNum] = p4;
    }



    /// <summary>
    /// 二维平面插值
    /// </summary>
    /// <param name="pts"></param>
    /// <param name="t"></param>
    /// <returns></returns>
    private static Vector2 InsertPoint(List<Vector2> pts, float t)
    {
        // Uniform Catmull-Rom evaluation. pts includes the two padded points, so pts.Count - 3 is
        // the number of segments, and each segment uses four consecutive points.
        int count = pts.Count - 3;
        // The Min keeps t = 1 on the last segment with a local value of 1. With 5 points (2
        // segments), t = 0.75 gives 1.5, so index 1 and local value 0.5, using pts[1] to pts[4].
        int __index = Mathf.Min(Mathf.FloorToInt(t * (float)count), count - 1);
        float __value = t * (float)count - (float)__index;
        //分区频率
        Vector2 __p0 = pts[__index];
        Vector2 __p1 = pts[__index + 1];
        Vector2 __p2 = pts[__index + 2];
        Vector2 __p3 = pts[__index + 3];

        return 0.5f * ((-__p0 + 3 * __p1 - 3 * __p2 + __p3) * (__value * __value * __value)
            + (2 * __p0 - 5 * __p1 + 4 * __p2 - __p3) * (__value * __value) + (-__p0 + __p2) * __value + 2 * __p1);
    }

    /// <summary>
    /// 获取一个线性线路上的点
    /// </summary>
    /// <param name="pts"></param>
    /// <param name="t"></param>
    /// <returns></returns>
    private static Vector3 InsertPoint(List<Vector3> pts, float t)
    {
        int count = pts.Count - 3;
        int __index = Mathf.Min(Mathf.FloorToInt(t * (float)count), count - 1);
        float __value = t * (float)count - (float)__index;
        //分区频率
        Vector3 __p0 = pts[__index];
        Vector3 __p1 = pts[__index + 1];
        Vector3 __p2 = pts[__index + 2];
        Vector3 __p3 = pts[__index + 3];

        // At local value 0 this returns __p1 and at 1 it returns __p2, so neighbouring segments
        // meet at the original points.
        return 0.5f * ((-__p0 + 3 * __p1 - 3 * __p2 + __p3) * (__value * __value * __value)
            + (2 * __p0 - 5 * __p1 + 4 * __p2 - __p3) * (__value * __value) + (-__p0 + __p2) * __value + 2 * __p1);
    }

    /// <summary>
    /// 设置UV纹理展现
    /// </summary>
    private void SetupLineMesh()
    {
        //顶点数
        Vector3[] newVertices = new Vector3[m_vertexCount];

        // u runs along the path as i / m_itemCount; v is 0 on one edge and 1 on the other.
        Vector2[] myUv = new Vector2[m_vertexCount];

        for (int i = 0; i < m_itemCount; i++)
        {
            //根据两两之间赋值
            newVertices[i * 2] = _vec3List1[i];
            newVertices[i * 2 + 1] = _vec3List2[i];

            float rate = (float)i / (float)m_itemCount;

            //根据VERTEX赋值 纹理坐标 坐标
            myUv[i * 2] = new Vector2(rate, 0f);

            myUv[i * 2 + 1] = new Vector2(rate, 1f);

        }

        //绘制三角网格 m_vertexCount-2绝对是2的倍数
        int[] tris = new int[(m_vertexCount - 2) * 3];

        // Builds one strip over the interleaved vertices, giving m_vertexCount - 2 triangles.
        for (int i = 0, j = m_vertexCount - 2; i < j; i++)
        {
            for (int k = 0; k < 3; k++)
            {
                if (i % 2 == 0)
                {
                    tris[3 * i + k] = i + k;
                }
                else
                {
                    // Odd triangles list their indices in reverse so every triangle keeps the same
                    // winding: i = 0 gives (0,1,2) and i = 1 gives (3,2,1).
                    tris[3 * i + k] = i + 2 - k;
                }
            }
        }

        //手动布置Mesh
        Mesh mesh = LineMesh.GetComponent<MeshFilter>().mesh;

        // Vertices are set before triangles so the new indices refer to an array of the right
        // size.
        mesh.vertices = newVertices;
        mesh.triangles = tris;
        mesh.uv = myUv;
    }
}
