/*
 * Caches WonderlandNodeLineCfg rows. LoadData opens the bytes file, extracts the rows, releases
 * the table, and notifies the callback if one is given. Get exposes the whole array, and
 * GetNodeLineCfg finds one row by Id.
 */
using System;

internal class WonderlandNodeLineConfig : Singleton<WonderlandNodeLineConfig>, IConfig
{
	/// <summary>
	/// Null until LoadData runs, and replaced wholesale on each load.
	/// </summary>
	private TDStruct.WonderlandNodeLineCfg[] m_datas;

	public void LoadData(Action<bool, string> LoadComplete)
	{
		string text = "WonderlandNodeLineCfg";
		TD.Singleton<TD.TDRoot>.Instance.Open(text + ".bytes");
		this.m_datas = TD.Singleton<TD.TDRoot>.Instance.getTable(text).GetStructList<TDStruct.WonderlandNodeLineCfg>(new TDStruct.WonderlandNodeLineCfg());
		TD.Singleton<TD.TDRoot>.Instance.DeleteTable(text);
		if (LoadComplete != null)
		{
			LoadComplete(true, text);
		}
	}

	public TDStruct.WonderlandNodeLineCfg[] Get()
	{
		return this.m_datas;
	}

	/// <summary>
	/// Returns the first row whose Id matches p_node_line_id. Duplicate ids after the first are
	/// never reached, and no match gives null.
	/// </summary>
	public TDStruct.WonderlandNodeLineCfg GetNodeLineCfg(int p_node_line_id)
	{
		for (int i = 0; i < this.m_datas.Length; i++)
		{
			TDStruct.WonderlandNodeLineCfg wonderlandNodeLineCfg = this.m_datas [i];
			if (wonderlandNodeLineCfg.Id == p_node_line_id)
			{
				return wonderlandNodeLineCfg;
			}
		}
		return null;
	}
}
