/*
 * Holds one row of seven columns: a short id, an integer type, a string, and four float values at
 * columns 3 to 6. Init reads each column with the matching typed getter, so the id is stored as a
 * short and the four float columns stay floats rather than becoming integers.
 */
namespace TDStruct {
	public class MiniGameDropGoldTemplate : TD.ITDStruct {

		/// <summary>
		/// 掉落模版id
		/// </summary>
		private short m_DropGoldTemplateId;

		/// <summary>
		/// 掉物类型 1=金条
		/// </summary>
		private int m_Type;

		/// <summary>
		/// 预制名。
		/// </summary>
		private string m_PrefabName;

		/// <summary>
		/// 物件大小
		/// </summary>
		private float m_Scale;

		/// <summary>
		/// 物件下落初始速度
		/// </summary>
		private float m_StartSpeed;

		/// <summary>
		/// 物件下落的加速度
		/// </summary>
		private float m_AccSpeed;

		/// <summary>
		/// 物件下落的最大速度
		/// </summary>
		private float m_MaxSpeed;

		public MiniGameDropGoldTemplate() {}
		public short DropGoldTemplateId { get {return m_DropGoldTemplateId;} }
		public int Type { get {return m_Type;} }
		public string PrefabName { get {return m_PrefabName;} }
		public float Scale { get {return m_Scale;} }
		public float StartSpeed { get {return m_StartSpeed;} }
		public float AccSpeed { get {return m_AccSpeed;} }
		public float MaxSpeed { get {return m_MaxSpeed;} }

		/// <summary>
		/// Column 0 is read with GetShort into a short field, so an id needing more than 16 bits
		/// does not fit this type.
		/// </summary>
		public void Init(TD.Row row) {
			m_DropGoldTemplateId = row.GetField(0).GetShort();
			m_Type = row.GetField(1).GetInt();
			m_PrefabName = row.GetField(2).GetString();
			m_Scale = row.GetField(3).GetFloat();
			m_StartSpeed = row.GetField(4).GetFloat();
			m_AccSpeed = row.GetField(5).GetFloat();
			m_MaxSpeed = row.GetField(6).GetFloat();
		}

		public TD.ITDStruct Create() {
		    return new MiniGameDropGoldTemplate();
		}
	}
}
