/*
 * Holds one row: an integer id, two strings at columns 1 and 2, and an integer at column 3, all
 * read by position in Init.
 */
namespace TDStruct {
	public class Mail : TD.ITDStruct {

		/// <summary>
		/// 模版id
		/// </summary>
		private int m_mail_id;

		/// <summary>
		/// 邮件标题
		/// </summary>
		private string m_title;

		/// <summary>
		/// 邮件内容
		/// </summary>
		private string m_content;

		/// <summary>
		/// 过期时间
		/// </summary>
		private int m_overtime;

		public Mail() {}
		public int Mail_id { get {return m_mail_id;} }
		public string Title { get {return m_title;} }
		public string Content { get {return m_content;} }
		/// <summary>
		/// Kept as the raw integer from column 3, with no unit or conversion applied here.
		/// </summary>
		public int Overtime { get {return m_overtime;} }

		public void Init(TD.Row row) {
			m_mail_id = row.GetField(0).GetInt();
			m_title = row.GetField(1).GetString();
			m_content = row.GetField(2).GetString();
			m_overtime = row.GetField(3).GetInt();
		}

		public TD.ITDStruct Create() {
		    return new Mail();
		}
	}
}
