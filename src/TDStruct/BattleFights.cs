/*
 * Holds one row of fight setup: Init reads eight columns, 0 to 7, into fields, and the read-only
 * properties return them. Create yields a new instance that stays at default values until Init
 * runs.
 */
namespace TDStruct{
	/// <summary>
	/// Battle fights.
	/// </summary>
	public class BattleFights : TD.ITDStruct
	{
		/// <summary>
		/// 编号
		/// </summary>
		private int m_id;
		/// <summary>
		/// 名称
		/// </summary>
		private string m_name;
		/// <summary>
		/// 场景配置ID
		/// </summary>
		private int m_scene_cfg_id;
		/// <summary>
		/// 最大回合数
		/// </summary>
		private int m_max_rounds;
		/// <summary>
		/// 对战角色组1
		/// </summary>
		private int[] m_actor_left_ids;
		/// <summary>
		/// 对战角色组2
		/// </summary>
		private string m_actor_right_ids;
		/// <summary>
		/// 奖励ID
		/// </summary>
		private int m_reward_id;
		/// <summary>
		/// 战斗继续批处理
		/// </summary>
		private string m_continue_batch;
		
		public BattleFights(){}
		 
		public int Id
		{
			get { return m_id; }
		}
		 
		public string Name
		{
			get { return m_name; }
		}
		 
		public int Scene_cfg_id
		{
			get { return m_scene_cfg_id; }
		}
		 
		public int Max_rounds
		{
			get { return m_max_rounds; }
		}
		 
		/// <summary>
		/// Returns the stored int array from column 4 directly, so callers share it with this
		/// object.
		/// </summary>
		public int[] Actor_left_ids
		{
			get { return m_actor_left_ids; }
		}
		 
		/// <summary>
		/// Unlike the left group, the right group is kept as the unparsed string read from column
		/// 5.
		/// </summary>
		public string Actor_right_ids
		{
			get { return m_actor_right_ids; }
		}
		 
		public int Reward_id
		{
			get { return m_reward_id; }
		}
		 
		public string Continue_batch
		{
			get { return m_continue_batch; }
		}
		
		public void Init(TD.Row row)
		{
			m_id = row.GetField(0).GetInt();
			m_name = row.GetField(1).GetString();
			m_scene_cfg_id = row.GetField(2).GetInt();
			m_max_rounds = row.GetField(3).GetInt();
			// Column 4 is read with GetIntArr and column 5 with GetString, so the two actor groups
			// arrive in different forms, and changing one reader does not affect the other.
			m_actor_left_ids = row.GetField(4).GetIntArr();
			m_actor_right_ids = row.GetField(5).GetString();
			m_reward_id = row.GetField(6).GetInt();
			m_continue_batch = row.GetField(7).GetString();
		}
		
		public TD.ITDStruct Create()
		{
			return new BattleFights();
		}
	}
}
