/*
 * Holds one row of the wonderland switch group table: Init reads column 0 as a short group id and
 * column 1 as an int, and Create returns a new empty instance.
 */
using UnityEngine;
using TDStruct;
using TD;

namespace TDStruct {
	public class WonderlandSwitchGroupCfg : ITDStruct {
		private short m_SwitchGroupId;
		private int m_AutoType;

		/// <summary>
		/// 开关组第几号电路
		/// </summary>
		public short SwitchGroupId { get {return m_SwitchGroupId;} }

		/// <summary>
		/// 是否能自动
		/// </summary>
		public int AutoType { get {return m_AutoType;} }
		
		public void Init(Row row) {
			m_SwitchGroupId = row.GetField(0).GetShort();
			m_AutoType = row.GetField(1).GetInt(); 

		}
		public ITDStruct Create() {
			return new WonderlandSwitchGroupCfg();
		}

	}

}
