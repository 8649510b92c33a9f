namespace Game.Wonderland.Event
{
    /// <summary>
    /// Marks a step of the wonderland turn sequence.
    /// </summary>
    public interface IEvent
    {
    }
}
