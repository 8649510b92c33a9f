/// <summary>
/// 工具箱类型
/// </summary>
public enum MessageBoxType
{
    /// <summary>
    /// No explicit values are given, so confirm is zero; inserting a member renumbers everything
    /// after it.
    /// </summary>
    confirm,
    cancel,
    confirmCancel,
    custom,
}
