/*
 * Caches WonderlandMineCfg rows read from its bytes table. LoadData fills the array, after which
 * Get returns it whole and GetMineCfg looks up a single level.
 */
using System;

internal class WonderlandMineConfig : Singleton<WonderlandMineConfig>, IConfig
{
	private TDStruct.WonderlandMineCfg[] m_datas;

	public void LoadData(Action<bool, string> LoadComplete)
	{
		string text = "WonderlandMineCfg";
		TD.Singleton<TD.TDRoot>.Instance.Open(text + ".bytes");
		this.m_datas = TD.Singleton<TD.TDRoot>.Instance.getTable(text).GetStructList<TDStruct.WonderlandMineCfg>(new TDStruct.WonderlandMineCfg());
		TD.Singleton<TD.TDRoot>.Instance.DeleteTable(text);
		if (LoadComplete != null)
		{
			// The callback only ever receives true here, together with the table name.
			LoadComplete(true, text);
		}
	}

	public TDStruct.WonderlandMineCfg[] Get()
	{
		return this.m_datas;
	}

	/// <summary>
	/// Matches on LevelId rather than a row id. The first matching row is returned, or null if
	/// there is none.
	/// </summary>
	public TDStruct.WonderlandMineCfg GetMineCfg(int p_level_id)
	{
		for (int i = 0; i < this.m_datas.Length; i++)
		{
			TDStruct.WonderlandMineCfg wonderlandMineCfg = this.m_datas [i];
			if (wonderlandMineCfg.LevelId == p_level_id)
			{
				return wonderlandMineCfg;
			}
		}
		return null;
	}
}
