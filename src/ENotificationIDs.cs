/// <summary>
/// Integer ids for notifications; INotification.Name returns one of them. Every member has an
/// explicit value, running without gaps from none = 0 to ui_wonder_entry_refresh = 260, so adding a
/// member as 261 leaves every existing value unchanged. Members are grouped by name prefix, such as
/// ui_, battle_, loading, graph_, trigger_, camera_ and guide_, rather than by any numeric pattern.
/// The same file also declares ERemaindID, a separate enum with its own values 0 to 7.
/// </summary>
public enum ENotificationIDs
{
    /// <summary>
    /// none is 0, the value an unassigned field of this enum holds, so it can stand for no id.
    /// </summary>
    none = 0,
    /// <summary>
    /// 打开UI面板
    /// </summary>
    OPEN_PANEL = 1,
    /// <summary>
    /// 关闭UI面板
    /// </summary>
    CLOSE_PANEL = 2,
    /// <summary>
    /// 切换场景
    /// </summary>
    CHANG_SCENE = 3,
    /// <summary>
    /// 切远场景完成
    /// </summary>
    SCENE_CHANGE_FINISH = 4,
    /// <summary>
    /// 播放玩家行动
    /// </summary>
    PLAYERMAKER_EVENT_MSG = 5,
    /// <summary>
    /// 回到主页
    /// </summary>
    GO_TO_MAIN_MENU = 6,
    /// <summary>
    /// 更新所有信息
    /// </summary>
    ALL_INFO_UPDATE = 7,
    /// <summary>
    /// 如果是首次登录就做新手引导
    /// </summary>
    GAME_START_INFOMATION = 8,

    //玩家界面换背景
    ui_playerequip_changbg = 9,

    /// <summary>
    /// Values 10 and 11 sit between the scene ids (up to 9) and the network ids, which start at 12.
    /// </summary>
    test_msg = 10,
    open_test_panel = 11,

    /// <summary>
    /// [网络]断开
    /// </summary>
    network_closed = 12,
    /// <summary>
    /// [网络]正在连接
    /// </summary>
    network_connecting = 13,
    /// <summary>
    /// [网络]连接完成
    /// </summary>
    network_connected = 14,
    /// <summary>
    /// [网络]web登录完成
    /// </summary>
    network_web_logined = 15,
    /// <summary>
    /// [网络]已接收区服列表数据
    /// </summary>
    network_receive_serverlist = 16,
    /// <summary>
    /// PVP global-panel ids 17 to 19; the related matching and idle ids are not here but at 50 and
    /// 51.
    /// </summary>
    ui_pvp_global_open = 17,
    ui_pvp_global_clos = 18,
    ui_pvp_play_record = 19,

    /// <summary>
    /// Battle main-screen ids span 20 to 46 across this block and the next three, including the
    /// boss, wave, coin and PVP controls.
    /// </summary>
    ui_battlemain_show_seq = 20,
    ui_battlemain_show_skill = 21,
    ui_battlemain_cast_skill = 22,
    ui_battlemain_hide_skill = 23,
    ui_battlemain_set_energy = 24,
    ui_battlemain_set_energy_tip = 25,
    ui_battlemain_set_round = 26,
    ui_battlemain_set_round_max = 27,
    ui_battlemain_auto_fight = 28,
    ui_battlemain_speed = 29,
    ui_battlemain_countdown = 30,
    ui_battlemain_autofight = 31,
    ui_battlemain_only_set_autofight_btn = 32,
    ui_battlemain_refresh_skills = 33,


    /// <summary>
    /// Boss and wave ids come as show/hide pairs (34/35 and 38/39), with the boss buff and boss hp
    /// setters between them.
    /// </summary>
    ui_battlemain_show_boss = 34,
    ui_battlemain_hide_boss = 35,
    ui_battlemain_set_boss_buff = 36,
    ui_battlemain_set_boss_hp = 37,
    ui_battlemain_show_wave = 38,
    ui_battlemain_hide_wave = 39,
    //无忧炼狱
    ui_battlemain_show_coin = 40,//显示金币
    ui_battlemain_hide_coin = 41,//隐藏金币
    //PVP
    ui_battlemain_hide_chat = 42,//隐藏聊天框
    ui_battlemain_hide_auto = 43,//隐藏自动战斗按钮
    ui_battlemain_hide_sped = 44,//隐藏倍速按钮
    ui_battlemain_change_sped = 45,//切换倍速
    ui_battlemain_quit = 46,//退出


