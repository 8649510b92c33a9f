/*
 * Holds one row of five integer columns, filled by Init in column order 0 to 4. Until Init runs,
 * every property reads zero.
 */
namespace TDStruct {
	public class ExpTrain : TD.ITDStruct {

		/// <summary>
		/// id
		/// </summary>
		private int m_id;

		/// <summary>
		/// 获得修为
		/// </summary>
		private int m_exp;

		/// <summary>
		/// 解锁等级
		/// </summary>
		private int m_unlock_lv;

		/// <summary>
		/// 购买价格
		/// </summary>
		private int m_buy_cost;

		/// <summary>
		/// 日次数上限
		/// </summary>
		private int m_max_time;

		public ExpTrain() {}
		public int Id { get {return m_id;} }
		public int Exp { get {return m_exp;} }
		public int Unlock_lv { get {return m_unlock_lv;} }
		public int Buy_cost { get {return m_buy_cost;} }
		public int Max_time { get {return m_max_time;} }

		/// <summary>
		/// Column indexes are fixed, so if the table's columns are reordered without changing these
		/// indexes, values load into the wrong fields.
		/// </summary>
		public void Init(TD.Row row) {
			m_id = row.GetField(0).GetInt();
			m_exp = row.GetField(1).GetInt();
			m_unlock_lv = row.GetField(2).GetInt();
			m_buy_cost = row.GetField(3).GetInt();
			m_max_time = row.GetField(4).GetInt();
		}

		public TD.ITDStruct Create() {
		    return new ExpTrain();
		}
	}
}
