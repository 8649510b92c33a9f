/*
 * Holds one row of three integers in columns 0 to 2 and an integer array in column 3, read by
 * position in Init.
 */
namespace TDStruct {
	public class MajorSkillTemplate : TD.ITDStruct {

		/// <summary>
		/// ID
		/// </summary>
		private int m_id;

		/// <summary>
		/// 门派ID
		/// </summary>
		private int m_major_id;

		/// <summary>
		/// 模板ID
		/// </summary>
		private int m_template_id;

		/// <summary>
		/// 2，3星的顺序
		/// </summary>
		private int[] m_skill_order_list;

		public MajorSkillTemplate() {}
		public int Id { get {return m_id;} }
		public int Major_id { get {return m_major_id;} }
		public int Template_id { get {return m_template_id;} }
		/// <summary>
		/// The array is returned as stored rather than copied, so a caller's writes to it reach
		/// this instance's data.
		/// </summary>
		public int[] Skill_order_list { get {return m_skill_order_list;} }

		public void Init(TD.Row row) {
			m_id = row.GetField(0).GetInt();
			m_major_id = row.GetField(1).GetInt();
			m_template_id = row.GetField(2).GetInt();
			m_skill_order_list = row.GetField(3).GetIntArr();
		}

		public TD.ITDStruct Create() {
		    return new MajorSkillTemplate();
		}
	}
}
