namespace Game.PVE
{
    /// <summary>
    /// Marks the attachment manager of a chapter's objects.
    /// </summary>
    public interface IChapterObjectManager
    {
    }
}
