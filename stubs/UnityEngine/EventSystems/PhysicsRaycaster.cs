// Part of the Unity engine stand-in: the raycaster that sends pointer events to 3D colliders.
namespace UnityEngine.EventSystems
{
    public class PhysicsRaycaster : UIBehaviour
    {
        public LayerMask eventMask { get; set; }
    }
}
