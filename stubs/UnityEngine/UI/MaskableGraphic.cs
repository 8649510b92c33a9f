// Part of the Unity engine stand-in: MaskableGraphic, a Graphic that a Mask can clip.
namespace UnityEngine.UI
{
    public abstract class MaskableGraphic : Graphic
    {
    }
}
