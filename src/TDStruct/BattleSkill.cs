/*
 * Holds one row of skill data: Init copies 28 columns, indices 0 to 27, into private fields in
 * column order, and each read-only property returns its field as stored. Create works as a factory
 * that produces an empty BattleSkill, so values are present only after Init has been given a row.
 * Skillex_id, Super_skillex_id, Next_skill, Wake_skill, Initial_skill_id and the three int arrays
 * are stored as bare ints, and nothing in this class resolves them against other tables.
 */
namespace TDStruct{
	/// <summary>
	/// Battle skill.
	/// </summary>
	public class BattleSkill : TD.ITDStruct
	{
		/// <summary>
		/// 唯一Id
		/// </summary>
		private int m_id;
		/// <summary>
		/// 名称
		/// </summary>
		private string m_name;
		/// <summary>
		/// 技能等级鞋子
		/// </summary>
		private int m_skill_level_shoe;
		/// <summary>
		/// 描述
		/// </summary>
		private string m_desc;
		/// <summary>
		/// 下级详细描述
		/// </summary>
		private string m_lvup_desc;
		/// <summary>
		/// 图标
		/// </summary>
		private string m_icon;
		/// <summary>
		/// 持续时间
		/// </summary>
		private int m_duration;
		/// <summary>
		/// 技能优先级
		/// </summary>
		private int m_skill_priority;
		/// <summary>
		/// 技能类型
		/// </summary>
		private int m_skill_type;
		/// <summary>
		/// 技能技能
		/// </summary>
		private int m_skill_cd;
		/// <summary>
		/// 初始CD
		/// </summary>
		private int m_init_cd;
		/// <summary>
		/// 能量
		/// </summary>
		private int m_energy;
		/// <summary>
		/// 血量损耗
		/// </summary>
		private int m_hp_cost_rate;
		/// <summary>
		/// BulletExId
		/// </summary>
		private int m_skillex_id;
		/// <summary>
		/// 超级BulletExId
		/// </summary>
		private int m_super_skillex_id;
		/// <summary>
		/// 攻击方
		/// </summary>
		private int m_atk_side;
		/// <summary>
		/// 技能目标类型
		/// </summary>
		private int m_target_type;
		/// <summary>
		/// 目标数量
		/// </summary>
		private int m_target_count;
		/// <summary>
		/// 目标血量
		/// </summary>
		private int m_target_hp;
		/// <summary>
		/// 目标对象类型
		/// </summary>
		private int[] m_effect_target_types;
		/// <summary>
		/// 技能效果id
		/// </summary>
		private int[] m_skilleffect_id;
		/// <summary>
		/// 技能buffid
		/// </summary>
		private int[] m_skillbuff_id;
		/// <summary>
		/// 命中修正
		/// </summary>
		private int m_hit_correct;
		/// <summary>
		/// 后续技能
		/// </summary>
		private int m_next_skill;
		/// <summary>
		/// 唤醒技能
		/// </summary>
		private int m_wake_skill;
		/// <summary>
		/// 暴击（初本为0，机率20%*战斗系数，
		/// 机率占用修正随机中的1点，公式修正值目前为占用随机机率的20%，具体以表现为准）
		/// </summary>
		private int m_skill_crit;
		/// <summary>
		/// 反暴击（初始为0.2*战斗系数，其余公式同暴击）
		/// </summary>
		private int m_skill_anti_crit;
		/// <summary>
		/// 初始技能ID
		/// </summary>
		private int m_initial_skill_id;
		
		/// <summary>
		/// Nothing is set in the constructor, so fields read as 0 or null until Init runs.
		/// </summary>
		public BattleSkill(){}
		 
		public int Id
		{
			get { return m_id; }
		}
		 
		public string Name
		{
			get { return m_name; }
		}
		 
		public int Skill_level_shoe
		{
			get { return m_skill_level_shoe; }
		}
		 
		public string Desc
		{
			get { return m_desc; }
		}
		 
		public string Lvup_desc
		{
			get { return m_lvup_desc; }
		}
		 
		public string Icon
		{
			get { return m_icon; }
		}
		 
		public int Duration
		{
			get { return m_duration; }
		}
		 
		public int Skill_priority
		{
			get { return m_skill_priority; }
		}
		 
