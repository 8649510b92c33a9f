/*
 * On a pointer click, it deactivates its own GameObject instead of destroying it. The object stays
 * in the scene and can be activated again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class ClickToHide : EventTrigger
{
    public bool isDestroy;

    public override void OnPointerClick(PointerEventData eventData)
    {
        CloseSelf();
    }

    private void CloseSelf()
    {
        base.gameObject.SetActive(false);
    }

    public delegate void VoidDelegate(GameObject go);
}
