namespace TDStruct {
	/// <summary>
	/// Level settings for the stone-drop mode, with the same column layout as the gold level table.
	/// </summary>
	public class MiniGameDropStoneLevelCfg : TD.ITDStruct {

		/// <summary>
		/// 关卡列Id
		/// </summary>
		private short m_DropStoneLevelId;

		/// <summary>
		/// 掉石块条配置1 成功率 成功率 下一个模版获取序列的id 下一个连续掉落的数量
		/// </summary>
		private string m_DropSequenceArray;

		/// <summary>
		/// 掉物概率
		/// </summary>
		private float m_DropRate;

		/// <summary>
		/// 掉落条配置 对应的掉落ID  对应的掉落ID  对应的掉落ID   掉落间隔 波数 概率   暴击新增隔间 开始暴击的时间
		/// </summary>
		private string m_DropConfig;

		public MiniGameDropStoneLevelCfg() {}
		public short DropStoneLevelId { get {return m_DropStoneLevelId;} }
		public string DropSequenceArray { get {return m_DropSequenceArray;} }
		public float DropRate { get {return m_DropRate;} }
		public string DropConfig { get {return m_DropConfig;} }

		/// <summary>
		/// Short id, two raw strings around a float rate; parsing of the strings happens elsewhere.
		/// </summary>
		public void Init(TD.Row row) {
			m_DropStoneLevelId = row.GetField(0).GetShort();
			m_DropSequenceArray = row.GetField(1).GetString();
			m_DropRate = row.GetField(2).GetFloat();
			m_DropConfig = row.GetField(3).GetString();
		}

		/// <summary>
		/// Returns a fresh stone level config.
		/// </summary>
		public TD.ITDStruct Create() {
		    return new MiniGameDropStoneLevelCfg();
		}
	}
}
