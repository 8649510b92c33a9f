namespace System.Platform
{
    /// <summary>
    /// What the game asks of the SDK through PlatformAPI.PostEvent. None marks "no held event".
    /// </summary>
    public enum APIEvent
    {
        None,
        Init,
        Login,
        Logout,
        EnterGame,
        Pay,
        ShareFB,
        Pause,
        Resume,
    }
}
