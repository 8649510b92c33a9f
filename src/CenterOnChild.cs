using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Snapping carousel on a ScrollRect: it brings one active child of the content to the middle of
/// the view and reports that child through onCenter. Enabling the component centres child
/// center_index, SetCenterIndex centres another, and a drag that ends snaps to the child nearest
/// the middle.
/// </summary>
public class CenterOnChild : MonoBehaviour, IEndDragHandler
{
    /// <summary>
    /// Index among the active children; it is applied when the component is enabled.
    /// </summary>
    public int center_index = 0;

    public event Action<GameObject> onCenter;

    private ScrollRect m_scroll;
    private RectTransform m_content;

    void OnEnable()
    {
        CenterOn(center_index);
    }

    public void SetCenterIndex(int p_index)
    {
        CenterOn(p_index);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        List<Transform> t_children = GetActiveChildren();
        RectTransform t_content = GetContent();
        if (t_content == null)
        {
            return;
        }
        int t_nearest = -1;
        float t_best = float.MaxValue;
        for (int i = 0; i < t_children.Count; i++)
        {
            float t_distance = Mathf.Abs(GetTargetPosition(t_children[i]) - GetAxis(t_content.anchoredPosition));
            if (t_distance < t_best)
            {
                t_best = t_distance;
                t_nearest = i;
            }
        }
        if (t_nearest >= 0)
        {
            CenterOn(t_nearest);
        }
    }

    private void CenterOn(int p_index)
    {
        List<Transform> t_children = GetActiveChildren();
        if (t_children.Count == 0)
        {
            return;
        }
        center_index = Mathf.Clamp(p_index, 0, t_children.Count - 1);
        Transform t_child = t_children[center_index];
        RectTransform t_content = GetContent();
        Vector2 t_position = t_content.anchoredPosition;
        if (IsHorizontal())
        {
            t_position.x = GetTargetPosition(t_child);
        }
        else
        {
            t_position.y = GetTargetPosition(t_child);
        }
        t_content.anchoredPosition = t_position;
        if (onCenter != null)
        {
            onCenter(t_child.gameObject);
        }
    }

    /// <summary>
    /// The content position along the scroll axis that puts p_child in the middle of this view.
    /// </summary>
    private float GetTargetPosition(Transform p_child)
    {
        RectTransform t_view = transform as RectTransform;
        float t_half = t_view != null ? GetAxis(t_view.rect.size) / 2 : 0;
        return IsHorizontal() ? t_half - p_child.localPosition.x : -p_child.localPosition.y - t_half;
    }

    private float GetAxis(Vector2 p_value)
    {
        return IsHorizontal() ? p_value.x : p_value.y;
    }

    private bool IsHorizontal()
    {
        GetContent();
        return m_scroll == null || m_scroll.horizontal;
    }

    /// <summary>
    /// The ScrollRect's content, or else the grandchild that the carousel panels find as
    /// grid.parent.parent.
    /// </summary>
    private RectTransform GetContent()
    {
        if (m_content == null)
        {
            m_scroll = GetComponent<ScrollRect>();
            m_content = m_scroll != null ? m_scroll.content : null;
            if (m_content == null && transform.childCount > 0 && transform.GetChild(0).childCount > 0)
            {
                m_content = transform.GetChild(0).GetChild(0) as RectTransform;
            }
        }
        return m_content;
    }

    private List<Transform> GetActiveChildren()
    {
        List<Transform> t_children = new List<Transform>();
        RectTransform t_content = GetContent();
        if (t_content == null)
        {
            return t_children;
        }
        for (int i = 0; i < t_content.childCount; i++)
        {
            Transform t_child = t_content.GetChild(i);
            if (t_child.gameObject.activeSelf)
            {
                t_children.Add(t_child);
            }
        }
        return t_children;
    }
}
