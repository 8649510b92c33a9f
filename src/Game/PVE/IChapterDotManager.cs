namespace Game.PVE
{
    /// <summary>
    /// Marks the node manager of a chapter's dots.
    /// </summary>
    public interface IChapterDotManager
    {
    }
}
