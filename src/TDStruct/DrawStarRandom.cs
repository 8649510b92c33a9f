/** @file DrawStarRandom.cs
* @note 自动生成，请不要修改
*/

using TD;

namespace TDStruct
{
	/// <summary>
	/// Holds a single int taken from column 0 of a row, stored as m_star.
	/// </summary>
	public class DrawStarRandom: ITDStruct
	{
		private int m_star;
		public int Star
		{
			get { return m_star; }
		}


		/// <summary>
		/// Reads only column 0. Any further cells are ignored.
		/// </summary>
		public void Init(Row row)
		{
			m_star = row.GetField(0).GetInt();
		}


		public ITDStruct Create()
		{
			return new DrawStarRandom();
		}

	}


}//namespace TDStruct
