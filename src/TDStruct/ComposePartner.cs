/** @file ComposePartner.cs
* @note 自动生成，请不要修改
*/

using TD;

namespace TDStruct
{
	/// <summary>
	/// Holds one row of a ten-column table (columns 0 to 9) in declaration order. Only Init writes
	/// the fields, and array getters return the stored arrays directly.
	/// </summary>
	public class ComposePartner: ITDStruct
	{
		private int m_goods_id;
		public int Goods_id
		{
			get { return m_goods_id; }
		}

		/// <summary>
		/// Columns 1, 2 and 3 each fill their own int array through a separate GetIntArr call.
		/// Nothing here ties their lengths together, so code that pairs the three arrays by index
		/// must check each length.
		/// </summary>
		private int[] m_partner_list;
		public int[] Partner_list
		{
			get { return m_partner_list; }
		}

		private int[] m_star_list;
		public int[] Star_list
		{
			get { return m_star_list; }
		}

		private int[] m_core_list;
		public int[] Core_list
		{
			get { return m_core_list; }
		}

		private int m_lingshi;
		public int Lingshi
		{
			get { return m_lingshi; }
		}

		private int m_reward_partner_id;
		public int Reward_partner_id
		{
			get { return m_reward_partner_id; }
		}

		private int m_reward_star;
		public int Reward_star
		{
			get { return m_reward_star; }
		}

		private int m_reward_lv;
		public int Reward_lv
		{
			get { return m_reward_lv; }
		}

		private int m_sort_id;
		public int Sort_id
		{
			get { return m_sort_id; }
		}

		private int m_is_show;
		public int Is_show
		{
			get { return m_is_show; }
		}


		/// <summary>
		/// Reads an int, three int arrays, then six ints, from columns 0 to 9. Any shift in the
		/// table's column order requires the same shift here.
		/// </summary>
		public void Init(Row row)
		{
			m_goods_id = row.GetField(0).GetInt();
			m_partner_list = row.GetField(1).GetIntArr();
			m_star_list = row.GetField(2).GetIntArr();
			m_core_list = row.GetField(3).GetIntArr();
			m_lingshi = row.GetField(4).GetInt();
			m_reward_partner_id = row.GetField(5).GetInt();
			m_reward_star = row.GetField(6).GetInt();
			m_reward_lv = row.GetField(7).GetInt();
			m_sort_id = row.GetField(8).GetInt();
			m_is_show = row.GetField(9).GetInt();
		}


		/// <summary>
		/// Returns a new ComposePartner with default fields until Init runs.
		/// </summary>
		public ITDStruct Create()
		{
			return new ComposePartner();
		}

	}


}//namespace TDStruct
