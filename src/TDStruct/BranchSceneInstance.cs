/** @file BranchSceneInstance.cs
* @note 自动生成，请不要修改
*/

using TD;

namespace TDStruct
{
	/// <summary>
	/// Holds one row of an 18-column table (columns 0 to 17) in declaration order. Seven of the
	/// fields are int arrays, and their getters hand out the stored arrays directly, so element
	/// writes by a caller change this object's data.
	/// </summary>
	public class BranchSceneInstance: ITDStruct
	{
		private int m_id;
		public int Id
		{
			get { return m_id; }
		}

		private int m_template_id;
		public int Template_id
		{
			get { return m_template_id; }
		}

		private int m_chapter;
		public int Chapter
		{
			get { return m_chapter; }
		}

		private int m_node;
		public int Node
		{
			get { return m_node; }
		}

		/// <summary>
		/// Column 4, read with GetIntArr. Init does not check its length, so code that reads fixed
		/// elements from it must check the length itself.
		/// </summary>
		private int[] m_rel_coord;
		public int[] Rel_coord
		{
			get { return m_rel_coord; }
		}

		private int m_rot;
		public int Rot
		{
			get { return m_rot; }
		}

		private int m_trigger_type;
		public int Trigger_type
		{
			get { return m_trigger_type; }
		}

		private int m_trigger_result;
		public int Trigger_result
		{
			get { return m_trigger_result; }
		}

		/// <summary>
		/// Column 8 is read independently of the ints in columns 6 and 7. Init applies no link
		/// between the three.
		/// </summary>
		private int[] m_trigger_para;
		public int[] Trigger_para
		{
			get { return m_trigger_para; }
		}

		private int m_relation_task;
		public int Relation_task
		{
			get { return m_relation_task; }
		}

		private int m_display;
		public int Display
		{
			get { return m_display; }
		}

		private int m_remove;
		public int Remove
		{
			get { return m_remove; }
		}

		/// <summary>
		/// Para1 through Para5 come from consecutive columns 12 to 16, each read with its own
		/// GetIntArr call. The arrays may differ in length.
		/// </summary>
		private int[] m_para1;
		public int[] Para1
		{
			get { return m_para1; }
		}

		private int[] m_para2;
		public int[] Para2
		{
			get { return m_para2; }
		}

		private int[] m_para3;
		public int[] Para3
		{
			get { return m_para3; }
		}

		private int[] m_para4;
		public int[] Para4
		{
			get { return m_para4; }
		}

		private int[] m_para5;
		public int[] Para5
		{
			get { return m_para5; }
		}

		private int m_main_line;
		public int Main_line
		{
			get { return m_main_line; }
		}


		/// <summary>
		/// Copies columns 0 to 17 into the fields in declaration order, with GetInt for scalars and
		/// GetIntArr for arrays. Any column inserted or moved shifts every index after it, so these
		/// calls and the field list must stay aligned. A second call replaces all values.
		/// </summary>
		public void Init(Row row)
		{
			m_id = row.GetField(0).GetInt();
			m_template_id = row.GetField(1).GetInt();
			m_chapter = row.GetField(2).GetInt();
			m_node = row.GetField(3).GetInt();
			m_rel_coord = row.GetField(4).GetIntArr();
			m_rot = row.GetField(5).GetInt();
			m_trigger_type = row.GetField(6).GetInt();
			m_trigger_result = row.GetField(7).GetInt();
			m_trigger_para = row.GetField(8).GetIntArr();
			m_relation_task = row.GetField(9).GetInt();
			m_display = row.GetField(10).GetInt();
			m_remove = row.GetField(11).GetInt();
			m_para1 = row.GetField(12).GetIntArr();
			m_para2 = row.GetField(13).GetIntArr();
			m_para3 = row.GetField(14).GetIntArr();
			m_para4 = row.GetField(15).GetIntArr();
			m_para5 = row.GetField(16).GetIntArr();
			m_main_line = row.GetField(17).GetInt();
		}


		/// <summary>
		/// Returns a new BranchSceneInstance with every field at its default (0 or null) until Init
		/// fills it.
		/// </summary>
		public ITDStruct Create()
		{
			return new BranchSceneInstance();
		}

	}


}//namespace TDStruct
