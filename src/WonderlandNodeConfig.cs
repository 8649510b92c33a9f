/*
 * Caches WonderlandNodeCfg rows read from its bytes table. LoadData must complete first, because
 * both accessors read m_datas and it is null before loading.
 */
using System;

internal class WonderlandNodeConfig : Singleton<WonderlandNodeConfig>, IConfig
{
	private TDStruct.WonderlandNodeCfg[] m_datas;

	public void LoadData(Action<bool, string> LoadComplete)
	{
		string text = "WonderlandNodeCfg";
		TD.Singleton<TD.TDRoot>.Instance.Open(text + ".bytes");
		// The rows are taken from the table before DeleteTable runs, so this order must be kept.
		this.m_datas = TD.Singleton<TD.TDRoot>.Instance.getTable(text).GetStructList<TDStruct.WonderlandNodeCfg>(new TDStruct.WonderlandNodeCfg());
		TD.Singleton<TD.TDRoot>.Instance.DeleteTable(text);
		if (LoadComplete != null)
		{
			LoadComplete(true, text);
		}
	}

	public TDStruct.WonderlandNodeCfg[] Get()
	{
		return this.m_datas;
	}

	/// <summary>
	/// Walks the array in order and returns the first node with a matching Id. An unknown id yields
	/// null.
	/// </summary>
	public TDStruct.WonderlandNodeCfg GetNodeCfg(int p_node_id)
	{
		for (int i = 0; i < this.m_datas.Length; i++)
		{
			TDStruct.WonderlandNodeCfg wonderlandNodeCfg = this.m_datas [i];
			if (wonderlandNodeCfg.Id == p_node_id)
			{
				return wonderlandNodeCfg;
			}
		}
		return null;
	}
}
