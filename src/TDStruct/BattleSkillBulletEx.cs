/*
 * Holds one row of bullet settings: Init copies 21 columns, indices 0 to 20, into private fields,
 * and the read-only properties return them. Create yields a fresh instance that holds default
 * values until Init is given a row. The birth and drop offsets arrive as raw strings, and the type
 * selectors are plain ints whose allowed values appear only in the field comments, not in any
 * check.
 */
namespace TDStruct{
	/// <summary>
	/// Battle skill bullet ex.
	/// </summary>
	public class BattleSkillBulletEx : TD.ITDStruct
	{
		/// <summary>
		/// 唯一Id
		/// </summary>
		private int m_id;
		/// <summary>
		/// 描述
		/// </summary>
		private string m_desc;
		/// <summary>
		/// 飞行AB
		/// </summary>
		private string m_fly_ab;
		/// <summary>
		/// 飞行预制体
		/// </summary>
		private string m_fly_prefab;
		/// <summary>
		/// 飞行速度
		/// </summary>
		private int m_fly_speed;
		/// <summary>
		/// 特效原始长度
		/// </summary>
		private float m_org_length;
		/// <summary>
		/// 是否拉伸到目标
		/// </summary>
		private int m_is_stretch_to_location;
		/// <summary>
		/// 是否是方向到位置y
		/// </summary>
		private int m_is_location_y;
		/// <summary>
		/// 朝向position
		/// </summary>
		private int m_face_location;
		/// <summary>
		/// 特效飞行动画延时
		/// </summary>
		private int m_fly_anim_delay;
		/// <summary>
		/// 飞行移动延时
		/// </summary>
		private int m_fly_move_delay;
		/// <summary>
		/// 飞行销毁延时
		/// </summary>
		private int m_fly_destroy_delay;
		/// <summary>
		/// 飞行是否等待飞行结束完成后在执行下一步
		/// </summary>
		private int m_is_wait_fly_complete;
		/// <summary>
		/// 爆炸延时
		/// </summary>
		private int m_fly_explore_delay;
		/// <summary>
		/// 飞行爆炸Ab
		/// </summary>
		private string m_fly_explore_ab;
		/// <summary>
		/// 特效爆炸持续时间
		/// </summary>
		private int m_fly_explore_duration;
		/// <summary>
		/// 飞行出生位置1 角色挂点位置，2 角色位置+Offset，3用战场位置+Offset
		/// </summary>
		private int m_fly_birth_type;
		/// <summary>
		/// 飞行出生位置偏移
		/// </summary>
		private string m_fly_birth_offset;
		/// <summary>
		/// 飞行出生双方角色求你个动作是否一样播放
		/// </summary>
		private int m_fly_amin_bp;
		/// <summary>
		/// 飞行投放位置 1指定目标角色的位置加上偏移位置，2 战斗谈方位置加上偏移，3 向前 4向后
		/// </summary>
		private int m_fly_drop_type;
		/// <summary>
		/// 飞行投放位置偏移
		/// </summary>
		private string m_fly_drop_offset;
		
		public BattleSkillBulletEx(){}
		 
		public int Id
		{
			get { return m_id; }
		}
		 
		public string Desc
		{
			get { return m_desc; }
		}
		 
		public string Fly_ab
		{
			get { return m_fly_ab; }
		}
		 
		public string Fly_prefab
		{
			get { return m_fly_prefab; }
		}
		 
		public int Fly_speed
		{
			get { return m_fly_speed; }
		}
		 
		/// <summary>
		/// The only float in the row, read from column 5 with GetFloat.
		/// </summary>
		public float Org_length
		{
			get { return m_org_length; }
		}
		 
		/// <summary>
		/// Is_stretch_to_location, Is_location_y, Face_location and Is_wait_fly_complete are ints
		/// rather than bools, so any value in the table is kept as given.
		/// </summary>
		public int Is_stretch_to_location
		{
			get { return m_is_stretch_to_location; }
		}
		 
		public int Is_location_y
		{
			get { return m_is_location_y; }
		}
		 
		public int Face_location
		{
			get { return m_face_location; }
		}
		 
		public int Fly_anim_delay
		{
			get { return m_fly_anim_delay; }
		}
		 
		public int Fly_move_delay
		{
			get { return m_fly_move_delay; }
		}
		 
		public int Fly_destroy_delay
		{
			get { return m_fly_destroy_delay; }
		}
		 
		public int Is_wait_fly_complete
		{
			get { return m_is_wait_fly_complete; }
		}
		 
		public int Fly_explore_delay
		{
			get { return m_fly_explore_delay; }
		}
		 
		public string Fly_explore_ab
		{
			get { return m_fly_explore_ab; }
		}
		 
		public int Fly_explore_duration
		{
			get { return m_fly_explore_duration; }
		}
		 
		/// <summary>
		/// Returns column 16 unchanged; a value outside the three cases listed on the field is not
		/// rejected here.
		/// </summary>
		public int Fly_birth_type
		{
			get { return m_fly_birth_type; }
		}
		 
		public string Fly_birth_offset
		{
			get { return m_fly_birth_offset; }
		}
		 
		public int Fly_amin_bp
		{
			get { return m_fly_amin_bp; }
		}
		 
		public int Fly_drop_type
		{
			get { return m_fly_drop_type; }
		}
		 
		public string Fly_drop_offset
		{
			get { return m_fly_drop_offset; }
		}
		
		/// <summary>
		/// Indices are fixed and contiguous from 0, so the table layout and this method must change
		/// together. Column 1 is desc, because this row has no name column.
		/// </summary>
		public void Init(TD.Row row)
		{
			m_id = row.GetField(0).GetInt();
			m_desc = row.GetField(1).GetString();
			m_fly_ab = row.GetField(2).GetString();
			m_fly_prefab = row.GetField(3).GetString();
			m_fly_speed = row.GetField(4).GetInt();
			m_org_length = row.GetField(5).GetFloat();
			m_is_stretch_to_location = row.GetField(6).GetInt();
			m_is_location_y = row.GetField(7).GetInt();
			m_face_location = row.GetField(8).GetInt();
			// Columns 9 to 11 are the anim, move and destroy delays, column 12 is the wait value
			// and column 13 is the explore delay, all read as ints.
			m_fly_anim_delay = row.GetField(9).GetInt();
			m_fly_move_delay = row.GetField(10).GetInt();
			m_fly_destroy_delay = row.GetField(11).GetInt();
			m_is_wait_fly_complete = row.GetField(12).GetInt();
			m_fly_explore_delay = row.GetField(13).GetInt();
			m_fly_explore_ab = row.GetField(14).GetString();
			m_fly_explore_duration = row.GetField(15).GetInt();
			m_fly_birth_type = row.GetField(16).GetInt();
			// Column 17 keeps the birth offset as text; it is not split into coordinates here.
			m_fly_birth_offset = row.GetField(17).GetString();
			m_fly_amin_bp = row.GetField(18).GetInt();
			// Column 19 is the drop type as an int, followed by its offset as text in column 20,
			// the last column read.
			m_fly_drop_type = row.GetField(19).GetInt();
			m_fly_drop_offset = row.GetField(20).GetString();
		}
		
		public TD.ITDStruct Create()
		{
			return new BattleSkillBulletEx();
		}
	}
}
