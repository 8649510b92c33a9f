/*
 * Reads only column 0 of its row, as an integer, into Avatar_id. Create returns a new unfilled
 * instance.
 */
namespace TDStruct {
	public class MCityAvatar : TD.ITDStruct {

		/// <summary>
		/// ID
		/// </summary>
		private int m_avatar_id;

		public MCityAvatar() {}
		public int Avatar_id { get {return m_avatar_id;} }

		public void Init(TD.Row row) {
			m_avatar_id = row.GetField(0).GetInt();
		}

		public TD.ITDStruct Create() {
		    return new MCityAvatar();
		}
	}
}
