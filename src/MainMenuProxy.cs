/*
 * Keeps the main menu entries, the red point types the menu watches, and two open flags. Init
 * creates both lists and fills them once through AddTestData. Clear resets only the flags and
 * leaves both lists in place.
 */
using Assets.Game.Proxy.MainMenu;
using System.Collections.Generic;
using UnityEngine;

public class MainMenuProxy : Proxy<MainMenuProxy>
{
    public List<MainMenuData> m_items;
    public bool b_menu_open;
    public bool m_more_open;
    public List<RedPointEnum> m_menu_red_list;
    public override void Init()
    {
        base.Init();
        m_items = new List<MainMenuData>();
        m_menu_red_list = new List<RedPointEnum>();
        AddTestData();
    }

    private void AddTestData()
    {
        List<string> icon = new List<string>(){
            "ui_mainmenu_button_juese",
            "ui_mainmenu_button_huoban",
            "ui_mainmenu_button_beibao",
             "ui_mainmenu_button_richang",
              "ui_mainmenu_button_chengjiu",
            "ui_mainmenu_button_shop",
            "ui_mainmenu_button_chouka",
            "ui_mainmenu_button_haoyou",
            "ui_mainmenu_button_liangongfang",
            "ui_mainmenu_button_settings"
        };

        List<MainMenuType> menu_type = new List<MainMenuType>()
        {
            MainMenuType.E_Player,
            MainMenuType.E_Partner,
            MainMenuType.E_Bag,
            MainMenuType.E_DailyTask,
            MainMenuType.E_Achievement,
            MainMenuType.E_Shop,
            MainMenuType.E_TakeCard,
            MainMenuType.E_Friend,
            MainMenuType.E_ExpRoom,
            MainMenuType.E_Setting
        };

        // icon and menu_type are paired by index, so both lists must keep the same length and
        // order; the loop runs over icon.Count.
        for (int i = 0; i < icon.Count; i++)
        {
            MainMenuData data = new MainMenuData();
            data._icon = icon[i];
            data._type = menu_type[i];
            m_items.Add(data);
        }

        // Adds the nine RedPointEnum values numbered 10 through 18 inclusive, cast directly from
        // the loop counter.
        for (int i = 10; i <= 18; i++)
        {
            m_menu_red_list.Add((RedPointEnum)i);
        }

        //好友，修炼，每日，成就
        m_menu_red_list.Add(RedPointEnum.e_friend);
        m_menu_red_list.Add(RedPointEnum.e_exp_room);
        m_menu_red_list.Add(RedPointEnum.e_daily_task);
        m_menu_red_list.Add(RedPointEnum.e_achievement);
    }

    /// <summary>
    /// Neither list is emptied here and base.Clear is not called.
    /// </summary>
    public override void Clear()
    {
        b_menu_open = false;
        m_more_open = false;
    }
}
