/*
 * Holds one row of twenty-eight columns. They cover a target string with a clone index and
 * appended path, size and position integers, resource and text strings, and two sets of finish
 * settings. Init reads every column by fixed position, with integer arrays at columns 18, 19, 22,
 * 23 and 26 and strings wherever GetString is called. The two finish sets share one four-column
 * layout (type array, target string, clone index, action array) at 19 to 22 and 23 to 26. Create
 * returns a new instance with all fields unset.
 */
namespace TDStruct {
	public class GuideSub : TD.ITDStruct {

		/// <summary>
		/// 子引导ID
		/// </summary>
		private int m_id;

		/// <summary>
		/// 组引导ID
		/// </summary>
		private int m_guide_group;

		/// <summary>
		/// 搜寻类型
		/// </summary>
		private int m_type;

		/// <summary>
		/// 目标：UI：UI路径
		/// </summary>
		private string m_target;

		/// <summary>
		/// 克隆的目标
		/// </summary>
		private int m_clone_index;

		/// <summary>
		/// 追加路径
		/// </summary>
		private string m_append_path;

		/// <summary>
		/// 宽
		/// </summary>
		private int m_width;

		/// <summary>
		/// 高
		/// </summary>
		private int m_height;

		/// <summary>
		/// 框的位置X
		/// </summary>
		private int m_box_pos_x;

		/// <summary>
		/// 框的位置Y
		/// </summary>
		private int m_box_pos_y;

		/// <summary>
		/// 提示位置X
		/// </summary>
		private int m_tips_pos_x;

		/// <summary>
		/// 提示位置Y
		/// </summary>
		private int m_tips_pos_y;

		/// <summary>
		/// 显示引导
		/// </summary>
		private int m_show_guide;

		/// <summary>
		/// 引导资源
		/// </summary>
		private string m_guide_res;

		/// <summary>
		/// 引导位置X
		/// </summary>
		private int m_guide_pos_x;

		/// <summary>
		/// 引导位置Y
		/// </summary>
		private int m_guide_pos_y;

		/// <summary>
		/// 描述
		/// </summary>
		private string m_desc;

		/// <summary>
		/// 语音资源
		/// </summary>
		private string m_voice;

		/// <summary>
		/// 动作
		/// </summary>
		private int[] m_action;

		/// <summary>
		/// 完成类型
		/// </summary>
		private int[] m_finish_type1;

		/// <summary>
		/// 完成目标
		/// </summary>
		private string m_finish_target1;

		/// <summary>
		/// 完成克隆目标
		/// </summary>
		private int m_finish_clone_index1;

		/// <summary>
		/// 完成动作
		/// </summary>
		private int[] m_finish_action1;

		/// <summary>
		/// 完成类型
		/// </summary>
		private int[] m_finish_type2;

		/// <summary>
		/// 完成目标
		/// </summary>
		private string m_finish_target2;

		/// <summary>
		/// 完成克隆目标
		/// </summary>
		private int m_finish_clone_index2;

		/// <summary>
		/// 完成动作
		/// </summary>
		private int[] m_finish_action2;

		/// <summary>
		/// 保存
		/// </summary>
		private int m_save;

		/// <summary>
		/// Until Init runs, every string and array property returns null and every integer returns
		/// zero, so callers must not read a freshly created instance.
		/// </summary>
		public GuideSub() {}
		public int Id { get {return m_id;} }
		public int Guide_group { get {return m_guide_group;} }
		public int Type { get {return m_type;} }
		public string Target { get {return m_target;} }
		public int Clone_index { get {return m_clone_index;} }
		public string Append_path { get {return m_append_path;} }
		public int Width { get {return m_width;} }
		public int Height { get {return m_height;} }
		public int Box_pos_x { get {return m_box_pos_x;} }
		public int Box_pos_y { get {return m_box_pos_y;} }
		public int Tips_pos_x { get {return m_tips_pos_x;} }
		public int Tips_pos_y { get {return m_tips_pos_y;} }
		public int Show_guide { get {return m_show_guide;} }
		public string Guide_res { get {return m_guide_res;} }
		public int Guide_pos_x { get {return m_guide_pos_x;} }
		public int Guide_pos_y { get {return m_guide_pos_y;} }
		public string Desc { get {return m_desc;} }
		public string Voice { get {return m_voice;} }
		/// <summary>
		/// The five array properties hand out the stored arrays directly, so writing into one
		/// changes the data this instance holds for all other readers.
		/// </summary>
		public int[] Action { get {return m_action;} }
		public int[] Finish_type1 { get {return m_finish_type1;} }
		public string Finish_target1 { get {return m_finish_target1;} }
		public int Finish_clone_index1 { get {return m_finish_clone_index1;} }
		public int[] Finish_action1 { get {return m_finish_action1;} }
		public int[] Finish_type2 { get {return m_finish_type2;} }
		public string Finish_target2 { get {return m_finish_target2;} }
		public int Finish_clone_index2 { get {return m_finish_clone_index2;} }
		public int[] Finish_action2 { get {return m_finish_action2;} }
		public int Save { get {return m_save;} }

		/// <summary>
		/// The reading order follows the table columns one to one. Columns 0 to 17 are single
		/// values, 18 is the action array, set one is at 19 to 22, set two is at 23 to 26, and
		/// column 27 is read last into Save.
		/// </summary>
		public void Init(TD.Row row) {
			m_id = row.GetField(0).GetInt();
			m_guide_group = row.GetField(1).GetInt();
			m_type = row.GetField(2).GetInt();
			m_target = row.GetField(3).GetString();
			m_clone_index = row.GetField(4).GetInt();
			m_append_path = row.GetField(5).GetString();
			// Width and height at columns 6 and 7 come before the box position at 8 and 9, and
			// both pairs are plain integers.
			m_width = row.GetField(6).GetInt();
			m_height = row.GetField(7).GetInt();
			m_box_pos_x = row.GetField(8).GetInt();
			m_box_pos_y = row.GetField(9).GetInt();
			m_tips_pos_x = row.GetField(10).GetInt();
			m_tips_pos_y = row.GetField(11).GetInt();
			m_show_guide = row.GetField(12).GetInt();
			m_guide_res = row.GetField(13).GetString();
			m_guide_pos_x = row.GetField(14).GetInt();
			m_guide_pos_y = row.GetField(15).GetInt();
			m_desc = row.GetField(16).GetString();
			m_voice = row.GetField(17).GetString();
			m_action = row.GetField(18).GetIntArr();
			// Set one begins here, and its four columns line up with set two's at an offset of
			// four, so column 19 matches 23 and column 22 matches 26.
			m_finish_type1 = row.GetField(19).GetIntArr();
			m_finish_target1 = row.GetField(20).GetString();
			m_finish_clone_index1 = row.GetField(21).GetInt();
			m_finish_action1 = row.GetField(22).GetIntArr();
			m_finish_type2 = row.GetField(23).GetIntArr();
			m_finish_target2 = row.GetField(24).GetString();
			m_finish_clone_index2 = row.GetField(25).GetInt();
			m_finish_action2 = row.GetField(26).GetIntArr();
			m_save = row.GetField(27).GetInt();
		}

		public TD.ITDStruct Create() {
		    return new GuideSub();
		}
	}
}
