/*
 * Holds one row of skill effect data: Init reads six columns, 0 to 5, into fields exposed through
 * read-only properties, and Create returns a new empty instance for Init to fill.
 */
namespace TDStruct{
	/// <summary>
	/// Battle skill effect.
	/// </summary>
	public class BattleSkillEffect : TD.ITDStruct
	{
		/// <summary>
		/// 唯一Id
		/// </summary>
		private int m_id;
		/// <summary>
		/// 名称
		/// </summary>
		private string m_name;
		/// <summary>
		/// 描述
		/// </summary>
		private string m_desc;
		/// <summary>
		/// 基础效果
		/// </summary>
		private int m_basic_effect;
		/// <summary>
		/// 效果数值
		/// </summary>
		private int[] m_effect_num;
		/// <summary>
		/// 附加buff指向
		/// </summary>
		private int[] m_buff_extra_ids;
		
		public BattleSkillEffect(){}
		 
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
		 
		public int Basic_effect
		{
			get { return m_basic_effect; }
		}
		 
		/// <summary>
		/// Effect_num and Buff_extra_ids return the arrays stored by Init directly, so callers
		/// share them with this object.
		/// </summary>
		public int[] Effect_num
		{
			get { return m_effect_num; }
		}
		 
		public int[] Buff_extra_ids
		{
			get { return m_buff_extra_ids; }
		}
		
		public void Init(TD.Row row)
		{
			m_id = row.GetField(0).GetInt();
			m_name = row.GetField(1).GetString();
			m_desc = row.GetField(2).GetString();
			m_basic_effect = row.GetField(3).GetInt();
			// Columns 4 and 5 are both read with GetIntArr, while columns 0 to 3 are scalars.
			m_effect_num = row.GetField(4).GetIntArr();
			m_buff_extra_ids = row.GetField(5).GetIntArr();
		}
		
		public TD.ITDStruct Create()
		{
			return new BattleSkillEffect();
		}
	}
}