    /// <summary>
    /// Battle-win ids 47 to 49 form a separate group from the ui_battle_ ids at 76 and up.
    /// </summary>
    ui_battle_win_reward = 47,
    ui_battle_win_reward_info = 48,
    ui_battle_win_opened = 49,

    ui_pvp_global_matching =50,//匹配中
    ui_pvp_glboal_idle= 51,//待机中 

    /// <summary>
    /// Tips ids 52 to 55; the equip item tip has both an open id (54) and a close id (55).
    /// </summary>
    ui_tips_small_delay_close = 52,
    ui_tips_equip_level_up = 53,
    ui_tips_equip_item = 54,
    ui_tips_equip_item_close = 55,

    ui_calculator_confirm = 56,

    /// <summary>
    /// Bag ids run 57 to 59, and the item level-up id at 60 follows after a blank line.
    /// </summary>
    ui_bag_equip_item = 57,
    ui_bag_upequip_item = 58,
    ui_bag_update_item_list = 59,

    ui_bag_item_level_up = 60,

    /// <summary>
    /// Task and main-menu ids 61 to 66; the four ui_main_menu_update ids differ only in which part
    /// they name.
    /// </summary>
    ui_task_main_thread_update = 61,
    ui_main_menu_update = 62,
    ui_main_menu_update_area_info = 63,
    ui_main_menu_update_branch_info = 64,
    ui_main_menu_update_menu_list = 65,
    ui_main_menu_enter_anima = 66,

    /// <summary>
    /// An enter/leave pair with values 67 and 68.
    /// </summary>
    player_attachment_enter = 67,
    player_attachment_leave = 68,

    /// <summary>
    /// 登入场景UI读取完成
    /// </summary>
    ui_login_load_complete = 69,


    /// <summary>
    /// Task ids 70 to 72 and achievement ids 73 to 74.
    /// </summary>
    ui_task_news_reward_get = 70,
    ui_task_daily_list = 71,
    ui_task_daily_get_reward = 72,

    ui_achieve_list = 73,
    ui_achieve_get_reward = 74,

    ui_loading_progress = 75,

    /// <summary>
    /// Battle lifecycle ids use two naming styles, ui_battle_end/ui_battle_start at 76/78 and
    /// battle_start/battle_inited/battle_end at 89 to 91, and each is a separate value.
    /// </summary>
    ui_battle_end=76,
    ui_battle_unload_all = 77,
    ui_battle_start=78,
    /// <summary>
    /// Embattle ids 79 to 88 name the partner list, the actor list and the major list separately.
    /// </summary>
    ui_battle_embattle=79,
    ui_battle_embattle_partnerlist_show=80,
    ui_battle_embattle_partnerlist_update = 81,
    ui_battle_embattle_actorlist_show = 82,
    ui_battle_embattle_partnerlist_touch = 83,
    ui_battle_embattle_partnerlist_cancel = 84,
    ui_battle_embattle_partnerfilter = 85,
    ui_battle_embattle_actorlist_touch = 86,
    ui_battle_embattle_show_majorlist = 87,
    ui_battle_embattle_change_lihui = 88,
    battle_start = 89,
    battle_inited = 90,
    battle_end = 91,
    battle_select_set_graphicraycaster = 92,
    battle_switch_skill = 93, //切换技能
    battle_block_click = 94,

    ///<summary>
    ///奖励界面关闭
    /// </summary>
    ui_reward_close = 95,

    /// <summary>
    /// Story ids 96 to 114; ui_story_close (109) and ui_story_closeed (114) are two distinct
    /// values.
    /// </summary>
    ui_story_talk = 96,
    ui_story_skip = 97,
    ui_story_part=98,
    ui_story_chapter=99,
    ui_story_background=100,
    ui_story_sound=101,
    ui_story_video=102,
    ui_story_screen_shake=103,
    ui_story_phone_shake=104,
    ui_story_skip_one=105,
    ui_story_show_item=106,
    ui_story_play_speed=107,
    ui_story_choose=108,
    ui_story_close=109,
    ui_story_visable=110,
    ui_story_branch_task_end=111,
    ui_story_push_door=112,
    ui_story_black_new=113,
    ui_story_closeed=114,

    /// <summary>
    /// Loading ids 115 to 122; loading_let_curtain_out (116) and loading_ui_let_curtain_out (120)
    /// are distinct values.
    /// </summary>
    loading=115,
    /// <summary>
    /// loading场景幕布进入消失
    /// </summary>
    loading_let_curtain_out=116,

