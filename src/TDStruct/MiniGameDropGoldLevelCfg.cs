namespace TDStruct {
	/// <summary>
	/// Level settings for the gold-drop mini game; ids are short, so values above 32767 cannot be
	/// stored.
	/// </summary>
	public class MiniGameDropGoldLevelCfg : TD.ITDStruct {

		/// <summary>
		/// 关卡列Id
		/// </summary>
		private short m_DropGoldLevelId;

		/// <summary>
		/// 掉金条配置1 成功率 成功率 下一个模版获取序列的id 下一个连续掉落的数量
		/// </summary>
		private string m_DropSequenceArray;

		/// <summary>
		/// 掉金概率
		/// </summary>
		private float m_DropRate;

		/// <summary>
		/// 掉金条配置 对应的掉落ID  对应的掉落ID  对应的掉落ID   掉落间隔 波数 概率   暴击新增隔间 开始暴击的时间
		/// </summary>
		private string m_DropConfig;

		public MiniGameDropGoldLevelCfg() {}
		public short DropGoldLevelId { get {return m_DropGoldLevelId;} }
		public string DropSequenceArray { get {return m_DropSequenceArray;} }
		public float DropRate { get {return m_DropRate;} }
		public string DropConfig { get {return m_DropConfig;} }

		/// <summary>
		/// Columns one and three stay as raw strings for the caller to parse; column two is a float
		/// rate.
		/// </summary>
		public void Init(TD.Row row) {
			m_DropGoldLevelId = row.GetField(0).GetShort();
			m_DropSequenceArray = row.GetField(1).GetString();
			m_DropRate = row.GetField(2).GetFloat();
			m_DropConfig = row.GetField(3).GetString();
		}

		/// <summary>
		/// Returns a blank level config.
		/// </summary>
		public TD.ITDStruct Create() {
		    return new MiniGameDropGoldLevelCfg();
		}
	}
}
