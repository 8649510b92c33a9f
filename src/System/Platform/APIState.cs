namespace System.Platform
{
    /// <summary>
    /// How far the SDK has come; PlatformAPI.PostEvent routes each event by it.
    /// </summary>
    public enum APIState
    {
        None,
        Init,
        Login,
        Logout,
    }
}