    loading_ui_update_progress=117,

    loading_ui_let_curtain_in=118,
    loading_ui_let_circle_rolling=119,
    loading_ui_let_curtain_out = 120,
    loading_ui_reconnect=121,
    loading_ui_finish = 122,

    /// <summary>
    /// Mini-game ids 123 to 134 use a double underscore after the prefix; ui_game_startup_refresh
    /// at 135 follows them.
    /// </summary>
    ui_mini_game__open_main=123,
    ui_mini_game__show_target=124,
    ui_mini_game__hide_target=125,
    ui_mini_game__show_pause=126,
    ui_mini_game__hide_pause=127,
    ui_mini_game__update_time=128,
    ui_mini_game__update_hp=129,
    ui_mini_game__update_gold=130,
    ui_mini_game__win=131,
    ui_mini_game__lose=132,

    ui_mini_game__unload_finish=133,
    ui_mini_game__settlement=134,
    ui_game_startup_refresh=135,

    /// <summary>
    /// Graph ids 136 to 140, three of them variants of show_interaction_bubble.
    /// </summary>
    graph_show_interaction_bubble__trigger=136,
    graph_show_interaction_bubble__default_action=137,
    graph_show_interaction_bubble__story=138,
    graph_on_trigger_updated=139,
    graph_revive_player=140,

    /// <summary>
    /// Trigger ids 141 to 144, named in the order check, execute, over, with battle start last.
    /// </summary>
    trigger_check=141,
    trigger_execute=142,
    trigger_over=143,
    trigger_battle_start=144,

    /// <summary>
    /// Camera ids 145 to 147.
    /// </summary>
    camera_create=145,
    camera_move=146,
    camera_shake=147,

    ui_common_bg_show=148,
    ui_common_bg_hide=149,

    top_update = 150,

    /// <summary>
    /// 伙伴信息界面打开
    /// </summary>
    role_partner_info=151,
    /// <summary>
    /// Role ids run 151 to 154 and resume at 164 with role_change_success.
    /// </summary>
    role_update=152,
    role_pet_qh_success=153,
    role_partner_lock = 154,
    

    /// <summary>
    /// 炼狱刷新主界面的信息
    /// </summary>
    trial_refresh_main_ui = 155,
    /// <summary>
    /// Trial ids 155 to 161; ui_trial_entry_shop_refresh is separate, at 255.
    /// </summary>
    trial_refresh_shop_ui = 156,
    trial_refresh_progress = 157,
    trial_add_hp = 158,
    trial_refresh_buff = 159,
    trial_battle_fail = 160,
    trial_refresh_recover = 161,

    pve_arrow_update = 162,
    pve_arrow_click=163,

    role_change_success=164,

    /// <summary>
    /// The patrner_ prefix is used for 165 to 167 and partner_ from 168 to 172, so a search by one
    /// prefix misses the other.
    /// </summary>
    patrner_lv_up = 165,
    patrner_star_up = 166,
    patrner_update = 167,
    partner_wake_success=168,
    partner_change_skin_success = 169,

    partner_compose_success=170,
    partner_compose_select_material=171,
    partner_compose_select_goto=172,

    ui_skill_info=173,

    /// <summary>
    /// Scene object and scene effect ids 174 to 179.
    /// </summary>
    play_scene_obj_animation=174,
    play_scene_obj_audio=175,
    mute_scene_obj_auido=176,
    switch_scene_light_effect = 177,
    /// <summary>
    /// 根据当前场景情况切换场景lod
    /// </summary>
    switch_scene_lod =178,
    /// <summary>
    /// 主界面开放打上挂点需要修改挂点，然后发消息刷新层级
    /// </summary>
    main_menu_scene_load_complete = 179,

    ui_wonderland_update = 180,
    ui_wonderland_role_state_update = 181,

    ui_shop_refresh = 182,
    shop_top_refresh = 183,
    ui_shop_skin_refresh = 184,

    ui_mail_refresh = 185,
    ui_mail_opened = 186,

    /// <summary>
    /// ui_pvp_match_ (187 to 191) and ui_realtime_pvp_match_ (225 to 230) share suffixes but have
    /// different values, so each set must be used with its own prefix.
    /// </summary>
    ui_pvp_match_refresh = 187,
    ui_pvp_match_left_bar =188,
    ui_pvp_match_right_bar =189,
    ui_pvp_match_offline = 190,
    ui_pvp_match_online = 191,

