/*
 * Holds one item row of twenty-one columns, mixing integers and strings, all read by fixed index
 * in Init. The properties are read-only views of the private fields, so after Init the instance
 * acts as an unchanging record unless Init is called again. Create returns a new empty Goods,
 * which lets any existing instance produce more records for this table.
 */
namespace TDStruct {
	public class Goods : TD.ITDStruct {

		/// <summary>
		/// 物品ID
		/// </summary>
		private int m_goods_id;

		/// <summary>
		/// 物品名称
		/// </summary>
		private string m_goods_name;

		/// <summary>
		/// 详情
		/// </summary>
		private string m_detail;

		/// <summary>
		/// 物品图标
		/// </summary>
		private string m_icon;

		/// <summary>
		/// 物品类型
		/// </summary>
		private int m_type;

		/// <summary>
		/// 子类型
		/// </summary>
		private int m_subtype;

		/// <summary>
		/// 品质
		/// </summary>
		private int m_quaily;

		/// <summary>
		/// 星级
		/// </summary>
		private int m_star;

		/// <summary>
		/// 叠加上限
		/// </summary>
		private int m_max_overlap;

		/// <summary>
		/// 出售
		/// </summary>
		private int m_sell;

		/// <summary>
		/// 使用描述
		/// </summary>
		private string m_use_des;

		/// <summary>
		/// 使用
		/// </summary>
		private int m_use;

		/// <summary>
		/// 外形预置
		/// </summary>
		private string m_skin;

		/// <summary>
		/// 装备ID
		/// </summary>
		private int m_suit_id;

		/// <summary>
		/// 部位
		/// </summary>
		private int m_part;

		/// <summary>
		/// 吞噬经验
		/// </summary>
		private int m_swallow_exp;

		/// <summary>
		/// 主属性LV1ID
		/// </summary>
		private int m_main_attr_template_id;

		/// <summary>
		/// 随机副属性
		/// </summary>
		private string m_rand_vice_attr_num;

		/// <summary>
		/// 成长属性ID
		/// </summary>
		private int m_grow_attr_template_id;

		/// <summary>
		/// 物品整数值
		/// </summary>
		private int m_reward_id;

		/// <summary>
		/// 背包排序
		/// </summary>
		private int m_sort_id;

		/// <summary>
		/// The parameterless constructor leaves strings null and integers zero, so nothing holds
		/// row data until Init has read a row.
		/// </summary>
		public Goods() {}
		public int Goods_id { get {return m_goods_id;} }
		public string Goods_name { get {return m_goods_name;} }
		public string Detail { get {return m_detail;} }
		public string Icon { get {return m_icon;} }
		public int Type { get {return m_type;} }
		public int Subtype { get {return m_subtype;} }
		public int Quaily { get {return m_quaily;} }
		public int Star { get {return m_star;} }
		public int Max_overlap { get {return m_max_overlap;} }
		public int Sell { get {return m_sell;} }
		public string Use_des { get {return m_use_des;} }
		public int Use { get {return m_use;} }
		public string Skin { get {return m_skin;} }
		public int Suit_id { get {return m_suit_id;} }
		public int Part { get {return m_part;} }
		public int Swallow_exp { get {return m_swallow_exp;} }
		public int Main_attr_template_id { get {return m_main_attr_template_id;} }
		/// <summary>
		/// Despite the name, this value is kept as the raw string from column 17, so any splitting
		/// or number parsing has to happen in the caller.
		/// </summary>
		public string Rand_vice_attr_num { get {return m_rand_vice_attr_num;} }
		public int Grow_attr_template_id { get {return m_grow_attr_template_id;} }
		public int Reward_id { get {return m_reward_id;} }
		public int Sort_id { get {return m_sort_id;} }

		/// <summary>
		/// Columns are read strictly by position: 0 is an integer, 1 to 3 are text, and the rest
		/// switch between integer and string columns exactly as the GetInt or GetString call on
		/// each line says. Changing a column's type or place in the table means changing the
		/// matching call and index here.
		/// </summary>
		public void Init(TD.Row row) {
			m_goods_id = row.GetField(0).GetInt();
			m_goods_name = row.GetField(1).GetString();
			m_detail = row.GetField(2).GetString();
			m_icon = row.GetField(3).GetString();
			m_type = row.GetField(4).GetInt();
			m_subtype = row.GetField(5).GetInt();
			m_quaily = row.GetField(6).GetInt();
			m_star = row.GetField(7).GetInt();
			m_max_overlap = row.GetField(8).GetInt();
			m_sell = row.GetField(9).GetInt();
			m_use_des = row.GetField(10).GetString();
			// Column 11 is read as an integer while the column just before it is read as a string,
			// and each is stored in its own field.
			m_use = row.GetField(11).GetInt();
			m_skin = row.GetField(12).GetString();
			m_suit_id = row.GetField(13).GetInt();
			m_part = row.GetField(14).GetInt();
			m_swallow_exp = row.GetField(15).GetInt();
			m_main_attr_template_id = row.GetField(16).GetInt();
			m_rand_vice_attr_num = row.GetField(17).GetString();
			m_grow_attr_template_id = row.GetField(18).GetInt();
			m_reward_id = row.GetField(19).GetInt();
			m_sort_id = row.GetField(20).GetInt();
		}

		public TD.ITDStruct Create() {
		    return new Goods();
		}
	}
}
