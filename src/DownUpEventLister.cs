/*
 * Forwards pointer down, up, enter and exit events on its object to callbacks set by other code.
 * Each callback gets the object itself, so one handler can serve several objects. Down and up
 * share callbacks and are told apart by the bool: true on press, false on release.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;

internal class DownUpEventLister : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
{
    private UnityAction< GameObject, bool > mAction;
    private UnityAction< GameObject, bool, PointerEventData > mActionEData;
    private UnityAction<GameObject> m_EnterAction;
    private UnityAction<GameObject> m_ExitAction;

    /// <summary>
    /// Each Add method keeps a single callback and replaces any earlier one; passing null turns
    /// that event off.
    /// </summary>
    public void AddEnterAction(UnityAction<GameObject> act)
    {
        m_EnterAction = act;
    }
    public void AddExitAction(UnityAction<GameObject> act)
    {
        m_ExitAction = act; 
    }

    public void AddDownUpEventLister(UnityAction<GameObject, bool> action)
    {
        mAction = action;
    }
    public void AddDownUpEventLister(UnityAction<GameObject, bool, PointerEventData> action)
    {
        mActionEData = action;
    }

    /// <summary>
    /// If both the plain and the event-data callbacks are set, both fire, the plain one first.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {

        if (mAction != null)
            mAction(this.gameObject, true);

        if(mActionEData != null)
            mActionEData(this.gameObject, true, eventData);

    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (mAction != null)
            mAction(this.gameObject, false);

        if (mActionEData != null)
            mActionEData(this.gameObject, false, eventData);

    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (m_EnterAction != null)
        {
            m_EnterAction(this.gameObject);
        }
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        if (m_ExitAction != null)
        {
            m_ExitAction(this.gameObject);
        }
    }

}
