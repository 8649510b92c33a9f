/*
 * Holds one row of buff data: Init copies 25 columns, indices 0 to 24, into private fields, the
 * read-only properties return them unchanged, and Create returns a new empty instance for a later
 * Init. Flag-like values such as Show_icon, Cover_own and Clear_after_die are plain ints here;
 * nothing in this class maps them to booleans or checks their range.
 */
namespace TDStruct{
	/// <summary>
	/// Battle skill buff.
	/// </summary>
	public class BattleSkillBuff : TD.ITDStruct
	{
		/// <summary>
		/// 唯一Id
		/// </summary>
		private int m_id;
		/// <summary>
		/// buff名称
		/// </summary>
		private string m_name;
		/// <summary>
		/// Buff描述
		/// </summary>
		private string m_desc;
		/// <summary>
		/// 图标
		/// </summary>
		private string m_icon;
		/// <summary>
		/// 所属技能
		/// </summary>
		private int m_belong_skill;
		/// <summary>
		/// 显示图标的0不显示1显示
		/// </summary>
		private int m_show_icon;
		/// <summary>
		/// 大图标名
		/// </summary>
		private string m_big_icon;
		/// <summary>
		/// 基本效果
		/// </summary>
		private int m_basic_effect;
		/// <summary>
		/// BUFF概率
		/// </summary>
		private int m_buff_pro;
		/// <summary>
		/// BUFF数值
		/// </summary>
		private int[] m_buff_num;
		/// <summary>
		/// Buff附加ids
		/// </summary>
		private int[] m_buff_extra_ids;
		/// <summary>
		/// BUFF持续回合数
		/// </summary>
		private int m_buff_turns;
		/// <summary>
		/// 生效率(0 -- 1000)
		/// </summary>
		private int m_affect_pro;
		/// <summary>
		/// 覆盖自己的Buff
		/// </summary>
		private int m_cover_own;
		/// <summary>
		/// 何种属性不能添加该BUFF
		/// </summary>
		private int[] m_effect_buff_type;
		/// <summary>
		/// BUFF特效
		/// </summary>
		private string m_ex_ab;
		/// <summary>
		/// 特效延时
		/// </summary>
		private int m_ex_delay;
		/// <summary>
		/// 作用节点
		/// </summary>
		private int m_ex_node;
		/// <summary>
		/// 作用节点
		/// </summary>
		private int m_ex_floor;
		/// <summary>
		/// 死亡后消除特效
		/// </summary>
		private int m_clear_after_die;
		/// <summary>
		/// 最大叠加层次
		/// </summary>
		private int m_max_count;
		/// <summary>
		/// 作用类型
		/// </summary>
		private int m_affect_ex_type;
		/// <summary>
		/// 特效
		/// </summary>
		private string m_affect_ab;
		/// <summary>
		/// 额外特效
		/// </summary>
		private string m_extra_affect_ab;
		/// <summary>
		/// 作用节点
		/// </summary>
		private int m_affect_ab_node;
		
		public BattleSkillBuff(){}
		 
		public int Id
		{
			get { return m_id; }
		}
		 
		public string Name
		{
			get { return m_name; }
		}
		 
		public string Desc
		{
			get { return m_desc; }
		}
		 
		public string Icon
		{
			get { return m_icon; }
		}
		 
		public int Belong_skill
		{
			get { return m_belong_skill; }
		}
		 
		/// <summary>
		/// Any int from column 5 is returned as is; nothing here restricts it to the two cases
		/// named on the field.
		/// </summary>
		public int Show_icon
		{
			get { return m_show_icon; }
		}
		 
		public string Big_icon
		{
			get { return m_big_icon; }
		}
		 
		public int Basic_effect
		{
			get { return m_basic_effect; }
		}
		 
		public int Buff_pro
		{
			get { return m_buff_pro; }
		}
		 
