/*
 * Holds one row of the wonderland main control switch table. Init reads a short id, an int array
 * of target ids and a string from columns 0 to 2, and Create returns a new empty instance.
 */
using UnityEngine;
using TDStruct;
using TD;

namespace TDStruct {
	public class WonderlandSwitchMainControlCfg : ITDStruct {
		private short m_SwitchMainControlId;
		/// <summary>
		/// Returned by reference through its property, not copied.
		/// </summary>
		private int[] m_TargetInstanceIdGroup;
		private string m_CircuitDiagram;

		/// <summary>
		/// 主动开关第几号开关
		/// </summary>
		public short SwitchMainControlId { get {return m_SwitchMainControlId;} }

		/// <summary>
		/// 被控制的其他开关，key为person_instance中的InstanceTemplateId
		/// </summary>
		public int[] TargetInstanceIdGroup { get {return m_TargetInstanceIdGroup;} }

		/// <summary>
		/// 相连电路图
		/// </summary>
		public string CircuitDiagram { get {return m_CircuitDiagram;} }
		
		public void Init(Row row) {
			m_SwitchMainControlId = row.GetField(0).GetShort();
			m_TargetInstanceIdGroup = row.GetField(1).GetIntArr(); 
			m_CircuitDiagram = row.GetField(2).GetString(); 

		}
		public ITDStruct Create() {
			return new WonderlandSwitchMainControlCfg();
		}

	}

}
