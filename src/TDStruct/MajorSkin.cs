/*
 * Holds one row of eleven columns: three integers, then six strings at columns 3 to 8, then an
 * integer at 9 and a string at 10. Init reads them by position, and Create gives an unfilled
 * instance of the same type.
 */
namespace TDStruct {
	public class MajorSkin : TD.ITDStruct {

		/// <summary>
		/// ID
		/// </summary>
		private int m_skin_id;

		/// <summary>
		/// 获得方式
		/// </summary>
		private int m_get_type;

		/// <summary>
		/// 属性模版ID
		/// </summary>
		private int m_skin_attr_template_id;

		/// <summary>
		/// 小icon
		/// </summary>
		private string m_icon;

		/// <summary>
		/// 出售icon
		/// </summary>
		private string m_chushou_icon;

		/// <summary>
		/// 2d全身像
		/// </summary>
		private string m_image2d;

		/// <summary>
		/// 3d全身像
		/// </summary>
		private string m_image3d;

		/// <summary>
		/// 半身像
		/// </summary>
		private string m_imagehalf;

		/// <summary>
		/// 模型
		/// </summary>
		private string m_model;

		/// <summary>
		/// 所属角色ID
		/// </summary>
		private int m_major_id;

		/// <summary>
		/// 描述
		/// </summary>
		private string m_desc;

		/// <summary>
		/// A new instance has null strings and zero integers until Init has been called with a row.
		/// </summary>
		public MajorSkin() {}
		public int Skin_id { get {return m_skin_id;} }
		public int Get_type { get {return m_get_type;} }
		public int Skin_attr_template_id { get {return m_skin_attr_template_id;} }
		public string Icon { get {return m_icon;} }
		public string Chushou_icon { get {return m_chushou_icon;} }
		public string Image2d { get {return m_image2d;} }
		public string Image3d { get {return m_image3d;} }
		public string Imagehalf { get {return m_imagehalf;} }
		public string Model { get {return m_model;} }
		public int Major_id { get {return m_major_id;} }
		public string Desc { get {return m_desc;} }

		/// <summary>
		/// The six string columns sit next to each other, so a column inserted between 3 and 8 in
		/// the table would shift Model and every later field unless these indexes change too.
		/// </summary>
		public void Init(TD.Row row) {
			m_skin_id = row.GetField(0).GetInt();
			m_get_type = row.GetField(1).GetInt();
			m_skin_attr_template_id = row.GetField(2).GetInt();
			m_icon = row.GetField(3).GetString();
			m_chushou_icon = row.GetField(4).GetString();
			m_image2d = row.GetField(5).GetString();
			m_image3d = row.GetField(6).GetString();
			m_imagehalf = row.GetField(7).GetString();
			m_model = row.GetField(8).GetString();
			m_major_id = row.GetField(9).GetInt();
			m_desc = row.GetField(10).GetString();
		}

		public TD.ITDStruct Create() {
		    return new MajorSkin();
		}
	}
}
