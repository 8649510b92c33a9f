/*
 * Holds one row of camera settings: Init copies ten columns, indices 0 to 9, into private fields,
 * and the read-only properties return them. Create supplies a new uninitialised instance for Init
 * to fill.
 */
namespace TDStruct{
	/// <summary>
	/// Battle camera.
	/// </summary>
	public class BattleCamera : TD.ITDStruct
	{
		/// <summary>
		/// 唯一Id
		/// </summary>
		private int m_id;
		/// <summary>
		/// 相机名称
		/// </summary>
		private string m_name;
		/// <summary>
		/// 相机描述
		/// </summary>
		private string m_desc;
		/// <summary>
		/// 拉近偏移值
		/// </summary>
		private string m_zooin_offset;
		/// <summary>
		/// 拉近缩放比
		/// </summary>
		private float m_zooin_scale;
		/// <summary>
		/// 拉近延时
		/// </summary>
		private int m_zooin_delay;
		/// <summary>
		/// 拉近时间
		/// </summary>
		private int m_zooin_duration;
		/// <summary>
		/// 拉远延时
		/// </summary>
		private int m_zooout_delay;
		/// <summary>
		/// 拉远时间
		/// </summary>
		private int m_zooout_duration;
		/// <summary>
		/// 技能目标类型
		/// </summary>
		private int m_target_type;
		
		public BattleCamera(){}
		 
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
		 
		/// <summary>
		/// The offset is exposed as the raw string from column 3 and is not parsed into numbers
		/// here.
		/// </summary>
		public string Zooin_offset
		{
			get { return m_zooin_offset; }
		}
		 
		public float Zooin_scale
		{
			get { return m_zooin_scale; }
		}
		 
		public int Zooin_delay
		{
			get { return m_zooin_delay; }
		}
		 
		public int Zooin_duration
		{
			get { return m_zooin_duration; }
		}
		 
		public int Zooout_delay
		{
			get { return m_zooout_delay; }
		}
		 
		public int Zooout_duration
		{
			get { return m_zooout_duration; }
		}
		 
		public int Target_type
		{
			get { return m_target_type; }
		}
		
		/// <summary>
		/// Columns are read in a fixed order, so the table layout and these indices must change
		/// together. Column 4 is the only float and is read with GetFloat; the delay and duration
		/// columns 5 to 8 are ints.
		/// </summary>
		public void Init(TD.Row row)
		{
			m_id = row.GetField(0).GetInt();
			m_name = row.GetField(1).GetString();
			m_desc = row.GetField(2).GetString();
			m_zooin_offset = row.GetField(3).GetString();
			m_zooin_scale = row.GetField(4).GetFloat();
			m_zooin_delay = row.GetField(5).GetInt();
			m_zooin_duration = row.GetField(6).GetInt();
			m_zooout_delay = row.GetField(7).GetInt();
			m_zooout_duration = row.GetField(8).GetInt();
			// Column 9 is stored as a raw int, with no mapping to any named set of values.
			m_target_type = row.GetField(9).GetInt();
		}
		
		public TD.ITDStruct Create()
		{
			return new BattleCamera();
		}
	}
}