		/// <summary>
		/// Buff_num, Buff_extra_ids and Effect_buff_type return the arrays stored by Init directly,
		/// so those arrays are shared with callers.
		/// </summary>
		public int[] Buff_num
		{
			get { return m_buff_num; }
		}
		 
		public int[] Buff_extra_ids
		{
			get { return m_buff_extra_ids; }
		}
		 
		public int Buff_turns
		{
			get { return m_buff_turns; }
		}
		 
		/// <summary>
		/// Returned unscaled; nothing here enforces the range named on the field, so any int in
		/// column 12 comes through.
		/// </summary>
		public int Affect_pro
		{
			get { return m_affect_pro; }
		}
		 
		public int Cover_own
		{
			get { return m_cover_own; }
		}
		 
		public int[] Effect_buff_type
		{
			get { return m_effect_buff_type; }
		}
		 
		public string Ex_ab
		{
			get { return m_ex_ab; }
		}
		 
		public int Ex_delay
		{
			get { return m_ex_delay; }
		}
		 
		public int Ex_node
		{
			get { return m_ex_node; }
		}
		 
		public int Ex_floor
		{
			get { return m_ex_floor; }
		}
		 
		public int Clear_after_die
		{
			get { return m_clear_after_die; }
		}
		 
		public int Max_count
		{
			get { return m_max_count; }
		}
		 
		public int Affect_ex_type
		{
			get { return m_affect_ex_type; }
		}
		 
		public string Affect_ab
		{
			get { return m_affect_ab; }
		}
		 
		public string Extra_affect_ab
		{
			get { return m_extra_affect_ab; }
		}
		 
		public int Affect_ab_node
		{
			get { return m_affect_ab_node; }
		}
		
		/// <summary>
		/// Column indices are fixed and contiguous, so adding or moving a table column requires
		/// updating each later index here. Ints use GetInt, text uses GetString, and the three list
		/// columns use GetIntArr.
		/// </summary>
		public void Init(TD.Row row)
		{
			m_id = row.GetField(0).GetInt();
			m_name = row.GetField(1).GetString();
			m_desc = row.GetField(2).GetString();
			m_icon = row.GetField(3).GetString();
			m_belong_skill = row.GetField(4).GetInt();
			m_show_icon = row.GetField(5).GetInt();
			m_big_icon = row.GetField(6).GetString();
			m_basic_effect = row.GetField(7).GetInt();
			m_buff_pro = row.GetField(8).GetInt();
			// Columns 9, 10 and 14 are the three array columns; all the other columns are scalars.
			m_buff_num = row.GetField(9).GetIntArr();
			m_buff_extra_ids = row.GetField(10).GetIntArr();
			m_buff_turns = row.GetField(11).GetInt();
			m_affect_pro = row.GetField(12).GetInt();
			m_cover_own = row.GetField(13).GetInt();
			m_effect_buff_type = row.GetField(14).GetIntArr();
			// Columns 15 to 19 set up the ex effect: a string name, then delay, node, floor and
			// the clear-after-die value as ints.
			m_ex_ab = row.GetField(15).GetString();
			m_ex_delay = row.GetField(16).GetInt();
			m_ex_node = row.GetField(17).GetInt();
			m_ex_floor = row.GetField(18).GetInt();
			m_clear_after_die = row.GetField(19).GetInt();
			// Max_count from column 20 is stored without a lower bound, so a 0 in the table
			// arrives as 0.
			m_max_count = row.GetField(20).GetInt();
			m_affect_ex_type = row.GetField(21).GetInt();
			// Columns 22 to 24 end the row: two effect names as strings, then the node as an int.
			m_affect_ab = row.GetField(22).GetString();
			m_extra_affect_ab = row.GetField(23).GetString();
			m_affect_ab_node = row.GetField(24).GetInt();
		}
		
		public TD.ITDStruct Create()
		{
			return new BattleSkillBuff();
		}
	}
}
