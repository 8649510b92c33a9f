namespace Trigger
{
    /// <summary>
    /// Trigger thread indexes that hold triggers added at run time.
    /// </summary>
    public static class DynamicTriggerType
    {
        /// <summary>
        /// The trial's triggers live in TriggerProxy's dynamic thread.
        /// </summary>
        public const int Trial = TriggerProxy.dynamicThread;
    }
}