		public int Skill_type
		{
			get { return m_skill_type; }
		}
		 
		public int Skill_cd
		{
			get { return m_skill_cd; }
		}
		 
		public int Init_cd
		{
			get { return m_init_cd; }
		}
		 
		public int Energy
		{
			get { return m_energy; }
		}
		 
		public int Hp_cost_rate
		{
			get { return m_hp_cost_rate; }
		}
		 
		public int Skillex_id
		{
			get { return m_skillex_id; }
		}
		 
		public int Super_skillex_id
		{
			get { return m_super_skillex_id; }
		}
		 
		public int Atk_side
		{
			get { return m_atk_side; }
		}
		 
		public int Target_type
		{
			get { return m_target_type; }
		}
		 
		public int Target_count
		{
			get { return m_target_count; }
		}
		 
		public int Target_hp
		{
			get { return m_target_hp; }
		}
		 
		/// <summary>
		/// Like the other two array properties, this returns the array stored by Init itself, so
		/// edits made by one caller are seen by others.
		/// </summary>
		public int[] Effect_target_types
		{
			get { return m_effect_target_types; }
		}
		 
		public int[] Skilleffect_id
		{
			get { return m_skilleffect_id; }
		}
		 
		public int[] Skillbuff_id
		{
			get { return m_skillbuff_id; }
		}
		 
		public int Hit_correct
		{
			get { return m_hit_correct; }
		}
		 
		public int Next_skill
		{
			get { return m_next_skill; }
		}
		 
		public int Wake_skill
		{
			get { return m_wake_skill; }
		}
		 
		/// <summary>
		/// Skill_crit and Skill_anti_crit are stored as ints exactly as read from columns 25 and
		/// 26. The field comments describe a formula, but no calculation using these values happens
		/// in this class.
		/// </summary>
		public int Skill_crit
		{
			get { return m_skill_crit; }
		}
		 
		public int Skill_anti_crit
		{
			get { return m_skill_anti_crit; }
		}
		 
		public int Initial_skill_id
		{
			get { return m_initial_skill_id; }
		}
		
		/// <summary>
		/// The reading order is tied to the table layout: column 2 is read between name and desc,
		/// and inserting a column anywhere shifts every index after it, so the table and this
		/// method must change together.
		/// </summary>
		public void Init(TD.Row row)
		{
			m_id = row.GetField(0).GetInt();
			m_name = row.GetField(1).GetString();
			m_skill_level_shoe = row.GetField(2).GetInt();
			m_desc = row.GetField(3).GetString();
			m_lvup_desc = row.GetField(4).GetString();
			m_icon = row.GetField(5).GetString();
			m_duration = row.GetField(6).GetInt();
			m_skill_priority = row.GetField(7).GetInt();
			// Columns 8 to 12 hold type, cd, init cd, energy and hp cost rate as ints. Init does
			// not check them, so zero or negative values pass through.
			m_skill_type = row.GetField(8).GetInt();
			m_skill_cd = row.GetField(9).GetInt();
			m_init_cd = row.GetField(10).GetInt();
			m_energy = row.GetField(11).GetInt();
			m_hp_cost_rate = row.GetField(12).GetInt();
			m_skillex_id = row.GetField(13).GetInt();
			m_super_skillex_id = row.GetField(14).GetInt();
			m_atk_side = row.GetField(15).GetInt();
			m_target_type = row.GetField(16).GetInt();
			m_target_count = row.GetField(17).GetInt();
			m_target_hp = row.GetField(18).GetInt();
			// Columns 19 to 21 are the only array columns, and each is read with GetIntArr.
			m_effect_target_types = row.GetField(19).GetIntArr();
			m_skilleffect_id = row.GetField(20).GetIntArr();
			m_skillbuff_id = row.GetField(21).GetIntArr();
			m_hit_correct = row.GetField(22).GetInt();
			m_next_skill = row.GetField(23).GetInt();
			m_wake_skill = row.GetField(24).GetInt();
			m_skill_crit = row.GetField(25).GetInt();
			m_skill_anti_crit = row.GetField(26).GetInt();
			// Column 27 is the last one read, making 28 columns in total.
			m_initial_skill_id = row.GetField(27).GetInt();
		}
		
		public TD.ITDStruct Create()
		{
			return new BattleSkill();
		}
	}
}
