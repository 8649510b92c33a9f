/*
 * An empty click handler, so clicks on this element stop here and never reach parent handlers.
 */
using  UnityEngine;
using  UnityEngine.EventSystems;

public class EatTouchEvent : UIBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
    }
}
