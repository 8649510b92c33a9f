// Part of the Unity engine stand-in: UnityEngine.Rendering (sorting groups and renderer settings).
namespace UnityEngine.Rendering
{
    /// <summary>
    /// Layer name and ID are kept apart here; Unity keeps them in step.
    /// </summary>
    public sealed class SortingGroup : Behaviour
    {
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingLayerID { get; set; }
    }

    public enum CompareFunction
    {
        Disabled = 0,
        Never = 1,
        Less = 2,
        Equal = 3,
        LessEqual = 4,
        Greater = 5,
        NotEqual = 6,
        GreaterEqual = 7,
        Always = 8
    }

    public enum LightProbeUsage
    {
        Off = 0,
        BlendProbes = 1
    }

    public enum ReflectionProbeUsage
    {
        Off = 0,
        BlendProbes = 1
    }

    public enum ShadowCastingMode
    {
        Off = 0,
        On = 1
    }
}
