// Part of the Unity engine stand-in: the data of a pointer (touch or mouse) event.
namespace UnityEngine.EventSystems
{
    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
            useDragThreshold = true;
        }

        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
        public RaycastResult pointerPressRaycast { get; set; }
        public GameObject pointerPress { get; set; }
        public int clickCount { get; set; }
        public bool useDragThreshold { get; set; }

        // The camera of the raycaster that found the pressed object; nothing is raycast here.
        public Camera pressEventCamera
        {
            get { return null; }
        }
    }
}
