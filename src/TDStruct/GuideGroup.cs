/*
 * Holds one row of fourteen columns. These are an id, an integer array at column 1, a type, five
 * pairs of an integer condition and a string parameter, and a final integer at column 13. Init
 * reads all fourteen columns by position, and the pairs take up alternating columns 3 through 12.
 */
namespace TDStruct {
	public class GuideGroup : TD.ITDStruct {

		/// <summary>
		/// 组引导ID
		/// </summary>
		private int m_id;

		/// <summary>
		/// 子引导ID
		/// </summary>
		private int[] m_sub_id;

		/// <summary>
		/// 触发方式
		/// </summary>
		private int m_type;

		/// <summary>
		/// 触发条件1
		/// </summary>
		private int m_condition1;

		/// <summary>
		/// 触发参数1
		/// </summary>
		private string m_para1;

		/// <summary>
		/// 触发条件2
		/// </summary>
		private int m_condition2;

		/// <summary>
		/// 触发参数2
		/// </summary>
		private string m_para2;

		/// <summary>
		/// 触发条件3
		/// </summary>
		private int m_condition3;

		/// <summary>
		/// 触发参数3
		/// </summary>
		private string m_para3;

		/// <summary>
		/// 触发条件4
		/// </summary>
		private int m_condition4;

		/// <summary>
		/// 触发参数4
		/// </summary>
		private string m_para4;

		/// <summary>
		/// 触发条件5
		/// </summary>
		private int m_condition5;

		/// <summary>
		/// 触发参数5
		/// </summary>
		private string m_para5;

		/// <summary>
		/// 下个引导组
		/// </summary>
		private int m_next;

		public GuideGroup() {}
		public int Id { get {return m_id;} }
		/// <summary>
		/// Returns the array object held in the field rather than a copy, so a caller that writes
		/// into it changes what every later reader of this instance sees.
		/// </summary>
		public int[] Sub_id { get {return m_sub_id;} }
		public int Type { get {return m_type;} }
		public int Condition1 { get {return m_condition1;} }
		public string Para1 { get {return m_para1;} }
		public int Condition2 { get {return m_condition2;} }
		public string Para2 { get {return m_para2;} }
		public int Condition3 { get {return m_condition3;} }
		public string Para3 { get {return m_para3;} }
		public int Condition4 { get {return m_condition4;} }
		public string Para4 { get {return m_para4;} }
		public int Condition5 { get {return m_condition5;} }
		public string Para5 { get {return m_para5;} }
		public int Next { get {return m_next;} }

		/// <summary>
		/// Each condition N is read from column 2N+1 and its parameter from column 2N+2. For
		/// example, condition3 comes from 7 and para3 from 8, which puts Next right after the fifth
		/// pair at column 13.
		/// </summary>
		public void Init(TD.Row row) {
			m_id = row.GetField(0).GetInt();
			m_sub_id = row.GetField(1).GetIntArr();
			m_type = row.GetField(2).GetInt();
			m_condition1 = row.GetField(3).GetInt();
			m_para1 = row.GetField(4).GetString();
			m_condition2 = row.GetField(5).GetInt();
			m_para2 = row.GetField(6).GetString();
			m_condition3 = row.GetField(7).GetInt();
			m_para3 = row.GetField(8).GetString();
			m_condition4 = row.GetField(9).GetInt();
			m_para4 = row.GetField(10).GetString();
			m_condition5 = row.GetField(11).GetInt();
			m_para5 = row.GetField(12).GetString();
			m_next = row.GetField(13).GetInt();
		}

		public TD.ITDStruct Create() {
		    return new GuideGroup();
		}
	}
}
