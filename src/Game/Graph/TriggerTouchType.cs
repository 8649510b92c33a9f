namespace Game.Graph
{
    /// <summary>
    /// Masks for SetGlobalTrigger: bit 0 fires the global trigger when the traveller passes by,
    /// bit 1 when it stops (see NodeGlobalTriggerType).
    /// </summary>
    public static class TriggerTouchType
    {
        /// <summary>
        /// Fires when the traveller stops on the attachment's node.
        /// </summary>
        public const int Trigger = (int)NodeGlobalTriggerType.Stopped;
    }
}
