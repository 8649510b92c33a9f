/*
 * Holds one row of the wonderland node table. Init copies columns 0 to 10 of a Row into private
 * fields, read-only properties expose them, and Create returns a new empty instance for Init to
 * fill.
 */
using UnityEngine;
using TDStruct;
using TD;

namespace TDStruct {
	public class WonderlandNodeCfg : ITDStruct {
		/// <summary>
		/// Read with GetShort, so the id holds a 16-bit signed value, while LevelId and InnerId are
		/// ints.
		/// </summary>
		private short m_id;
		private int m_LevelId;
		private int m_InnerId;
		private int m_NodeType;
		private string m_TypeParam;
		private int m_AddStone;
		/// <summary>
		/// The Coord property returns this array itself, not a copy.
		/// </summary>
		private int[] m_Coord;
		private int m_InitVisibility;
		private int m_VisibilityChangeMode;
		private int m_VisibilityParam;
		private string m_CircuitDiagram;

		/// <summary>
		/// 标注出的第几号路口
		/// </summary>
		public short Id { get {return m_id;} }

		/// <summary>
		/// 层级ID
		/// </summary>
		public int LevelId { get {return m_LevelId;} }

		/// <summary>
		/// 层级内ID
		/// </summary>
		public int InnerId { get {return m_InnerId;} }

		/// <summary>
		/// 节点类型
		/// </summary>
		public int NodeType { get {return m_NodeType;} }

		/// <summary>
		/// 类型参数
		/// </summary>
		public string TypeParam { get {return m_TypeParam;} }

		/// <summary>
		/// 在主城点亮此区域
		/// </summary>
		public int AddStone { get {return m_AddStone;} }

		/// <summary>
		/// 坐标[x，y，z]
		/// </summary>
		public int[] Coord { get {return m_Coord;} }

		/// <summary>
		/// 初始是否可见
		/// </summary>
		public int InitVisibility { get {return m_InitVisibility;} }

		/// <summary>
		/// 可见性变化Mode
		/// </summary>
		public int VisibilityChangeMode { get {return m_VisibilityChangeMode;} }

		/// <summary>
		/// 可见性变化参数
		/// </summary>
		public int VisibilityParam { get {return m_VisibilityParam;} }

		/// <summary>
		/// 相连电路图
		/// </summary>
		public string CircuitDiagram { get {return m_CircuitDiagram;} }
		
		/// <summary>
		/// Reads by fixed column index, so the order must track the table's columns; adding a
		/// column shifts every later index.
		/// </summary>
		public void Init(Row row) {
			m_id = row.GetField(0).GetShort();
			m_LevelId = row.GetField(1).GetInt(); 
			m_InnerId = row.GetField(2).GetInt(); 
			m_NodeType = row.GetField(3).GetInt(); 
			// TypeParam and CircuitDiagram stay raw strings; nothing here parses them.
			m_TypeParam = row.GetField(4).GetString(); 
			m_AddStone = row.GetField(5).GetInt(); 
			// Column 6 is the only array column and is read as ints.
			m_Coord = row.GetField(6).GetIntArr(); 
			m_InitVisibility = row.GetField(7).GetInt(); 
			m_VisibilityChangeMode = row.GetField(8).GetInt(); 
			m_VisibilityParam = row.GetField(9).GetInt(); 
			m_CircuitDiagram = row.GetField(10).GetString(); 

		}
		public ITDStruct Create() {
			return new WonderlandNodeCfg();
		}

	}

}
