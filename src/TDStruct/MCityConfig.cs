/*
 * Keeps the integer in column 0 as Id, and Init reads no other column of the row.
 */
namespace TDStruct {
	public class MCityConfig : TD.ITDStruct {

		/// <summary>
		/// id
		/// </summary>
		private int m_id;

		public MCityConfig() {}
		public int Id { get {return m_id;} }

		public void Init(TD.Row row) {
			m_id = row.GetField(0).GetInt();
		}

		public TD.ITDStruct Create() {
		    return new MCityConfig();
		}
	}
}
