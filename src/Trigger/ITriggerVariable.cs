namespace Trigger
{
    /// <summary>
    /// A typed value used by the trigger conditions.
    /// </summary>
    public interface ITriggerVariable
    {
        ETriggerType VariableType { get; }
    }
}
