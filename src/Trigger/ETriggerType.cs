namespace Trigger
{
    /// <summary>
    /// Kind of an ITriggerVariable.
    /// </summary>
    public enum ETriggerType
    {
        Bool,
        Char,
    }
}
