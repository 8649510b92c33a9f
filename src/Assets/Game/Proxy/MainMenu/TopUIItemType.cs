/*
 * Top-bar item kinds, numbered from zero: 0, 1 and 2.
 */
namespace Assets.Game.Proxy.MainMenu
{
    /// <summary>
    /// 主界面层级
    /// </summary>
    public enum TopUIItemType
    {
        E_ling_shi = 0,
        E_xuan_jing =1,
        E_ti_li=2,
    }
}
