/*
 * Holds one row of the wonderland mine table, filled by Init from columns 0 to 4 of a Row and
 * exposed through read-only properties; Create returns a new empty instance.
 */
using UnityEngine;
using TDStruct;
using TD;

namespace TDStruct {
	public class WonderlandMineCfg : ITDStruct {
		private short m_LevelId;
		private int m_HaveMine;
		private int m_MinStep;
		private int m_MaxStep;
		private int m_BattleId;

		/// <summary>
		/// 世界块ID
		/// </summary>
		public short LevelId { get {return m_LevelId;} }

		/// <summary>
		/// 能被挖掘，1表示能
		/// </summary>
		public int HaveMine { get {return m_HaveMine;} }

		/// <summary>
		/// 每次挖掘最低使用神使步数
		/// </summary>
		public int MinStep { get {return m_MinStep;} }

		/// <summary>
		/// 每次挖掘最多使用神使步数
		/// </summary>
		public int MaxStep { get {return m_MaxStep;} }

		/// <summary>
		/// 战斗id
		/// </summary>
		public int BattleId { get {return m_BattleId;} }
		
		/// <summary>
		/// Reads by fixed column index, so the order must match the table; column 0 is read as a
		/// short and the rest as ints.
		/// </summary>
		public void Init(Row row) {
			m_LevelId = row.GetField(0).GetShort();
			m_HaveMine = row.GetField(1).GetInt(); 
			m_MinStep = row.GetField(2).GetInt(); 
			m_MaxStep = row.GetField(3).GetInt(); 
			m_BattleId = row.GetField(4).GetInt(); 
		}
		public ITDStruct Create() {
			return new WonderlandMineCfg();
		}

	}

}
