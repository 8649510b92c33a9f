/** @file DrawConsume.cs
* @note 自动生成，请不要修改
*/

using TD;

namespace TDStruct
{
	/// <summary>
	/// Holds one row of five int columns (0 to 4), in declaration order.
	/// </summary>
	public class DrawConsume: ITDStruct
	{
		private int m_pool_id;
		public int Pool_id
		{
			get { return m_pool_id; }
		}

		private int m_cost_type;
		public int Cost_type
		{
			get { return m_cost_type; }
		}

		private int m_cost_num;
		public int Cost_num
		{
			get { return m_cost_num; }
		}

		/// <summary>
		/// Columns 3 and 4 form a second pair shaped like columns 1 and 2: a type followed by a
		/// number. Each pair is read independently.
		/// </summary>
		private int m_cost_type_1;
		public int Cost_type_1
		{
			get { return m_cost_type_1; }
		}

		private int m_cost_num_1;
		public int Cost_num_1
		{
			get { return m_cost_num_1; }
		}


		/// <summary>
		/// Reads columns 0 to 4 with GetInt, in field order.
		/// </summary>
		public void Init(Row row)
		{
			m_pool_id = row.GetField(0).GetInt();
			m_cost_type = row.GetField(1).GetInt();
			m_cost_num = row.GetField(2).GetInt();
			m_cost_type_1 = row.GetField(3).GetInt();
			m_cost_num_1 = row.GetField(4).GetInt();
		}


		/// <summary>
		/// Returns a new DrawConsume with all fields at 0.
		/// </summary>
		public ITDStruct Create()
		{
			return new DrawConsume();
		}

	}


}//namespace TDStruct
