/** @file DrawDarkBoxTimes.cs
* @note 自动生成，请不要修改
*/

using TD;

namespace TDStruct
{
	/// <summary>
	/// Holds a single int taken from column 0 of a row.
	/// </summary>
	public class DrawDarkBoxTimes: ITDStruct
	{
		private int m_id;
		public int Id
		{
			get { return m_id; }
		}


		/// <summary>
		/// Reads only column 0. Any further cells are ignored.
		/// </summary>
		public void Init(Row row)
		{
			m_id = row.GetField(0).GetInt();
		}


		public ITDStruct Create()
		{
			return new DrawDarkBoxTimes();
		}

	}


}//namespace TDStruct
