namespace Game.PVE
{
    /// <summary>
    /// Marks the navigator that walks the chapter character.
    /// </summary>
    public interface ICharacterNavigator
    {
    }
}
