/*
 * Changes the scale of a UI element as the pointer enters, presses, releases and leaves it. Each
 * event has its own flag, and a false flag makes that event do nothing. Enter and down apply their
 * configured scales. Up and exit set the scale back to Vector3.one.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

internal class TouchChangeScale : UIBehaviour, UnityEngine.EventSystems.IPointerEnterHandler, UnityEngine.EventSystems.IPointerExitHandler, UnityEngine.EventSystems.IPointerDownHandler, UnityEngine.EventSystems.IPointerUpHandler
{
    public bool m_entercontrol = true;
    public Vector3 m_enterscale = Vector3.one;

    public bool m_downcontrol = true;
    public Vector3 m_downscale = Vector3.one;

    public bool m_upcontrol = true;
    public Vector3 m_upscale = Vector3.one;

    public bool m_exitcontrol = true;
    public Vector3 m_exitscale = Vector3.one;

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (m_entercontrol)
        {
            this.transform.localScale = m_enterscale;
        }
    }

    /// <summary>
    /// Going back to unit scale undoes whatever scale enter or down applied.
    /// </summary>
    public void OnPointerExit(PointerEventData eventData)
    {
        if (m_exitcontrol)
        {
            this.transform.localScale = Vector3.one;
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (m_upcontrol)
        {
            this.transform.localScale = Vector3.one;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (m_downcontrol)
        {
            this.transform.localScale = m_downscale;
        }
    }
}
