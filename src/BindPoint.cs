/*
 * Gives world positions for a character's attach points. Each property adds its offset to the
 * assigned child object's position, and falls back to this object's own position when the child is
 * unassigned. In that fallback, head, foot center and emit drop their offset while chest and blood
 * font keep it. The HP point always uses this object plus m_HPPos, and the shadow center applies
 * its offset in the child's local space.
 */
using UnityEngine;

public class BindPoint : MonoBehaviour {

    [Header("头部GO")]
    public GameObject m_Head;

    [Header("胸口GO")]
    public GameObject m_Chest;

    [Header("足底中心GO")]
    public GameObject m_FootCenter;

    [Header("发射点，如枪口，法杖等特效发射点")]
    public GameObject m_Emit;

    [Header("阴影中心，确保X,Z在模型中心，不关心高度Y,只用做挂阴影")]
    public GameObject m_ShadowCenter;

    [Header("冒血数字的初始位置")]
    public GameObject m_Bloodfont;

    [Header("各种偏移，对应上面各部位偏移")]
    public Vector3 m_OffsetHead = Vector3.zero;
    public Vector3 m_OffsetChest = new Vector3(0f, 1.2f, 0f);
    public Vector3 m_OffsetFootCenter = Vector3.zero;
    public Vector3 m_OffsetEmit = Vector3.zero;
    public Vector3 m_OffsetShadowCenter = Vector3.zero;

    [Header("冒血数字的偏移")]
    public Vector3 m_OffsetBloodFont = new Vector3(0f, 1.2f, 0f);

    [Header("血条偏移，只用做血条")]
    public Vector3 m_HPPos = Vector3.zero;

    public Vector3 WorldPosHead
    {
        get
        {
            return m_Head != null ? (m_Head.transform.position + m_OffsetHead) : this.transform.position;
        }
    }

    public Vector3 WorldPosChest
    {
        get
        {
            // Example: with no chest object and this object at (0, 0, 0), the default offset gives
            // (0, 1.2, 0).
            return m_Chest != null ? (m_Chest.transform.position + m_OffsetChest) : this.transform.position + m_OffsetChest;
        }
    }

    public Vector3 WorldPosFootCenter
    {
        get
        {
            return m_FootCenter != null ? (m_FootCenter.transform.position + m_OffsetFootCenter) : this.transform.position;
        }
    }

    public Vector3 WorldPosEmit
    {
        get
        {
            return m_Emit != null ? (m_Emit.transform.position + m_OffsetEmit) : this.transform.position;
        }
    }

    public Vector3 WorldPosGOPos
    {
        get
        {
            return this.transform.position;
        }
    }

    public Vector3 WorldPosHP
    {
        get
        {
            return this.transform.position + m_HPPos;
        }
    }

    public Vector3 WorldBloodFont
    {
        get
        {
            return m_Bloodfont != null ? (m_Bloodfont.transform.position + m_OffsetBloodFont) : this.transform.position + m_OffsetBloodFont;
        }
    }

    public Vector3 WorldShadowCenter
    {
        get
        {
            if(m_ShadowCenter != null)
            {
                // TransformPoint applies the child's rotation and scale to the offset, unlike the
                // other properties, which add their offset in world space.
                return m_ShadowCenter.transform.TransformPoint(m_OffsetShadowCenter);
            }

            return transform.position;
        }
    }
}
