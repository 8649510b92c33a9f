/*
 * Holds one row of eleven columns: an integer, a string, an integer, a string, an integer array at
 * column 4, four integers at columns 5 to 8, and two strings at 9 and 10. Init fills all fields by
 * fixed column position, and Create returns a new empty instance.
 */
namespace TDStruct {
	public class Monster : TD.ITDStruct {

		/// <summary>
		/// 怪物ID
		/// </summary>
		private int m_monster_id;

		/// <summary>
		/// 角色名称
		/// </summary>
		private string m_name;

		/// <summary>
		/// 等级
		/// </summary>
		private int m_monster_lv;

		/// <summary>
		/// 名字ICON
		/// </summary>
		private string m_name_icon;

		/// <summary>
		/// 怪物技能
		/// </summary>
		private int[] m_skills;

		/// <summary>
		/// 战斗表现ID
		/// </summary>
		private int m_battleactor_id;

		/// <summary>
		/// 属性模版ID
		/// </summary>
		private int m_base_attr_template_id;

		/// <summary>
		/// 怪物类型
		/// </summary>
		private int m_monster_type;

		/// <summary>
		/// 是否为NPC
		/// </summary>
		private int m_is_npc;

		/// <summary>
		/// NPC说话内容
		/// </summary>
		private string m_npc_talk;

		/// <summary>
		/// 显示的技能
		/// </summary>
		private string m_show_skills;

		public Monster() {}
		public int Monster_id { get {return m_monster_id;} }
		public string Name { get {return m_name;} }
		public int Monster_lv { get {return m_monster_lv;} }
		public string Name_icon { get {return m_name_icon;} }
		public int[] Skills { get {return m_skills;} }
		public int Battleactor_id { get {return m_battleactor_id;} }
		public int Base_attr_template_id { get {return m_base_attr_template_id;} }
		public int Monster_type { get {return m_monster_type;} }
		/// <summary>
		/// Kept as the int read from column 8, not a bool, and this class attaches no meaning to
		/// particular values.
		/// </summary>
		public int Is_npc { get {return m_is_npc;} }
		public string Npc_talk { get {return m_npc_talk;} }
		/// <summary>
		/// Show_skills stays the raw string from column 10, separate from the integer array in
		/// Skills, and this class does nothing to keep the two in step.
		/// </summary>
		public string Show_skills { get {return m_show_skills;} }

		public void Init(TD.Row row) {
			m_monster_id = row.GetField(0).GetInt();
			m_name = row.GetField(1).GetString();
			m_monster_lv = row.GetField(2).GetInt();
			m_name_icon = row.GetField(3).GetString();
			m_skills = row.GetField(4).GetIntArr();
			m_battleactor_id = row.GetField(5).GetInt();
			m_base_attr_template_id = row.GetField(6).GetInt();
			m_monster_type = row.GetField(7).GetInt();
			m_is_npc = row.GetField(8).GetInt();
			m_npc_talk = row.GetField(9).GetString();
			m_show_skills = row.GetField(10).GetString();
		}

		public TD.ITDStruct Create() {
		    return new Monster();
		}
	}
}
