namespace Game.Wonderland
{
    /// <summary>
    /// Marks a wonderland attachment that fights the traveller as a visible monster. Implementers
    /// are also IAttachment.
    /// </summary>
    public interface IVisibleMonsterAttachment
    {
    }
}
