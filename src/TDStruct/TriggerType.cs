namespace TDStruct
{
    /// <summary>
    /// Condition type of a trigger, stored as an int in the TriggerCfg columns Type1..Type5 and
    /// Ctype. none must be 0, since a zero type ends the condition list. The code gives no other
    /// number, so the rest follow in the order TriggerConfig.CreateCondition lists them, and the
    /// table must use these numbers.
    /// </summary>
    public enum TriggerType
    {
        none = 0,
        Node = 1,
        Story = 2,
        Battle = 3,
        Killed = 4,
        ReceiveSocketMSG = 5,
        MainThreadProgress = 6,
        TaskState = 7,
        TrialState = 8,
        WonderlandState = 9,
        False = 10,
    }
}
