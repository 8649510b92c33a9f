namespace Trigger
{
    /// <summary>
    /// Trigger thread indexes that hold triggers added at run time; the same values as
    /// DynamicTriggerType.
    /// </summary>
    public static class TriggerDataType
    {
        public const int Trial = DynamicTriggerType.Trial;
    }
}
