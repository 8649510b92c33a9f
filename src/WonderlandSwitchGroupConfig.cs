/*
 * Caches WonderlandSwitchGroupCfg rows. LoadData opens the bytes table, copies the rows into
 * m_datas, deletes the table, and then reports true to the callback when one is supplied. Until
 * then, both accessors see a null array.
 */
using System;

internal class WonderlandSwitchGroupConfig : Singleton<WonderlandSwitchGroupConfig>, IConfig
{
	private TDStruct.WonderlandSwitchGroupCfg[] m_datas;

	public void LoadData(Action<bool, string> LoadComplete)
	{
		string text = "WonderlandSwitchGroupCfg";
		TD.Singleton<TD.TDRoot>.Instance.Open(text + ".bytes");
		this.m_datas = TD.Singleton<TD.TDRoot>.Instance.getTable(text).GetStructList<TDStruct.WonderlandSwitchGroupCfg>(new TDStruct.WonderlandSwitchGroupCfg());
		TD.Singleton<TD.TDRoot>.Instance.DeleteTable(text);
		if (LoadComplete != null)
		{
			LoadComplete(true, text);
		}
	}

	/// <summary>
	/// Returns the live cached array rather than a copy.
	/// </summary>
	public TDStruct.WonderlandSwitchGroupCfg[] Get()
	{
		return this.m_datas;
	}

	/// <summary>
	/// Looks up a switch group despite the method's name. It compares SwitchGroupId, returns the
	/// first match, and otherwise returns null.
	/// </summary>
	public TDStruct.WonderlandSwitchGroupCfg GetInstanceCfg(int p_switch_group_id)
	{
		for (int i = 0; i < this.m_datas.Length; i++)
		{
			TDStruct.WonderlandSwitchGroupCfg wonderlandSwitchGroupCfg = this.m_datas [i];
			if (wonderlandSwitchGroupCfg.SwitchGroupId == p_switch_group_id)
			{
				return wonderlandSwitchGroupCfg;
			}
		}
		return null;
	}
}
