/*
 * Caches WonderlandSwitchCfg rows loaded by LoadData from its bytes table. Get returns the cached
 * array, and GetInstanceCfg looks up one switch despite its name.
 */
using System;

internal class WonderlandSwitchConfig : Singleton<WonderlandSwitchConfig>, IConfig
{
	private TDStruct.WonderlandSwitchCfg[] m_datas;

	public void LoadData(Action<bool, string> LoadComplete)
	{
		string text = "WonderlandSwitchCfg";
		TD.Singleton<TD.TDRoot>.Instance.Open(text + ".bytes");
		// Copying here before DeleteTable keeps the rows usable after the table is freed.
		this.m_datas = TD.Singleton<TD.TDRoot>.Instance.getTable(text).GetStructList<TDStruct.WonderlandSwitchCfg>(new TDStruct.WonderlandSwitchCfg());
		TD.Singleton<TD.TDRoot>.Instance.DeleteTable(text);
		if (LoadComplete != null)
		{
			LoadComplete(true, text);
		}
	}

	public TDStruct.WonderlandSwitchCfg[] Get()
	{
		return this.m_datas;
	}

	/// <summary>
	/// Compares SwitchId and returns the first matching row, or null when the id is absent.
	/// </summary>
	public TDStruct.WonderlandSwitchCfg GetInstanceCfg(int p_switch_id)
	{
		for (int i = 0; i < this.m_datas.Length; i++)
		{
			TDStruct.WonderlandSwitchCfg wonderlandSwitchCfg = this.m_datas [i];
			if (wonderlandSwitchCfg.SwitchId == p_switch_id)
			{
				return wonderlandSwitchCfg;
			}
		}
		return null;
	}
}
