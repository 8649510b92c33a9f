/*
 * Forwards begin-drag, drag and end-drag events on its object to registered callbacks, each given
 * the object itself. The bool callback gets true on begin and on every drag step, and false at the
 * end, so it can follow whether a drag is in progress. The three specific callbacks also receive
 * the PointerEventData.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;

internal class DragEventLister : MonoBehaviour, IDragHandler, IEndDragHandler, IBeginDragHandler
{
    //-------------------------------------------
    // 用于拦截拖拽的消息,具体的实现不是这个脚本要做的事, 以后可以在这个脚本中添加的动作类型
    private UnityAction< GameObject, bool > mAction;
    private UnityAction<GameObject, PointerEventData> m_startdrag;
    private UnityAction<GameObject, PointerEventData> m_enddrag;
    private UnityAction<GameObject, PointerEventData> m_drag;
    /// <summary>
    /// Every Add method here stores one callback and replaces any earlier one.
    /// </summary>
    public void AddDragEventLister(UnityAction<GameObject, bool> action)
    {
        mAction = action;
    }

    /// <summary>
    /// Fires once per pointer move while dragging; the bool callback runs before the specific one.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
        if (mAction != null)
            mAction(this.gameObject, true);

        if (m_drag != null)
            m_drag(this.gameObject, eventData);

    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (mAction != null)
            mAction(this.gameObject, true);

        if (m_startdrag != null)
            m_startdrag(this.gameObject, eventData);

    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (mAction != null)
            mAction(this.gameObject, false);

        if (m_enddrag != null)
            m_enddrag(this.gameObject, eventData);

    }

    public void AddStartDragAction(UnityAction<GameObject, PointerEventData>  act)
    {
        m_startdrag = act;
    }
    public void AddEndDragAction(UnityAction<GameObject, PointerEventData>  act)
    {
        m_enddrag = act;
    }
    public void AddDragAction(UnityAction<GameObject, PointerEventData> act)
    {
        m_drag = act;
    }
}
