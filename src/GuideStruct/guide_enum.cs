/*
 * Numeric codes for guides: what triggers a guide, what ends a guide step, what starts a sub-step,
 * and a short guide_type list.
 */
using UnityEngine;

namespace GuideStruct {
  #region 条件

  //引导触发条件类型
  public enum ConditionType
  {
    /// <summary>
    /// No member has the value 0, so an unassigned ConditionType holds 0, which Enum.IsDefined
    /// rejects and ToString prints as "0".
    /// </summary>
    e_scene=1,                           //进入场景
    e_finish_guide = 2,                  //完成引导
    e_ui_opened = 3,                     //界面打开
    e_trigger_state = 4,                 //触发状态
    e_task_state = 5,                    //任务状态
    e_player_state = 6,                  //玩家状态
    e_battle_turn = 7,                   //战斗回合数
    e_battle_partner_hp = 8,             //战斗中某助战拉失血到多少
    e_battle_end = 9,                    //战斗结束
  }
  #endregion

  #region 完成条件
  //引导结束条件类型以及参数类型
  public enum GuideFinishType {
    /// <summary>
    /// Because 0 is the default of any enum field, a finish type that is never set reads as e_none.
    /// </summary>
    e_none = 0,
    e_guide=1,                              //完成引导
    e_click_button = 2,                     //点击按钮
    e_time_out = 3,                         //时间超时
    e_ui_opened = 4,                        //界面打开
    e_ui_closeed = 5,                       //界面关闭
    e_click_any = 6,                        //任意点击          
    e_pve_move = 7,
    e_story_end = 8,                        //剧情结束
    e_click_pve_node = 9,                   //点击Pve层上某节点
    e_battle_select = 10,                   //战斗中选择行动
    e_system_active = 11,                   //系统开启
    e_battle_array_up = 12,                 //战斗布阵上阵按钮
    e_battle_array_down = 13,               //战斗布阵下阵按钮
    e_ui_create_finish = 14,                //首次界面创建完成
    e_guide_ui_noclick = 15,                //指引界面点击时，不会有任何操作
    e_battle_end =16,                       //战斗结束时
    e_battle_turn = 17,                     //战斗回合数
    e_ui_animation = 18,                    //等待UI动画结束
  }

  #endregion

  #region 启动条件

  public enum GuideSubStartType {
    e_none = 0,         
    e_guide = 1,                        //完成某引导
    e_system_active = 2,                //系统开启
    e_play_story = 3,                   //播放某剧情   废弃
    e_click_button = 4,                 //点击按钮
    e_battle_pause = 5,                 //战斗暂停(播放技能) 废弃
    e_battle_start = 6,                 //战斗开始
    e_pve_node = 7,                     //Pve某层
    e_open_ui = 8,                      //打开界面
    e_move_pve_camera = 9,              //pve地图移动镜头
    /// <summary>
    /// From here on the values are implicit and count on from 9, so e_battle_pos is 10,
    /// e_battle_array_up 11 and e_battle_array_down 12; inserting a member above these shifts all
    /// three.
    /// </summary>
    e_battle_pos,                       //某个阵位有角色
    /// <summary>
    /// GuideFinishType gives these two names the values 12 and 13, so an int cast between the two
    /// enums changes which case is meant.
    /// </summary>
    e_battle_array_up,                  //战斗布阵上阵按钮
    e_battle_array_down,                //战斗布阵下阵按钮
  }
  #endregion


  /// <summary>
  /// The values run 3 to 5 and then 13 to 16, so they do not form one contiguous range, and the
  /// default 0 is not a member.
  /// </summary>
  public enum guide_type
  {
    e_guide_3 = 3,
    e_guide_4 = 4,
    e_guide_5 = 5,
    e_guide_13 = 13,
    e_guide_14 = 14,
    e_guide_15 = 15,
    e_guide_16 = 16,
  }
}
