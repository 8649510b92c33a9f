namespace System.Platform
{
    /// <summary>
    /// The Wi-Fi signal level the Android plugin reports as an int; NoConnect when there is no
    /// plugin.
    /// </summary>
    public enum WifiSingleLevel
    {
        NoConnect = 0,
    }
}
