/** @file BattleSuperSkillEx.cs
* @note 自动生成，请不要修改
*/

using TD;

namespace TDStruct
{
	/// <summary>
	/// Holds one row of a seven-column table (columns 0 to 6) in field declaration order. Only Init
	/// assigns the fields.
	/// </summary>
	public class BattleSuperSkillEx: ITDStruct
	{
		private int m_id;
		public int Id
		{
			get { return m_id; }
		}

		private string m_name;
		public string Name
		{
			get { return m_name; }
		}

		private int m_showtime;
		public int Showtime
		{
			get { return m_showtime; }
		}

		private int m_hide_ui_delay;
		public int Hide_ui_delay
		{
			get { return m_hide_ui_delay; }
		}

		private int m_hide_ui_duration;
		public int Hide_ui_duration
		{
			get { return m_hide_ui_duration; }
		}

		private string m_scene1;
		public string Scene1
		{
			get { return m_scene1; }
		}

		private string m_scene2;
		public string Scene2
		{
			get { return m_scene2; }
		}


		/// <summary>
		/// Maps GetField(0) to m_id through GetField(6) to m_scene2. The three int fields use
		/// GetInt and the four string fields use GetString, so the column order must match this
		/// list.
		/// </summary>
		public void Init(Row row)
		{
			m_id = row.GetField(0).GetInt();
			m_name = row.GetField(1).GetString();
			m_showtime = row.GetField(2).GetInt();
			m_hide_ui_delay = row.GetField(3).GetInt();
			m_hide_ui_duration = row.GetField(4).GetInt();
			m_scene1 = row.GetField(5).GetString();
			m_scene2 = row.GetField(6).GetString();
		}


		/// <summary>
		/// Returns a new, empty BattleSuperSkillEx whose strings are null and ints are 0 until Init
		/// runs on it.
		/// </summary>
		public ITDStruct Create()
		{
			return new BattleSuperSkillEx();
		}

	}


}//namespace TDStruct
