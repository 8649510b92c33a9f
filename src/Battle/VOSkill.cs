using Battle;
using System.Collections.Generic;
using UnityEngine;

namespace Battle{
	class VOSkill{

		/// <summary>
		/// Enabled by default for every new skill.
		/// </summary>
		public bool isReduceLinghuo = true;
		/// <summary>
		/// 技能的ID
		/// </summary>
		public int id;


		/// <summary>
		/// 技能的配置数据
		/// </summary>
		public TDStruct.BattleSkill cfgSkill;


		/// <summary>
		/// 技能的配置数据扩展
		/// </summary>
		public TDStruct.BattleSkillEx cfgSkillEx;


		/// <summary>
		/// 技能的配置数据扩展
		/// </summary>
		public TDStruct.BattleSkillBulletEx cfgBulletEx;


		/// <summary>
		/// 特殊技能的配置数据扩展
		/// </summary>
		public TDStruct.BattleSuperSkillEx cfgSuperSkillEx;


		/// <summary>
		/// 特殊技能的镜头配置扩展
		/// </summary>
		public TDStruct.BattleCamera cfgCamera;


		/// <summary>
		/// 是否是强制执行的技能
		/// </summary>
		public bool isForceRelease;


		/// <summary>
		/// 技能的冷却
		/// </summary>
		public int cd;


		/// <summary>
		/// 主要特效的目标
		/// </summary>
		public List<IBattleActor> targets;

		/// <summary>
		/// 玩家选择的技能命令
		/// </summary>
		public VOBattleCommand voBattleCommand;
		
	}

}
