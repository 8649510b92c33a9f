/*
 * Stores column 0 as Id in Init, and the value stays zero until Init is called.
 */
namespace TDStruct {
	public class MCityTrumpFragmentTemplate : TD.ITDStruct {

		/// <summary>
		/// id
		/// </summary>
		private int m_id;

		public MCityTrumpFragmentTemplate() {}
		public int Id { get {return m_id;} }

		public void Init(TD.Row row) {
			m_id = row.GetField(0).GetInt();
		}

		public TD.ITDStruct Create() {
		    return new MCityTrumpFragmentTemplate();
		}
	}
}
