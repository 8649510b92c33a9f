/** @file BranchTask.cs
* @note 自动生成，请不要修改
*/

using TD;

namespace TDStruct
{
	/// <summary>
	/// Holds one row of a 16-column table (columns 0 to 15) in declaration order. The first column
	/// is stored as m_task_id rather than an id field. Ten of the sixteen fields are int arrays,
	/// each returned by reference from its getter.
	/// </summary>
	public class BranchTask: ITDStruct
	{
		private int m_task_id;
		public int Task_id
		{
			get { return m_task_id; }
		}

		/// <summary>
		/// Column 1, read with GetIntArr. The getter returns the stored array, so changes to its
		/// elements are visible to every later reader.
		/// </summary>
		private int[] m_map;
		public int[] Map
		{
			get { return m_map; }
		}

		private string m_name;
		public string Name
		{
			get { return m_name; }
		}

		private string m_desc;
		public string Desc
		{
			get { return m_desc; }
		}

		private string m_tips;
		public string Tips
		{
			get { return m_tips; }
		}

		/// <summary>
		/// Columns 5 to 8 each fill a separate int array. Init does not relate their lengths to one
		/// another.
		/// </summary>
		private int[] m_give_item;
		public int[] Give_item
		{
			get { return m_give_item; }
		}

		private int[] m_give_npc;
		public int[] Give_npc
		{
			get { return m_give_npc; }
		}

		private int[] m_story;
		public int[] Story
		{
			get { return m_story; }
		}

		private int[] m_targets;
		public int[] Targets
		{
			get { return m_targets; }
		}

		/// <summary>
		/// The only plain int columns besides column 0 are 9 and 10. Both are read with GetInt.
		/// </summary>
		private int m_reward;
		public int Reward
		{
			get { return m_reward; }
		}

		private int m_next_task;
		public int Next_task
		{
			get { return m_next_task; }
		}

		/// <summary>
		/// Para1 through Para5 come from consecutive columns 11 to 15.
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


		/// <summary>
		/// Assigns columns 0 to 15 in field order: GetInt for m_task_id, m_reward and m_next_task,
		/// GetString for the three text fields, and GetIntArr for the rest. Reordering a column
		/// means updating every index after it.
		/// </summary>
		public void Init(Row row)
		{
			m_task_id = row.GetField(0).GetInt();
			m_map = row.GetField(1).GetIntArr();
			m_name = row.GetField(2).GetString();
			m_desc = row.GetField(3).GetString();
			m_tips = row.GetField(4).GetString();
			m_give_item = row.GetField(5).GetIntArr();
			m_give_npc = row.GetField(6).GetIntArr();
			m_story = row.GetField(7).GetIntArr();
			m_targets = row.GetField(8).GetIntArr();
			m_reward = row.GetField(9).GetInt();
			m_next_task = row.GetField(10).GetInt();
			m_para1 = row.GetField(11).GetIntArr();
			m_para2 = row.GetField(12).GetIntArr();
			m_para3 = row.GetField(13).GetIntArr();
			m_para4 = row.GetField(14).GetIntArr();
			m_para5 = row.GetField(15).GetIntArr();
		}


		/// <summary>
		/// Returns a new BranchTask whose fields stay null or 0 until Init is called.
		/// </summary>
		public ITDStruct Create()
		{
			return new BranchTask();
		}

	}


}//namespace TDStruct
