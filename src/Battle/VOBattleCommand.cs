using System;
using System.Collections.Generic;

namespace Battle
{
    /// <summary>
    /// Replayed by BattleRecordControl, which checks is_server_auto, then gm_type, then next_round,
    /// in that order.
    /// </summary>
    public class VOBattleCommand
    {
		/// <summary>
		/// 操作，自动技能为 0 自动普攻 -1 特殊选择 使用
		/// </summary>
        public int Index;

		/// <summary>
		/// 操作，server 需要判断 客户端的命令
		/// </summary>
		public int client_index;

		/// <summary>
		/// 选择技能的玩家，只有玩家，没有宠物
		/// </summary>
		public long player_id;

		/// <summary>
		/// 选择技能的角色
		/// </summary>
		public int releaser_id;


		/// <summary>
		/// 选择技能的技能
		/// </summary>
		public int skill_id;

		/// <summary>
		/// 鼠标点击的目标，0 或不填只有服务器计算使用
		/// </summary>
		public int click_target_battle_id;

		/// <summary>
		/// 选择技能的目标
		/// </summary>
		public List<int> target_battle_ids;

		/// <summary>
		/// 时间，毫秒
		/// </summary>
		public long server_time;

		/// <summary>
		/// 回合开始，1 开始新回合 0 不开始新回合
		/// </summary>
		public int next_round;


		/// <summary>
		/// 是服务器自动
		/// </summary>
		public int is_server_auto;

		public int gm_type;
		public int gm_val;

		/// <summary>
		/// target_battle_ids is formatted as the list object itself, not as its elements.
		/// </summary>
		public override string ToString(){
			string str = "VOBattleCommand Index:{0}, releaser_id:{1}, skillId:{2}, click_target:{3} targets:{4} server_time:{5}";
			return string.Format (str, Index, releaser_id, skill_id, click_target_battle_id, target_battle_ids, server_time);
		}
		/// <summary>
		/// Only the values 2, 3 and 4 count as server auto; 1 and any other value do not.
		/// </summary>
		public bool IsServerAuto(){
			if (is_server_auto == 2 || is_server_auto == 3 ||is_server_auto==4) {
				return true;
			}
			return false;
		}

	}
}
