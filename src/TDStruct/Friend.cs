/*
 * Holds one row of five integer values, loaded by column position in Init. The type has no
 * setters, so the values change only through another Init call on the same instance.
 */
namespace TDStruct {
	public class Friend : TD.ITDStruct {

		/// <summary>
		/// ID
		/// </summary>
		private int m_id;

		/// <summary>
		/// 每日赠送数量上限
		/// </summary>
		private int m_donate_times_limit;

		/// <summary>
		/// 每日获赠数量上限
		/// </summary>
		private int m_receive_donate_limit;

		/// <summary>
		/// 好友数量上限
		/// </summary>
		private int m_friend_num_limit;

		/// <summary>
		/// 每次赠送代表的赠送气力数量
		/// </summary>
		private int m_per_donate_num;

		public Friend() {}
		public int Id { get {return m_id;} }
		public int Donate_times_limit { get {return m_donate_times_limit;} }
		public int Receive_donate_limit { get {return m_receive_donate_limit;} }
		public int Friend_num_limit { get {return m_friend_num_limit;} }
		public int Per_donate_num { get {return m_per_donate_num;} }

		/// <summary>
		/// Calling Init again on an existing instance overwrites all five fields with the new row's
		/// values, so no field keeps its earlier value.
		/// </summary>
		public void Init(TD.Row row) {
			m_id = row.GetField(0).GetInt();
			m_donate_times_limit = row.GetField(1).GetInt();
			m_receive_donate_limit = row.GetField(2).GetInt();
			m_friend_num_limit = row.GetField(3).GetInt();
			m_per_donate_num = row.GetField(4).GetInt();
		}

		public TD.ITDStruct Create() {
		    return new Friend();
		}
	}
}
