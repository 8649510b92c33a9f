/** @file ComposeTrump.cs
* @note 自动生成，请不要修改
*/

using TD;

namespace TDStruct
{
	/// <summary>
	/// Holds a single value taken from column 0 of a row.
	/// </summary>
	public class ComposeTrump: ITDStruct
	{
		private int m_goods_id;
		public int Goods_id
		{
			get { return m_goods_id; }
		}


		/// <summary>
		/// Reads only column 0. Any other cells in the row are never read.
		/// </summary>
		public void Init(Row row)
		{
			m_goods_id = row.GetField(0).GetInt();
		}


		public ITDStruct Create()
		{
			return new ComposeTrump();
		}

	}


}//namespace TDStruct
