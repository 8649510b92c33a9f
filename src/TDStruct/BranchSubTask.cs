/** @file BranchSubTask.cs
* @note 自动生成，请不要修改
*/

using System;
using TD;

namespace TDStruct
{
	/// <summary>
	/// Holds one row of a five-column table (columns 0 to 4) in declaration order. Only Init writes
	/// the fields.
	/// </summary>
	public class BranchSubTask: ITDStruct
	{
		private int m_id;
		public int Id
		{
			get { return m_id; }
		}

		private int m_parent_id;
		public int Parent_id
		{
			get { return m_parent_id; }
		}

		private int m_type;
		public int Type
		{
			get { return m_type; }
		}

		private string m_desc;
		public string Desc
		{
			get { return m_desc; }
		}

		/// <summary>
		/// Column 4 is the only array. The getter returns the stored array itself, not a copy.
		/// </summary>
		private int[] m_target;
		public int[] Target
		{
			get { return m_target; }
		}


		/// <summary>
		/// Reads three ints, a string, then an int array from columns 0 to 4 in that order.
		/// </summary>
		public void Init(Row row)
		{
			m_id = row.GetField(0).GetInt();
			m_parent_id = row.GetField(1).GetInt();
			m_type = row.GetField(2).GetInt();
			m_desc = row.GetField(3).GetString();
			m_target = row.GetField(4).GetIntArr();
		}


		/// <summary>
		/// Returns a new BranchSubTask with default fields until Init runs.
		/// </summary>
		public ITDStruct Create()
		{
			return new BranchSubTask();
		}

	}


}//namespace TDStruct
