/*
 * Caches the Wonderland table rows. LoadData opens the bytes file, copies the rows, releases the
 * table, and then always reports true with the table name to the optional callback.
 */
using System;

internal class WonderlandConfig : Singleton<WonderlandConfig>, IConfig
{
	private TDStruct.Wonderland[] m_datas;

	public void LoadData(Action<bool, string> LoadComplete)
	{
		string text = "Wonderland";
		TD.Singleton<TD.TDRoot>.Instance.Open(text + ".bytes");
		this.m_datas = TD.Singleton<TD.TDRoot>.Instance.getTable(text).GetStructList<TDStruct.Wonderland>(new TDStruct.Wonderland());
		TD.Singleton<TD.TDRoot>.Instance.DeleteTable(text);
		if (LoadComplete != null)
		{
			LoadComplete(true, text);
		}
	}

	/// <summary>
	/// Linear search by Wonderland_id. The first match wins, and a missing id gives null.
	/// </summary>
	public TDStruct.Wonderland Get(int p_wonder_id)
	{
		for (int i = 0; i < this.m_datas.Length; i++)
		{
			if (this.m_datas [i].Wonderland_id == p_wonder_id)
			{
				return this.m_datas [i];
			}
		}
		return null;
	}
}
