/// <summary>
/// There is no zero member.
/// </summary>
public enum PanelType
{
    /// <summary>
    /// 主界面
    /// </summary>
    e_main = 1,

    /// <summary>
    /// 全屏界面
    /// </summary>
    e_full = 2,

    /// <summary>
    /// 子界面
    /// </summary>
    e_sub = 3

}
