/*
 * Main-menu entries valued 1 to 10, one value per menu button; the default 0 names no entry, so an
 * unset field matches none of them.
 */
namespace Assets.Game.Proxy.MainMenu
{
    /// <summary>
    /// 主界面菜单
    /// </summary>
    public enum MainMenuType
    {
        E_Player = 1,
        E_Partner = 2,
        E_Bag = 3,
        E_Shop = 4,
        E_DailyTask = 5,
        E_Achievement=6,
        E_TakeCard=7,
        E_Friend=8,
        E_ExpRoom=9,
        E_Setting = 10,
    }
}
