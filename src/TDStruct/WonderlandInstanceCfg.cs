/*
 * Holds one row of the wonderland instance table. Init copies columns 0 to 16 of a Row into
 * private fields, and read-only properties expose them. Create returns a new empty instance for
 * Init to fill.
 */
using UnityEngine;
using TDStruct;
using TD;

namespace TDStruct {
	public class WonderlandInstanceCfg : ITDStruct {
		/// <summary>
		/// Read with GetShort, so the id is limited to a 16-bit signed range, unlike the int
		/// columns.
		/// </summary>
		private short m_Id;
		private int m_TemplateId;
		private int m_OwnerDotChapterId;
		private int m_OwnerDotInnerId;
		private int m_CreateOnLoad;
		private int m_KeepId;
		/// <summary>
		/// Array fields are handed out by reference through their properties, so a caller that
		/// changes an element changes this row.
		/// </summary>
		private float[] m_RelCoord;
		private int m_Rot;
		private int m_InitVisibility;
		private int m_InstanceType;
		private int m_InstanceParam;
		private int m_BattleId;
		private int m_InitPathDir;
		private string m_PathType;
		private string m_PathBreakType;
		private int[] m_PathArray;
		private string m_CircuitDiagram;

		/// <summary>
		/// 标注出的第几号物件
		/// </summary>
		public short Id { get {return m_Id;} }

		/// <summary>
		/// 物件模板ID
		/// </summary>
		public int TemplateId { get {return m_TemplateId;} }

		/// <summary>
		/// 所在区域的区域ID
		/// </summary>
		public int OwnerDotChapterId { get {return m_OwnerDotChapterId;} }

		/// <summary>
		/// 从属于大世界层级结构的哪个节点index
		/// </summary>
		public int OwnerDotInnerId { get {return m_OwnerDotInnerId;} }

		/// <summary>
		/// 对所在节点生成时是否要读取
		/// </summary>
		public int CreateOnLoad { get {return m_CreateOnLoad;} }

		/// <summary>
		/// 是否跨越节点保留
		/// </summary>
		public int KeepId { get {return m_KeepId;} }

		/// <summary>
		/// 节点内坐标
		/// </summary>
		public float[] RelCoord { get {return m_RelCoord;} }

		/// <summary>
		/// 节点内Y轴旋转0-360
		/// </summary>
		public int Rot { get {return m_Rot;} }

		/// <summary>
		/// 初始是否可见
		/// </summary>
		public int InitVisibility { get {return m_InitVisibility;} }

		/// <summary>
		/// 物件类型
		/// </summary>
		public int InstanceType { get {return m_InstanceType;} }

		/// <summary>
		/// 物件类型参数
		/// </summary>
		public int InstanceParam { get {return m_InstanceParam;} }

		/// <summary>
		/// 生成后触发战斗ID
		/// </summary>
		public int BattleId { get {return m_BattleId;} }

		/// <summary>
		/// 初始路点的方向-逆时针
		/// </summary>
		public int InitPathDir { get {return m_InitPathDir;} }

		/// <summary>
		/// 寻路类型
		/// </summary>
		public string PathType { get {return m_PathType;} }

		/// <summary>
		/// 寻路打断类型
		/// </summary>
		public string PathBreakType { get {return m_PathBreakType;} }

		/// <summary>
		/// 左转右转直行
		/// </summary>
		public int[] PathArray { get {return m_PathArray;} }

		/// <summary>
		/// 相连电路图
		/// </summary>
		public string CircuitDiagram { get {return m_CircuitDiagram;} }
		
		/// <summary>
		/// Columns are read by fixed position, so the field order here must match the table's
		/// column order; inserting a column shifts every later index.
		/// </summary>
		public void Init(Row row) {
			m_Id = row.GetField(0).GetShort();
			m_TemplateId = row.GetField(1).GetInt(); 
			m_OwnerDotChapterId = row.GetField(2).GetInt(); 
			m_OwnerDotInnerId = row.GetField(3).GetInt(); 
			m_CreateOnLoad = row.GetField(4).GetInt(); 
			m_KeepId = row.GetField(5).GetInt(); 
			// Column 6 is read as a float array and column 15 as an int array; the other columns
			// are scalars or strings.
			m_RelCoord = row.GetField(6).GetFloatArr(); 
			m_Rot = row.GetField(7).GetInt(); 
			m_InitVisibility = row.GetField(8).GetInt(); 
			m_InstanceType = row.GetField(9).GetInt(); 
			m_InstanceParam = row.GetField(10).GetInt(); 
			m_BattleId = row.GetField(11).GetInt(); 
			m_InitPathDir = row.GetField(12).GetInt(); 
			// Columns 13, 14 and 16 are kept as raw strings; nothing here parses them.
			m_PathType = row.GetField(13).GetString(); 
			m_PathBreakType = row.GetField(14).GetString(); 
			m_PathArray = row.GetField(15).GetIntArr(); 
			m_CircuitDiagram = row.GetField(16).GetString(); 

		}
		/// <summary>
		/// Returns a new, unfilled instance on each call; its fields stay at their defaults until
		/// Init runs.
		/// </summary>
		public ITDStruct Create() {
			return new WonderlandInstanceCfg();
		}

	}

}
