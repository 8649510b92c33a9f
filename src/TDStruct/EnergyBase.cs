/** @file EnergyBase.cs
* @note 自动生成，请不要修改
*/

using TD;

namespace TDStruct
{
	/// <summary>
	/// Holds one row of four int columns (0 to 3) in declaration order.
	/// </summary>
	public class EnergyBase: ITDStruct
	{
		private int m_id;
		public int Id
		{
			get { return m_id; }
		}

		private int m_max_energy;
		public int Max_energy
		{
			get { return m_max_energy; }
		}

		private int m_recovery_time;
		public int Recovery_time
		{
			get { return m_recovery_time; }
		}

		private int m_recovery_num;
		public int Recovery_num
		{
			get { return m_recovery_num; }
		}


		/// <summary>
		/// Reads columns 0 to 3 with GetInt. A second call overwrites all four fields.
		/// </summary>
		public void Init(Row row)
		{
			m_id = row.GetField(0).GetInt();
			m_max_energy = row.GetField(1).GetInt();
			m_recovery_time = row.GetField(2).GetInt();
			m_recovery_num = row.GetField(3).GetInt();
		}


		/// <summary>
		/// Returns a new EnergyBase with all fields at 0.
		/// </summary>
		public ITDStruct Create()
		{
			return new EnergyBase();
		}

	}


}//namespace TDStruct
