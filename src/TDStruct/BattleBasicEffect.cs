/*
 * Holds one row of basic effect data: Init reads five columns, 0 to 4, into fields exposed through
 * read-only properties, and Create returns a new empty instance for Init to fill.
 */
using System;

namespace TDStruct{
	/// <summary>
	/// Battle basic effect.
	/// </summary>
	public class BattleBasicEffect : TD.ITDStruct
	{
		/// <summary>
		/// 唯一Id
		/// </summary>
		private int m_id;
		/// <summary>
		/// 名称
		/// </summary>
		private string m_name;
		/// <summary>
		/// 描述
		/// </summary>
		private string m_desc;
		/// <summary>
		/// 类型
		/// </summary>
		private int m_type;
		/// <summary>
		/// 参数
		/// </summary>
		private float[] m_parameter;
		
		public BattleBasicEffect(){}
		 
		public int Id
		{
			get { return m_id; }
		}
		 
		public string Name
		{
			get { return m_name; }
		}
		 
		public string Desc
		{
			get { return m_desc; }
		}
		 
		public int Type
		{
			get { return m_type; }
		}
		 
		/// <summary>
		/// Hands out the array stored by Init, not a copy, so edits made through it are shared with
		/// this object.
		/// </summary>
		public float[] Parameter
		{
			get { return m_parameter; }
		}
		
		public void Init(TD.Row row)
		{
			m_id = row.GetField(0).GetInt();
			m_name = row.GetField(1).GetString();
			m_desc = row.GetField(2).GetString();
			m_type = row.GetField(3).GetInt();
			// Column 4 is the only array column and is read with GetFloatArr; columns 0 to 3 are
			// scalars.
			m_parameter = row.GetField(4).GetFloatArr();
		}
		
		public TD.ITDStruct Create()
		{
			return new BattleBasicEffect();
		}
	}
}
