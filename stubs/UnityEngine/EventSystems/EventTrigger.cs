// Part of the Unity engine stand-in: EventTrigger, a component that receives every pointer event.
namespace UnityEngine.EventSystems
{
    // The entries that Unity's inspector adds cannot be set here, so each handler does nothing
    // unless a subclass overrides it; it still takes the event from its parents.
    public class EventTrigger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
    {
        public virtual void OnPointerEnter(PointerEventData eventData)
        {
        }

        public virtual void OnPointerExit(PointerEventData eventData)
        {
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
        }
    }
}
