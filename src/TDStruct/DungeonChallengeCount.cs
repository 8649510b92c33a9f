/** @file DungeonChallengeCount.cs
* @note 自动生成，请不要修改
*/

using TD;

namespace TDStruct
{
	/// <summary>
	/// Holds one row of five int columns (0 to 4) in declaration order.
	/// </summary>
	public class DungeonChallengeCount: ITDStruct
	{
		private int m_id;
		public int Id
		{
			get { return m_id; }
		}

		private int m_type_id;
		public int Type_id
		{
			get { return m_type_id; }
		}

		private int m_buy_count;
		public int Buy_count
		{
			get { return m_buy_count; }
		}

		private int m_cost;
		public int Cost
		{
			get { return m_cost; }
		}

		private int m_recovery_count;
		public int Recovery_count
		{
			get { return m_recovery_count; }
		}


		/// <summary>
		/// Reads columns 0 to 4 with GetInt, in field order. Calling it again replaces every value.
		/// </summary>
		public void Init(Row row)
		{
			m_id = row.GetField(0).GetInt();
			m_type_id = row.GetField(1).GetInt();
			m_buy_count = row.GetField(2).GetInt();
			m_cost = row.GetField(3).GetInt();
			m_recovery_count = row.GetField(4).GetInt();
		}


		/// <summary>
		/// Returns a new DungeonChallengeCount with all fields at 0.
		/// </summary>
		public ITDStruct Create()
		{
			return new DungeonChallengeCount();
		}

	}


}//namespace TDStruct
