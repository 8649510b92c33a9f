using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Added to an object to hear pointer clicks on it; onClick gets the clicked object.
/// </summary>
public class EventTriggerListener : MonoBehaviour, IPointerClickHandler
{
    public Action<GameObject> onClick;

    public void OnPointerClick(PointerEventData eventData)
    {
        if (onClick != null)
        {
            onClick(gameObject);
        }
    }
}
