/*
 * Holds one row of a short id in column 0 and a raw string in column 1. Init stores the string
 * unparsed, so any splitting of its entries is left to the caller.
 */
namespace TDStruct {
	public class MiniGameDropSequenceCfg : TD.ITDStruct {

		/// <summary>
		/// (序列)掉落模板id
		/// </summary>
		private short m_DropTemplateId;

		/// <summary>
		/// 掉落记录。 1,0.8,4.5();2,0.1,0;3,0.05,0...（数量，下次掉落间隔，掉落方位）
		/// </summary>
		private string m_DropSequence;

		public MiniGameDropSequenceCfg() {}
		public short DropTemplateId { get {return m_DropTemplateId;} }
		public string DropSequence { get {return m_DropSequence;} }

		public void Init(TD.Row row) {
			m_DropTemplateId = row.GetField(0).GetShort();
			m_DropSequence = row.GetField(1).GetString();
		}

		public TD.ITDStruct Create() {
		    return new MiniGameDropSequenceCfg();
		}
	}
}
