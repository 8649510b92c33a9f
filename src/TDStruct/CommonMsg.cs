/** @file CommonMsg.cs
* @note 自动生成，请不要修改
*/

using TD;

namespace TDStruct
{
	/// <summary>
	/// Holds one row of a three-column table (columns 0 to 2): an int, a string and an int, in that
	/// order.
	/// </summary>
	public class CommonMsg: ITDStruct
	{
		private int m_msg_id;
		public int Msg_id
		{
			get { return m_msg_id; }
		}

		private string m_msg_body;
		public string Msg_body
		{
			get { return m_msg_body; }
		}

		private int m_cd;
		public int Cd
		{
			get { return m_cd; }
		}


		/// <summary>
		/// Reads the three columns in declaration order. Calling it again overwrites all three
		/// fields.
		/// </summary>
		public void Init(Row row)
		{
			m_msg_id = row.GetField(0).GetInt();
			m_msg_body = row.GetField(1).GetString();
			m_cd = row.GetField(2).GetInt();
		}


		/// <summary>
		/// Returns a new CommonMsg with default fields.
		/// </summary>
		public ITDStruct Create()
		{
			return new CommonMsg();
		}

	}


}//namespace TDStruct
