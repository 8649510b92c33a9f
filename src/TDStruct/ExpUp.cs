/*
 * Holds one row of three integer columns followed by a text column at index 3, all read in Init.
 * Create returns a new unfilled instance for the same table.
 */
namespace TDStruct {
	public class ExpUp : TD.ITDStruct {

		/// <summary>
		/// 触发id
		/// </summary>
		private int m_trigger_id;

		/// <summary>
		/// 加成类型
		/// </summary>
		private int m_acc_type;

		/// <summary>
		/// 加成值
		/// </summary>
		private int m_value;

		/// <summary>
		/// 加成的描述
		/// </summary>
		private string m_desc;

		public ExpUp() {}
		public int Trigger_id { get {return m_trigger_id;} }
		public int Acc_type { get {return m_acc_type;} }
		public int Value { get {return m_value;} }
		public string Desc { get {return m_desc;} }

		/// <summary>
		/// Desc stays null until this runs, since only Init assigns it.
		/// </summary>
		public void Init(TD.Row row) {
			m_trigger_id = row.GetField(0).GetInt();
			m_acc_type = row.GetField(1).GetInt();
			m_value = row.GetField(2).GetInt();
			m_desc = row.GetField(3).GetString();
		}

		public TD.ITDStruct Create() {
		    return new ExpUp();
		}
	}
}
