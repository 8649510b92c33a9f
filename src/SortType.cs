/// <summary>
/// 排序类型
/// </summary>
public enum SortType
{
    /// <summary>
    /// Ascend is 1 and Descend is 2, implied by position after None.
    /// </summary>
    None = 0,

    Ascend,
    Descend,
}
