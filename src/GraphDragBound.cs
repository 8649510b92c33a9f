/*
 * Keeps a rectangle on the XZ plane, centered on the object's world x and z, m_l long along x and
 * m_w wide along z. AutoSet fits it around a section's nodes with margins plus the camera's XZ
 * offset. IsValid tests points against it, and the editor draws its outline as a gizmo at y 0.
 */
using System.Collections.Generic;
using UnityEngine;
using Game.Graph;

public class GraphDragBound : MonoBehaviour
{
    [Header("拖动区域的长")]
    public float m_l = 100f;

    [Header("拖动区域的宽")]
    public float m_w = 100f;

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.white;
        Gizmos.DrawLine(LeftTop, RightTop);
        Gizmos.DrawLine(LeftBottom, RightBottom);

        Gizmos.DrawLine(LeftBottom, LeftTop);
        Gizmos.DrawLine(RightBottom, RightTop);
    }

    public Vector3 Center
    {
        get
        {
            return new Vector3(gameObject.transform.position.x, 0, gameObject.transform.position.z);
        }
    }
    public Vector3 HalfL
    {
        get
        {
            return new Vector3(m_l / 2.0f, 0, 0);

        }
    }
    public Vector3 HalfW
    {
        get
        {
            return new Vector3(0, 0, m_w / 2.0f);

        }
    }

    public Vector3 LeftTop
    {
        get
        {
            return Center - HalfL + HalfW;

        }
    }
    public Vector3 LeftBottom
    {
        get
        {
            return Center - HalfL - HalfW;
        }
    }
    public Vector3 RightTop
    {
        get
        {
            return Center + HalfL + HalfW;
        }
    }
    public Vector3 RightBottom
    {
        get
        {
            return Center + HalfL - HalfW;
        }
    }

    /// <summary>
    /// Takes the bounding box of the nodes' positions, treating Position_XZ.y as z, then pads it
    /// and moves the object to its center.
    /// </summary>
    public void AutoSet(ISectionManager p_section)
    {
        List<INode> mNodeList = p_section.NodeManager.NodeList;

        float left = 0;
        float right = 0;
        float end = 0;
        float top = 0;

        // With no nodes, every bound stays 0, which gives a 4 by 7.5 box centered at (0, 0.25)
        // plus the offset.
        for (int i = 0; i < mNodeList.Count; i++)
        {
            INode point = mNodeList[i];
            if (i == 0)
            {
               left = point.Position_XZ.x;
               right = point.Position_XZ.x;
               end = point.Position_XZ.y;
               top = point.Position_XZ.y;
            }
            else
            {
                if (point.Position_XZ.x < left)
                {
                    left = point.Position_XZ.x;
                }

                if (point.Position_XZ.x > right)
                {
                    right = point.Position_XZ.x;

                }

                if (point.Position_XZ.y < end)
                {
                    end = point.Position_XZ.y;
                }

                if (point.Position_XZ.y > top)
                {
                    top = point.Position_XZ.y;

                }
            }
        }

        // Margins differ per side: 2 on the left and right, 3.5 below and 4 above. For example,
        // nodes spanning x 0 to 10 and z 0 to 20 give m_l 14, m_w 27.5 and a center of (5, 10.25)
        // before the camera offset.
        left -= 2;
        right += 2;
        end -= 3.5f;
        top += 4;

        Vector2 offset = p_section.GraphManager.CameraController.CameraOffsetXZ;

        m_l = right - left;
        m_w = top - end;


        Vector3 offPos = gameObject.transform.position;
        offPos.x = (right + left) / 2 + offset.x;
        offPos.z = (top + end) / 2 + offset.y;
        gameObject.transform.position = offPos;

    }

    /// <summary>
    /// Only ever sets p_valid to true, so a caller can start from false and test one point against
    /// several bounds.
    /// </summary>
    public void IsValid(Vector3 p_center, ref bool p_valid)
    {
        if (IsIn(p_center))
        {
            p_valid = true;
        }
    }

    /// <summary>
    /// Points on an edge count as inside, and the y coordinate is ignored.
    /// </summary>
    private bool IsIn(Vector3 p_pos)
    {
        if (p_pos.x < LeftBottom.x)
        {
            return false;
        }

        if (p_pos.x > RightBottom.x)
        {
            return false;
        }

        if (p_pos.z < LeftBottom.z)
        {
            return false;
        }

        if (p_pos.z > RightTop.z)
        {
            return false;
        }

        return true;
    }
}
