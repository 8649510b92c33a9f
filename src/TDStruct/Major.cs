/*
 * Holds one row of ten columns: integers, strings, one integer array at column 5, and a final
 * string at column 9. Init fills each field from its fixed column, and the class exposes the
 * fields only through getters, so values change only when Init is called again.
 */
namespace TDStruct {
	public class Major : TD.ITDStruct {

		/// <summary>
		/// ID
		/// </summary>
		private int m_major_id;

		/// <summary>
		/// 名字
		/// </summary>
		private string m_name;

		/// <summary>
		/// 名字ICON
		/// </summary>
		private string m_name_icon;

		/// <summary>
		/// 默认皮肤ID
		/// </summary>
		private int m_skin_id;

		/// <summary>
		/// 初始品阶
		/// </summary>
		private int m_init_quality;

		/// <summary>
		/// 门派技能
		/// </summary>
		private int[] m_total_skill;

		/// <summary>
		/// 属性模版ID
		/// </summary>
		private int m_base_attr_template_id;

		/// <summary>
		/// 成长属性模版ID
		/// </summary>
		private int m_grow_attr_template_id;

		/// <summary>
		/// 战斗表现ID
		/// </summary>
		private int m_battleactor_id;

		/// <summary>
		/// 门派音频名
		/// </summary>
		private string m_audio_name;

		public Major() {}
		public int Major_id { get {return m_major_id;} }
		public string Name { get {return m_name;} }
		public string Name_icon { get {return m_name_icon;} }
		public int Skin_id { get {return m_skin_id;} }
		public int Init_quality { get {return m_init_quality;} }
		/// <summary>
		/// Returns the stored array itself, so any changes a caller makes to its elements stay
		/// visible through this instance.
		/// </summary>
		public int[] Total_skill { get {return m_total_skill;} }
		public int Base_attr_template_id { get {return m_base_attr_template_id;} }
		public int Grow_attr_template_id { get {return m_grow_attr_template_id;} }
		public int Battleactor_id { get {return m_battleactor_id;} }
		public string Audio_name { get {return m_audio_name;} }

		/// <summary>
		/// Column 5 is the only array column and is read with GetIntArr. The remaining columns are
		/// read as single integers or strings in the order the fields are declared.
		/// </summary>
		public void Init(TD.Row row) {
			m_major_id = row.GetField(0).GetInt();
			m_name = row.GetField(1).GetString();
			m_name_icon = row.GetField(2).GetString();
			m_skin_id = row.GetField(3).GetInt();
			m_init_quality = row.GetField(4).GetInt();
			m_total_skill = row.GetField(5).GetIntArr();
			m_base_attr_template_id = row.GetField(6).GetInt();
			m_grow_attr_template_id = row.GetField(7).GetInt();
			m_battleactor_id = row.GetField(8).GetInt();
			m_audio_name = row.GetField(9).GetString();
		}

		public TD.ITDStruct Create() {
		    return new Major();
		}
	}
}
