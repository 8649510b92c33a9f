/*
 * Holds one row of the wonderland switch table: owner chapter and inner dot ids, initial state,
 * switch type and parameter, trigger type and group id. Init fills it from columns 0 to 8 of a
 * Row, read-only properties expose the values, and Create returns a new empty instance.
 */
using UnityEngine;
using TDStruct;
using TD;

namespace TDStruct {
	public class WonderlandSwitchCfg : ITDStruct {
		/// <summary>
		/// Read with GetShort; the other columns are ints.
		/// </summary>
		private short m_SwitchId;
		private int m_TemplateId;
		private int m_OwnerDotChapterId;
		private int m_OwnerDotInnerId;
		private int m_InitSate;
		private int m_SwitchType;
		private int m_SwitchTypeParam;
		private int m_TriggerType;
		private int m_OwnerGroupId;

		/// <summary>
		/// 开关第几号开关
		/// </summary>
		public short SwitchId { get {return m_SwitchId;} }

		/// <summary>
		/// 开关模板
		/// </summary>
		public int TemplateId { get {return m_TemplateId;} }

		/// <summary>
		/// 所在区域ID
		/// </summary>
		public int OwnerDotChapterId { get {return m_OwnerDotChapterId;} }

		/// <summary>
		/// 所在节点层级id
		/// </summary>
		public int OwnerDotInnerId { get {return m_OwnerDotInnerId;} }

		/// <summary>
		/// 初始开关状态0 断开 1 导通
		/// </summary>
		public int InitSate { get {return m_InitSate;} }

		/// <summary>
		/// 开关控制的类型
		/// </summary>
		public int SwitchType { get {return m_SwitchType;} }

		/// <summary>
		/// 与开关控制类型相关的参数，见Excel
		/// </summary>
		public int SwitchTypeParam { get {return m_SwitchTypeParam;} }

		/// <summary>
		/// 被触发方式1 永久 2亚诗达3法撒达
		/// </summary>
		public int TriggerType { get {return m_TriggerType;} }

		/// <summary>
		/// 开关组id
		/// </summary>
		public int OwnerGroupId { get {return m_OwnerGroupId;} }
		
		/// <summary>
		/// Reads by fixed column index, so adding or reordering a table column shifts every later
		/// field.
		/// </summary>
		public void Init(Row row) {
			m_SwitchId = row.GetField(0).GetShort();
			m_TemplateId = row.GetField(1).GetInt(); 
			m_OwnerDotChapterId = row.GetField(2).GetInt(); 
			m_OwnerDotInnerId = row.GetField(3).GetInt(); 
			// Column 4 fills m_InitSate, and the property keeps that spelling, InitSate.
			m_InitSate = row.GetField(4).GetInt(); 
			m_SwitchType = row.GetField(5).GetInt(); 
			m_SwitchTypeParam = row.GetField(6).GetInt(); 
			m_TriggerType = row.GetField(7).GetInt(); 
			m_OwnerGroupId = row.GetField(8).GetInt(); 

		}
		public ITDStruct Create() {
			return new WonderlandSwitchCfg();
		}

	}

}