    ui_dungeon_refresh =192,
    ui_dungeon_choose_refresh = 193,
    ui_dungeon_change = 194,
    ui_dungeon_enable = 195,
    ui_dungeon_info_close = 196,
    ui_dungeon_group_close = 197,

    ui_card_refresh = 198,
    ui_card_cash_refresh = 199,
    ui_card_story_guide = 200,
    ui_card_play_end = 201,
    ui_card_show_model =202,

    ui_sign_refresh = 203,

    ui_friend_refresh = 204,
    ui_friend_show_hide_lihui = 205,
    ui_friend_add_refresh = 206,

    ui_exp_room_refresh = 207,
    ui_exp_room_collect = 208,

    ui_create_role_refresh=209,

    ui_arena_info=210,
    ui_arena_challenge_list =211,
    ui_arena_shop =212,
    ui_arena_rank = 213,
    ui_arena_reward = 214,
    ui_arena_buy_times = 215,
    ui_arena_formation = 216,
    ui_arena_record = 217,

    /// <summary>
    /// Realtime PVP ids 218 to 231; the reconnect id at 230 is spelled realitme.
    /// </summary>
    ui_realtime_pvp_init = 218,
    ui_realtime_pvp_rank = 219,
    ui_realtime_pvp_start_match = 220,
    ui_realtime_pvp_cancel_match = 221,
    ui_realtime_pvp_sign = 222,
    ui_realtime_pvp_match_timeout = 223,
    ui_realtime_pvp_refresh_partner = 224,
    ui_realtime_pvp_match_refresh = 225,
    ui_realtime_pvp_match_left_bar = 226,
    ui_realtime_pvp_match_right_bar = 227,
    ui_realtime_pvp_match_offline = 228,
    ui_realtime_pvp_match_online = 229,
    ui_realitme_pvp_match_reconnect = 230,
    ui_pvpactive_main_refresh_realtime_pvp_state = 231,

    branch_task_add_item=232,

    /// <summary>
    /// Guide ids 233 to 252: guide_sub_ entries take 237 to 248 and ui_guide_ entries take 249 to
    /// 252.
    /// </summary>
    guide_enter_pve_scene=233,
    guide_ui_opened=234,
    guide_player_state_change=235,
    guide_finish_guide_group=236,
    guide_sub_story_end=237,
    guide_sub_click_button=238,
    guide_sub_click_pve_node=239,
    guide_sub_battle_select=240,
    guide_sub_system_active=241,
    guide_sub_battle_array_up=242,
    guide_sub_battle_array_down=243,
    guide_sub_ui_create=244,
    guide_sub_anima_end=245,
    guide_sub_click_any=246,
    guide_sub_battle_turn_end=247,
    guide_sub_click_menu=248,
    ui_guide_show=249,
    ui_guide_hide=250,
    ui_guide_noclick_obj = 251,
    ui_guide_wait_click = 252,

    player_lv_change = 253,


    system_active_trigger_complete =254,

    ui_trial_entry_shop_refresh=255,

    ui_energy_refresh = 256,
    ui_red_info=257,
    ui_setting_resolution_change=258,

    ui_recod_refresh=259,

    /// <summary>
    /// 260 is the highest value; the next new id would be 261.
    /// </summary>
    ui_wonder_entry_refresh=260,
}

/// <summary>
/// CoinRemaindPanel类型
/// </summary>
public enum ERemaindID
{
    /// <summary>
    /// E_None = 0 is ERemaindID's default; its other members run 1 to 7.
    /// </summary>
    E_None = 0,
    /// <summary>
    /// 购买武将
    /// </summary>
    E_BuyGeneral = 1,
    /// <summary>
    /// 打开PVE开始界面
    /// </summary>
    E_PVEStartComfirm = 2,
    /// <summary>
    /// 法宝界面 点拍卖
    /// </summary>
    E_ForgerBuy = 3,
    /// <summary>
    /// 购买增益
    /// </summary>
    E_CoinBuffBuy = 4,
    /// <summary>
    /// 购买增益10个
    /// </summary>
    E_CoinBuffBuyTen = 5,
    /// <summary>
    /// 征兵
    /// </summary>
    E_RecruitSolider = 6,
    /// <summary>
    /// 飞天遁地
    /// </summary>
    E_ShiKongXuanWoKezhi = 7,
}
