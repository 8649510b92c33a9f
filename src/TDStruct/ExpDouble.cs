/*
 * Holds one table row of three integers, read by column position in Init. Create gives a fresh
 * empty instance that a caller fills by calling Init.
 */
namespace TDStruct {
	public class ExpDouble : TD.ITDStruct {

		/// <summary>
		/// id
		/// </summary>
		private int m_id;

		/// <summary>
		/// 金币
		/// </summary>
		private int m_cost;

		/// <summary>
		/// 时长
		/// </summary>
		private int m_time;

		public ExpDouble() {}
		public int Id { get {return m_id;} }
		public int Cost { get {return m_cost;} }
		public int Time { get {return m_time;} }

		public void Init(TD.Row row) {
			m_id = row.GetField(0).GetInt();
			m_cost = row.GetField(1).GetInt();
			m_time = row.GetField(2).GetInt();
		}

		public TD.ITDStruct Create() {
		    return new ExpDouble();
		}
	}
}
