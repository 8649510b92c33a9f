/*
 * Holds one row of actor data read from a table. Init copies 28 columns, indices 0 through 27,
 * into private fields in fixed column order, and the read-only properties return those values
 * unchanged. Create acts as a factory that returns a new, uninitialised instance, so an object
 * holds data only after Init has run on it.
 */
namespace TDStruct{
	/// <summary>
	/// Battle actor.
	/// </summary>
	public class BattleActor : TD.ITDStruct
	{
		/// <summary>
		/// 编号
		/// </summary>
		private int m_id;
		/// <summary>
		/// 角色名称
		/// </summary>
		private string m_name;
		/// <summary>
		/// 描述
		/// </summary>
		private string m_desc;
		/// <summary>
		/// 类型
		/// </summary>
		private int m_actor_type;
		/// <summary>
		/// 头像
		/// </summary>
		private string m_icon;
		/// <summary>
		/// Ab
		/// </summary>
		private string m_ab;
		/// <summary>
		/// 模型
		/// </summary>
		private string m_model;
		/// <summary>
		/// Sca
		/// </summary>
		private float m_scale;
		/// <summary>
		/// 偏移
		/// </summary>
		private float[] m_front_offset;
		/// <summary>
		/// 死亡动画
		/// </summary>
		private string m_anim_after_die;
		/// <summary>
		/// 站立动画
		/// </summary>
		private string m_anim_idle;
		/// <summary>
		/// 站立动画1
		/// </summary>
		private string m_anim_idle1;
		/// <summary>
		/// 站立动画2
		/// </summary>
		private string m_anim_idle2;
		/// <summary>
		/// 胜利动画
		/// </summary>
		private string m_anim_win;
		/// <summary>
		/// 出场动画
		/// </summary>
		private string m_join_anim;
		/// <summary>
		/// 出场特效
		/// </summary>
		private string m_join_effect;
		/// <summary>
		/// 出场特效延时
		/// </summary>
		private int m_join_effect_delay;
		/// <summary>
		/// 出场特效挂点
		/// </summary>
		private int m_join_effect_node;
		/// <summary>
		/// 出场特效持续时间
		/// </summary>
		private int m_join_effect_duration;
		/// <summary>
		/// 死亡动作1
		/// </summary>
		private string m_anim_die0;
		/// <summary>
		/// 死亡动作2
		/// </summary>
		private string m_anim_die1;
		/// <summary>
		/// 死亡动画3
		/// </summary>
		private string m_anim_die2;
		/// <summary>
		/// 死亡特效
		/// </summary>
		private string m_die_effect;
		/// <summary>
		/// 死亡特效延时
		/// </summary>
		private int m_die_effect_delay;
		/// <summary>
		/// 死亡音效
		/// </summary>
		private string m_die_audio;
		/// <summary>
		/// 速度
		/// </summary>
		private int m_speed;
		/// <summary>
		/// 攻击力
		/// </summary>
		private int m_atk;
		/// <summary>
		/// 生命
		/// </summary>
		private int m_hp;
		
		/// <summary>
		/// The constructor sets nothing, so until Init is called each int and float reads as 0 and
		/// each string or array reads as null.
		/// </summary>
		public BattleActor(){}
		 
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
		 
		public int Actor_type
		{
			get { return m_actor_type; }
		}
		 
		public string Icon
		{
			get { return m_icon; }
		}
		 
		public string Ab
		{
			get { return m_ab; }
		}
		 
		public string Model
		{
			get { return m_model; }
		}
		 
		public float Scale
		{
			get { return m_scale; }
		}
		 
		/// <summary>
		/// Returns the stored array reference itself, so a caller that writes into it changes what
		/// later readers of Front_offset see.
		/// </summary>
		public float[] Front_offset
		{
			get { return m_front_offset; }
		}
		 
		public string Anim_after_die
		{
			get { return m_anim_after_die; }
		}
		 
		public string Anim_idle
		{
			get { return m_anim_idle; }
		}
		 
		public string Anim_idle1
		{
			get { return m_anim_idle1; }
		}
		 
		public string Anim_idle2
		{
			get { return m_anim_idle2; }
		}
		 
