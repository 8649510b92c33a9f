/*
 * Has the same single-column shape: Init keeps only the integer in column 0, and Create returns an
 * unfilled instance.
 */
namespace TDStruct {
	public class GoodsRandomRewardTemplate : TD.ITDStruct {

		/// <summary>
		/// ID
		/// </summary>
		private int m_id;

		public GoodsRandomRewardTemplate() {}
		public int Id { get {return m_id;} }

		public void Init(TD.Row row) {
			m_id = row.GetField(0).GetInt();
		}

		public TD.ITDStruct Create() {
		    return new GoodsRandomRewardTemplate();
		}
	}
}
