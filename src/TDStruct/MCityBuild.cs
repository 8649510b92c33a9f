/*
 * Keeps only the integer in column 0 as Build_id, and no other column of the row is read.
 */
namespace TDStruct {
	public class MCityBuild : TD.ITDStruct {

		/// <summary>
		/// ID
		/// </summary>
		private int m_build_id;

		public MCityBuild() {}
		public int Build_id { get {return m_build_id;} }

		public void Init(TD.Row row) {
			m_build_id = row.GetField(0).GetInt();
		}

		public TD.ITDStruct Create() {
		    return new MCityBuild();
		}
	}
}
