/// <summary>
/// Holds compile-time string constants for a server type tag and two server endpoints; being const,
/// their values are copied into every assembly that uses them.
/// </summary>
public class CGlobalVariable
{
    /// <summary>
    /// 服务器类型标记
    /// </summary>
    public const string serverSign = "Server_Internet";
    public const string serverListURL = "http://203.0.113.10/get_server_list.php";
    public const string serverCheckPointURL = "http://203.0.113.11/api/test/log_load.php";
}
