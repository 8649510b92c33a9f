/// <summary>
/// 网络状态
/// </summary>
public enum eNetWorkState
{
    /// <summary>
    /// eNone means no result yet, which is not the same as eFail.
    /// </summary>
    eNone = 0,
    eOk = 1,
    eFail = 2,
}
