// Part of the Unity engine stand-in: the EventSystem that UI input goes through.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        // The first enabled EventSystem becomes current and stops being it when disabled; the
        // game also sets it to null itself to block input while it loads.
        public static EventSystem current { get; set; }

        protected override void OnEnable()
        {
            if (current == null)
            {
                current = this;
            }
        }

        protected override void OnDisable()
        {
            if (current == this)
            {
                current = null;
            }
        }

        // No pointer hovers anything here: input comes only as the start program's clicks.
        public bool IsPointerOverGameObject()
        {
            return false;
        }

        public bool IsPointerOverGameObject(int pointerId)
        {
            return false;
        }

        // Nothing is drawn, so a raycast from a screen point hits nothing.
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
        }
    }
}
