/*
 * A Button that scales to m_enterscale on hover and to m_downscale on press, and goes back to unit
 * scale on exit. The base handlers run first, so the Button's own transitions still happen. There
 * is no release handler, so after a press the scale stays at m_downscale until the pointer leaves.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

internal class YYButton : Button, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler
{
    public Vector3 m_enterscale = Vector3.one;
    public Vector3 m_downscale = Vector3.one;

    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);
        this.transform.localScale = m_downscale;
    }

    public override void OnPointerExit(PointerEventData eventData)
    {
        base.OnPointerExit(eventData);
        this.transform.localScale = Vector3.one;
    }

    public override void OnPointerEnter(PointerEventData eventData)
    {
        base.OnPointerEnter(eventData);
        this.transform.localScale = m_enterscale;
    }
}
