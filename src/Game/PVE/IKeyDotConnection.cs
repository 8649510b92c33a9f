namespace Game.PVE
{
    /// <summary>
    /// Marks the edge between two key dots of a chapter.
    /// </summary>
    public interface IKeyDotConnection
    {
    }
}