		public string Anim_win
		{
			get { return m_anim_win; }
		}
		 
		public string Join_anim
		{
			get { return m_join_anim; }
		}
		 
		public string Join_effect
		{
			get { return m_join_effect; }
		}
		 
		public int Join_effect_delay
		{
			get { return m_join_effect_delay; }
		}
		 
		public int Join_effect_node
		{
			get { return m_join_effect_node; }
		}
		 
		public int Join_effect_duration
		{
			get { return m_join_effect_duration; }
		}
		 
		public string Anim_die0
		{
			get { return m_anim_die0; }
		}
		 
		public string Anim_die1
		{
			get { return m_anim_die1; }
		}
		 
		public string Anim_die2
		{
			get { return m_anim_die2; }
		}
		 
		public string Die_effect
		{
			get { return m_die_effect; }
		}
		 
		public int Die_effect_delay
		{
			get { return m_die_effect_delay; }
		}
		 
		public string Die_audio
		{
			get { return m_die_audio; }
		}
		 
		public int Speed
		{
			get { return m_speed; }
		}
		 
		public int Atk
		{
			get { return m_atk; }
		}
		 
		public int Hp
		{
			get { return m_hp; }
		}
		
		/// <summary>
		/// Each field comes from a fixed column index and is converted with the reader that matches
		/// its type (GetInt, GetString, GetFloat or GetFloatArr). The indices run from 0 to 27 with
		/// no gaps, so inserting or reordering a table column shifts every later field and must be
		/// mirrored here.
		/// </summary>
		public void Init(TD.Row row)
		{
			// Column 0 supplies Id, and nothing here checks it, so duplicate ids pass through as
			// read.
			m_id = row.GetField(0).GetInt();
			m_name = row.GetField(1).GetString();
			m_desc = row.GetField(2).GetString();
			m_actor_type = row.GetField(3).GetInt();
			m_icon = row.GetField(4).GetString();
			m_ab = row.GetField(5).GetString();
			m_model = row.GetField(6).GetString();
			// Column 7 is the only scalar float in this row; column 8 right after it is read as a
			// float array.
			m_scale = row.GetField(7).GetFloat();
			m_front_offset = row.GetField(8).GetFloatArr();
			// Columns 9 to 13 are five animation names, read as strings in this order: after-die,
			// idle, idle1, idle2, win.
			m_anim_after_die = row.GetField(9).GetString();
			m_anim_idle = row.GetField(10).GetString();
			m_anim_idle1 = row.GetField(11).GetString();
			m_anim_idle2 = row.GetField(12).GetString();
			m_anim_win = row.GetField(13).GetString();
			// Columns 14 to 18 describe the join sequence: the anim and effect names are strings,
			// then delay, node and duration are read as ints in that order.
			m_join_anim = row.GetField(14).GetString();
			m_join_effect = row.GetField(15).GetString();
			m_join_effect_delay = row.GetField(16).GetInt();
			m_join_effect_node = row.GetField(17).GetInt();
			m_join_effect_duration = row.GetField(18).GetInt();
			// Columns 19 to 21 fill the three die animations, and columns 22 to 24 give the die
			// effect name, its int delay and the die audio name.
			m_anim_die0 = row.GetField(19).GetString();
			m_anim_die1 = row.GetField(20).GetString();
			m_anim_die2 = row.GetField(21).GetString();
			m_die_effect = row.GetField(22).GetString();
			m_die_effect_delay = row.GetField(23).GetInt();
			m_die_audio = row.GetField(24).GetString();
			// The last three columns are plain ints: 25 speed, 26 atk and 27 hp. Init does no
			// validation, so zero or negative values are stored as given.
			m_speed = row.GetField(25).GetInt();
			m_atk = row.GetField(26).GetInt();
			m_hp = row.GetField(27).GetInt();
		}
		
		/// <summary>
		/// Returns a fresh BattleActor rather than this one, so a single instance can act as a
		/// prototype that produces empty objects for Init to fill.
		/// </summary>
		public TD.ITDStruct Create()
		{
			return new BattleActor();
		}
	}
}
