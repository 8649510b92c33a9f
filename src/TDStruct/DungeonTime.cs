/** @file DungeonTime.cs
* @note 自动生成，请不要修改
*/

using TD;

namespace TDStruct
{
	/// <summary>
	/// Holds one row of two int columns. Column 0 is stored as m_type_id rather than an id field.
	/// </summary>
	public class DungeonTime: ITDStruct
	{
		private int m_type_id;
		public int Type_id
		{
			get { return m_type_id; }
		}

		private int m_daily_recovery_count;
		public int Daily_recovery_count
		{
			get { return m_daily_recovery_count; }
		}


		/// <summary>
		/// Reads columns 0 and 1 with GetInt.
		/// </summary>
		public void Init(Row row)
		{
			m_type_id = row.GetField(0).GetInt();
			m_daily_recovery_count = row.GetField(1).GetInt();
		}


		public ITDStruct Create()
		{
			return new DungeonTime();
		}

	}


}//namespace TDStruct
