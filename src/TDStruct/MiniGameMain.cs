/*
 * Holds one row of seven columns: a short id, four integers at columns 1 to 4, a string at 5 and a
 * float at 6, each read by its typed getter in Init. Create returns a fresh instance with zero and
 * null values.
 */
namespace TDStruct {
	public class MiniGameMain : TD.ITDStruct {

		/// <summary>
		/// 小游戏Id
		/// </summary>
		private short m_Id;

		/// <summary>
		/// 小游戏总持续时长 秒
		/// </summary>
		private int m_TimeSec;

		/// <summary>
		/// 关卡模式
		/// </summary>
		private int m_ModeId;

		/// <summary>
		/// 成功配置id
		/// </summary>
		private int m_WinCfg;

		/// <summary>
		/// 对应模式的的关卡配置Id
		/// </summary>
		private int m_ModeLevelCfgId;

		/// <summary>
		/// 场景预制体
		/// </summary>
		private string m_ScenePrefab;

		/// <summary>
		/// 主角在X轴的移动速度
		/// </summary>
		private float m_PlayerSpeed;

		public MiniGameMain() {}
		public short Id { get {return m_Id;} }
		public int TimeSec { get {return m_TimeSec;} }
		public int ModeId { get {return m_ModeId;} }
		public int WinCfg { get {return m_WinCfg;} }
		public int ModeLevelCfgId { get {return m_ModeLevelCfgId;} }
		public string ScenePrefab { get {return m_ScenePrefab;} }
		public float PlayerSpeed { get {return m_PlayerSpeed;} }

		/// <summary>
		/// The id is read as a short through GetShort, while the other id-like values at columns 3
		/// and 4 are read as full integers.
		/// </summary>
		public void Init(TD.Row row) {
			m_Id = row.GetField(0).GetShort();
			m_TimeSec = row.GetField(1).GetInt();
			m_ModeId = row.GetField(2).GetInt();
			m_WinCfg = row.GetField(3).GetInt();
			m_ModeLevelCfgId = row.GetField(4).GetInt();
			m_ScenePrefab = row.GetField(5).GetString();
			m_PlayerSpeed = row.GetField(6).GetFloat();
		}

		public TD.ITDStruct Create() {
		    return new MiniGameMain();
		}
	}
}
