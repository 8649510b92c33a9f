/*
 * Holds one row of nine columns: a short id, an integer type, three strings at columns 2 to 4, and
 * four floats at columns 5 to 8. Init reads them in that order with the matching typed getters.
 * Compared with the seven-column gold template above, it has two extra string columns at 3 and 4,
 * so its float columns start two places later.
 */
namespace TDStruct {
	public class MiniGameDropTemplate : TD.ITDStruct {

		/// <summary>
		/// 掉落模版id
		/// </summary>
		private short m_DropTemplateId;

		/// <summary>
		/// 掉物类型  1=msg弹劾 2=夯墙 3=4金条
		/// </summary>
		private int m_Type;

		/// <summary>
		/// 预制名。不含类型 1=msg 2=wall 3&4=中文名
		/// </summary>
		private string m_PrefabName;

		/// <summary>
		/// 物件碰撞器名
		/// </summary>
		private string m_ColliderName;

		/// <summary>
		/// 物件碰撞特效
		/// </summary>
		private string m_StoneDestroyFxName;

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

		public MiniGameDropTemplate() {}
		public short DropTemplateId { get {return m_DropTemplateId;} }
		public int Type { get {return m_Type;} }
		public string PrefabName { get {return m_PrefabName;} }
		public string ColliderName { get {return m_ColliderName;} }
		public string StoneDestroyFxName { get {return m_StoneDestroyFxName;} }
		public float Scale { get {return m_Scale;} }
		public float StartSpeed { get {return m_StartSpeed;} }
		public float AccSpeed { get {return m_AccSpeed;} }
		public float MaxSpeed { get {return m_MaxSpeed;} }

		/// <summary>
		/// Every field is set from its own column on each call, so reusing an instance with a new
		/// row leaves none of the old values behind.
		/// </summary>
		public void Init(TD.Row row) {
			m_DropTemplateId = row.GetField(0).GetShort();
			m_Type = row.GetField(1).GetInt();
			m_PrefabName = row.GetField(2).GetString();
			m_ColliderName = row.GetField(3).GetString();
			m_StoneDestroyFxName = row.GetField(4).GetString();
			m_Scale = row.GetField(5).GetFloat();
			m_StartSpeed = row.GetField(6).GetFloat();
			m_AccSpeed = row.GetField(7).GetFloat();
			m_MaxSpeed = row.GetField(8).GetFloat();
		}

		public TD.ITDStruct Create() {
		    return new MiniGameDropTemplate();
		}
	}
}
