/** @file DailyTaskActiveReward.cs
* @note 自动生成，请不要修改
*/

using TD;

namespace TDStruct
{
	/// <summary>
	/// Holds one row of a five-column table (columns 0 to 4): three ints followed by two strings.
	/// </summary>
	public class DailyTaskActiveReward: ITDStruct
	{
		private int m_id;
		public int Id
		{
			get { return m_id; }
		}

		private int m_need_active;
		public int Need_active
		{
			get { return m_need_active; }
		}

		private int m_reward_id;
		public int Reward_id
		{
			get { return m_reward_id; }
		}

		/// <summary>
		/// Columns 3 and 4 are both strings, read with GetString, and stored exactly as returned.
		/// </summary>
		private string m_open_box;
		public string Open_box
		{
			get { return m_open_box; }
		}

		private string m_close_box;
		public string Close_box
		{
			get { return m_close_box; }
		}


		/// <summary>
		/// Assigns columns 0 to 4 in declaration order. A second call overwrites every field.
		/// </summary>
		public void Init(Row row)
		{
			m_id = row.GetField(0).GetInt();
			m_need_active = row.GetField(1).GetInt();
			m_reward_id = row.GetField(2).GetInt();
			m_open_box = row.GetField(3).GetString();
			m_close_box = row.GetField(4).GetString();
		}


		/// <summary>
		/// Returns a new DailyTaskActiveReward with default fields.
		/// </summary>
		public ITDStruct Create()
		{
			return new DailyTaskActiveReward();
		}

	}


}//namespace TDStruct
