using System.Collections.Generic;
using UnityEngine;

namespace Battle{
	class VOBattleActor{
		public static readonly Fix64 MAX_DIST = new Fix64(10000);
		/// <summary>
		/// 战斗时角色的ID
		/// </summary>
		public int battleId;


		/// <summary>
		/// 战斗时角色的配置ID
		/// </summary>
		public int battleCfgId;


		/// <summary>
		/// 角色的配置数据
		/// </summary>
		public TDStruct.BattleActor cfgBattleActor;


		/// <summary>
		/// 角色的属性信息
		/// </summary>
		public BattleAttribInfo attribInfo;



		/// <summary>
		/// 角色处于的攻击位置
		/// </summary>
		public int posIndex;


		/// <summary>
		/// 角色出生时原始的位置
		/// </summary>
		public Vector3 orgPos;


		/// <summary>
		/// 角色的生命值。
		/// 通过设置生命值，来细致的管制扣血效果，和显示效果
		/// 例如：飘血、血条的效果
		/// </summary>
		private Fix64 _hp;
		public Fix64 hp{
			get{
				return _hp;
			}
			// Values are clamped to the range 0 to hpMax, so hpMax has to be set before hp or the
			// value may be cut down.
			set{
				if(value > hpMax){
					_hp = hpMax;
				}else if(value < Fix64.Zero){
					_hp = Fix64.Zero;
				}else{
					_hp = value;
				}
			}
		}


		/// <summary>
		/// 角色显示用的生命值
		/// </summary>
		public Fix64 hpShow;


		/// <summary>
		/// 角色的最大生命上限值
		/// </summary>
		public Fix64 hpMax;



		/// <summary>
		/// 等级
		/// </summary>
		public Fix64 level;



		/// <summary>
		/// 速度
		/// </summary>
		public Fix64 speed = Fix64.Zero;


		/// <summary>
		/// 原始速度
		/// </summary>
		public Fix64 speedOrg = Fix64.Zero;



		/// <summary>
		/// 攻击力
		/// </summary>
		public Fix64 atk;


		/// <summary>
		/// 使用固定的普通攻击，表演用技能
		/// </summary>
		public bool forceAttack;


		/// <summary>
		/// 剩余的行动时间
		/// </summary>
		public Fix64 restTime=Fix64.Zero;


		/// <summary>
		/// 已经走过距离
		/// </summary>
		public Fix64 alreaDis = Fix64.Zero;


		/// <summary>
		/// 战斗时的阵营信息
		/// </summary>
		public BattleSideType side;


		/// <summary>
		/// 是否隐藏
		/// </summary>
		public bool isHidden;


		/// <summary>
		/// 模型的 AB 资源名称
		/// </summary>
		public string AB;


		/// <summary>
		/// 模型的名称
		/// </summary>
		public string Model;


		/// <summary>
		/// 角色拥有的技能
		/// </summary>
		public List<VOSkill> skills;


		/// <summary>
		/// 角色头像资源
		/// </summary>
		public string Icon;

		/// <summary>
		/// 出手头像资源
		/// </summary>
		public string chushouIcon;


		/// <summary>
		/// 强制播放Idel 动作,这个动作是运行时修改的，战斗开始时始终为 不设置。
		/// </summary>
		public string forceIdelAnim;

		/// <summary>
		/// 主要的目标
		/// </summary>
		public IBattleActor mainTarget;

		/// <summary>
		/// 玩家信息
		/// </summary>
		public BattleActorInfo battleActorInfo;

		/// <summary>
		/// Builds a new list on every read, holding the ids of treasure and pet passive skills.
		/// </summary>
		public List<int> SpecialSkills{
			get{
				List<int> specialSkill = new List<int> ();
				if (skills != null) {
					for (int i = 0; i < skills.Count; i++) {
						var type = (SkillType)skills [i].cfgSkill.Skill_type;
						if (type == SkillType.TrumpPassiv || type == SkillType.PetPassive) {
							specialSkill.Add (skills [i].id);
						}
					}
				}
				return specialSkill;
			}
		}
	
	}
}
