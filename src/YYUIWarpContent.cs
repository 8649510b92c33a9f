using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A list of rows on a scroll view, made from a template and bound by the panel through
/// onItem(cell, index). The template is the first node below this one whose name starts with
/// "b_t_"; it must lie outside the content and is hidden. The content is the ScrollRect's content,
/// or else the last node down the chain of first children that are not the template.
/// Every item is shown: this build lays nothing out, so there is no view size to leave rows out
/// of, and a row that only scrolling could reach would be out of reach.
/// </summary>
public class YYUIWarpContent : MonoBehaviour
{
    /// <summary>
    /// Set by Init. Setting it to false makes the next isNeedInit ask for a new Init.
    /// </summary>
    public bool is_init = false;

    private Transform m_content;
    private GameObject m_template;
    private int m_count;
    private Action<GameObject, int> m_on_item;
    private Action<int> m_on_last;
    private List<GameObject> m_cells = new List<GameObject>();

    public RectTransform content
    {
        get
        {
            Setup();
            return m_content as RectTransform;
        }
    }

    /// <summary>
    /// True before the first Init and whenever the item count differs from the last Init.
    /// </summary>
    public bool isNeedInit(int p_count)
    {
        return !is_init || p_count != m_count;
    }

    /// <summary>
    /// Drops the cells of the last Init and makes and binds one cell per item. p_on_last is
    /// called with the last index when the last item comes into view, so a caller can ask for
    /// more items. p_reset_position scrolls back to the top left.
    /// </summary>
    public void Init(int p_count, Action<GameObject, int> p_on_item, Action<int> p_on_last = null, bool p_reset_position = false)
    {
        Setup();
        for (int i = 0; i < m_cells.Count; i++)
        {
            if (m_cells[i] != null)
            {
                Destroy(m_cells[i]);
            }
        }
        m_cells.Clear();
        m_count = p_count;
        m_on_item = p_on_item;
        m_on_last = p_on_last;
        is_init = true;
        ScrollRect t_scroll = GetComponent<ScrollRect>();
        if (p_reset_position && t_scroll != null)
        {
            t_scroll.normalizedPosition = new Vector2(0f, 1f);
        }
        ForceReflush();
    }

    /// <summary>
    /// Makes and binds the cells that are missing, such as those a panel destroyed by clearing the
    /// content. Cells that exist are not bound again.
    /// </summary>
    public void ForceReflush()
    {
        if (!is_init)
        {
            return;
        }
        if (m_template == null)
        {
            Debug.LogError("YYUIWarpContent has no b_t_ template: " + name);
            return;
        }
        for (int i = 0; i < m_count; i++)
        {
            if (i < m_cells.Count && m_cells[i] != null)
            {
                continue;
            }
            GameObject t_cell = Instantiate(m_template, m_content);
            t_cell.name = m_template.name + i.ToString("000");
            t_cell.SetActive(true);
            if (i < m_cells.Count)
            {
                m_cells[i] = t_cell;
            }
            else
            {
                m_cells.Add(t_cell);
            }
            m_on_item(t_cell, i);
            if (i == m_count - 1 && m_on_last != null)
            {
                m_on_last(i);
            }
        }
    }

    /// <summary>
    /// Binds every cell again, for data that changed without a change of count.
    /// </summary>
    public void RefreshShowItems()
    {
        if (!is_init)
        {
            return;
        }
        for (int i = 0; i < m_cells.Count; i++)
        {
            if (m_cells[i] != null)
            {
                m_on_item(m_cells[i], i);
            }
        }
    }

    private void Setup()
    {
        if (m_content != null)
        {
            return;
        }
        m_template = FindTemplate(transform);
        if (m_template != null)
        {
            m_template.SetActive(false);
        }
        ScrollRect t_scroll = GetComponent<ScrollRect>();
        m_content = t_scroll != null ? t_scroll.content : null;
        if (m_content == null)
        {
            Transform t_node = transform;
            Transform t_next = FirstNonTemplateChild(t_node);
            while (t_next != null)
            {
                t_node = t_next;
                t_next = FirstNonTemplateChild(t_node);
            }
            m_content = t_node;
        }
    }

    private static GameObject FindTemplate(Transform p_parent)
    {
        for (int i = 0; i < p_parent.childCount; i++)
        {
            Transform t_child = p_parent.GetChild(i);
            if (t_child.name.StartsWith("b_t_"))
            {
                return t_child.gameObject;
            }
            GameObject t_found = FindTemplate(t_child);
            if (t_found != null)
            {
                return t_found;
            }
        }
        return null;
    }

    private static Transform FirstNonTemplateChild(Transform p_parent)
    {
        for (int i = 0; i < p_parent.childCount; i++)
        {
            Transform t_child = p_parent.GetChild(i);
            if (!t_child.name.StartsWith("b_t_"))
            {
                return t_child;
            }
        }
        return null;
    }
}
