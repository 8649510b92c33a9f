/** @file EnergyBuy.cs
* @note 自动生成，请不要修改
*/

using TD;

namespace TDStruct
{
	/// <summary>
	/// Holds one row of three int columns. Column 0 is stored as m_count rather than an id field.
	/// </summary>
	public class EnergyBuy: ITDStruct
	{
		private int m_count;
		public int Count
		{
			get { return m_count; }
		}

		private int m_cost;
		public int Cost
		{
			get { return m_cost; }
		}

		private int m_energy;
		public int Energy
		{
			get { return m_energy; }
		}


		/// <summary>
		/// Reads columns 0 to 2 with GetInt, in field order.
		/// </summary>
		public void Init(Row row)
		{
			m_count = row.GetField(0).GetInt();
			m_cost = row.GetField(1).GetInt();
			m_energy = row.GetField(2).GetInt();
		}


		/// <summary>
		/// Returns a new EnergyBuy with all fields at 0.
		/// </summary>
		public ITDStruct Create()
		{
			return new EnergyBuy();
		}

	}


}//namespace TDStruct
