/*
 * Holds one row of the wonderland node line table: a level, a source dot, a destination level and
 * dot, connection and gate settings, and a string. Init fills it from columns 0 to 8 of a Row,
 * properties expose the values read-only, and Create returns a new empty instance.
 */
using UnityEngine;
using TDStruct;
using TD;

namespace TDStruct {
	public class WonderlandNodeLineCfg : ITDStruct {
		/// <summary>
		/// Holds a 16-bit signed id, read with GetShort.
		/// </summary>
		private short m_id;
		private int m_LevelId;
		private int m_SrcDotId;
		private int m_DstLevelId;
		private int m_DstInnerDotId;
		private int m_ConnectionType;
		private int m_GateStateConfig;
		private int m_GateTypeConfig;
		private string m_CircuitDiagram;

		/// <summary>
		/// 连线编号
		/// </summary>
		public short Id { get {return m_id;} }

		/// <summary>
		/// 层级ID
		/// </summary>
		public int LevelId { get {return m_LevelId;} }

		/// <summary>
		/// 层级内节点ID，null表示起始点
		/// </summary>
		public int SrcDotId { get {return m_SrcDotId;} }

		/// <summary>
		/// 目标点所在层级ID
		/// </summary>
		public int DstLevelId { get {return m_DstLevelId;} }

		/// <summary>
		/// 目标层级内节点ID
		/// </summary>
		public int DstInnerDotId { get {return m_DstInnerDotId;} }

		/// <summary>
		/// 连线的行为模式
		/// </summary>
		public int ConnectionType { get {return m_ConnectionType;} }

		/// <summary>
		/// 可通过类型的初始状态0 开启 1 关闭
		/// </summary>
		public int GateStateConfig { get {return m_GateStateConfig;} }

		/// <summary>
		/// 配置这个通路的参与行为
		/// </summary>
		public int GateTypeConfig { get {return m_GateTypeConfig;} }

		/// <summary>
		/// 相连电路图
		/// </summary>
		public string CircuitDiagram { get {return m_CircuitDiagram;} }
		
		/// <summary>
		/// Reads by fixed column index: column 0 as a short, columns 1 to 7 as ints, and column 8
		/// as a string. The order must match the table.
		/// </summary>
		public void Init(Row row) {
			m_id = row.GetField(0).GetShort();
			m_LevelId = row.GetField(1).GetInt(); 
			m_SrcDotId = row.GetField(2).GetInt(); 
			m_DstLevelId = row.GetField(3).GetInt(); 
			m_DstInnerDotId = row.GetField(4).GetInt(); 
			m_ConnectionType = row.GetField(5).GetInt(); 
			m_GateStateConfig = row.GetField(6).GetInt(); 
			m_GateTypeConfig = row.GetField(7).GetInt(); 
			// CircuitDiagram stays a raw string; nothing here parses it.
			m_CircuitDiagram = row.GetField(8).GetString(); 

		}
		public ITDStruct Create() {
			return new WonderlandNodeLineCfg();
		}

	}

}
