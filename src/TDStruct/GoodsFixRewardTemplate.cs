/*
 * Reads only column 0 of its row into Id, and Init ignores any further columns in the row.
 */
namespace TDStruct {
	public class GoodsFixRewardTemplate : TD.ITDStruct {

		/// <summary>
		/// ID
		/// </summary>
		private int m_id;

		public GoodsFixRewardTemplate() {}
		public int Id { get {return m_id;} }

		public void Init(TD.Row row) {
			m_id = row.GetField(0).GetInt();
		}

		public TD.ITDStruct Create() {
		    return new GoodsFixRewardTemplate();
		}
	}
}
