/// <summary>
/// 跳转系统的ID
/// </summary>
public enum SystemType
{
    /// <summary>
    /// Members after e_major take implicit consecutive values, 1002 through 1031 as the trailing
    /// comments show; inserting or reordering a member silently shifts every later ID.
    /// </summary>
    e_none = 0,                   //没有

    e_major = 1001,       //主角
    e_majir_skill,//主角技能 1002
    e_pet,      //宠物  1003
    e_partner,  //伙伴 1004
    e_equipment, //装备 1005
    e_awake,      //觉醒  1006
    e_train,   //培养 1007
    e_compose,   //合成 1008
    e_package,   //背包1009
    e_daily,     //每日任务 1010
    e_achievement,   //成就 1011
    e_shop,     //商城 1012
    e_take_card,    //抽卡 1013
    e_friends,       //好友 1014
    e_exp_room,      //修行室1015
    e_dungeon,          //资料副本1016
    e_wjzm,//无尽之门 1017
    e_ttjj,//唐塔镜界 1018
    e_qxdb,//奇遇大冒险 1019
    e_mail, //邮件 1020
    e_sign_in,//签到 1021
    e_task_progress, //任务进度 1022
    e_world_map,//世界地图 1023,
    e_main_scene,//主界面 1024
    e_sub_task,//支线任务 1025
    e_trial,//炼狱 1026
    e_bu_zhen,//布阵 1027
    e_major_skin,//主角皮肤1028,
    e_auto_fight,//自动战斗1029
    e_setting,//设置界面1030
    e_battle_speed,//战斗加速1031
}
