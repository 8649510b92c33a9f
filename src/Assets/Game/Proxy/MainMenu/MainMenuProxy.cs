/*
 * Plain data records: a main-menu entry's type and icon, and a top-bar item's type, count, icon
 * and plus-sign flag.
 */
namespace Assets.Game.Proxy.MainMenu
{
    public class MainMenuData
    {
        public MainMenuType _type;
        public string _icon;
    }

    public class TopUIItem
    {
        public TopUIItemType _type;
        public int _num;
        public string _icon;//后台拿到的icon不是全路径的...
        public bool _show_add; //是否显示加号
    }
}
