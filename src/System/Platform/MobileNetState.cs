namespace System.Platform
{
    /// <summary>
    /// The mobile network type the Android plugin reports as an int; UnKnown when there is no
    /// plugin.
    /// </summary>
    public enum MobileNetState
    {
        UnKnown = 0,
    }
}
