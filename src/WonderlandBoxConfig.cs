/*
 * Caches the WonderlandBox table rows. LoadData must run before GetAll or Get, because m_datas
 * stays null until then.
 */
using System;

internal class WonderlandBoxConfig : Singleton<WonderlandBoxConfig>, IConfig
{
	private TDStruct.WonderlandBox[] m_datas;

	public void LoadData(Action<bool, string> LoadComplete)
	{
		string text = "WonderlandBox";
		TD.Singleton<TD.TDRoot>.Instance.Open(text + ".bytes");
		// The rows are copied out here, before DeleteTable releases the loaded table.
		this.m_datas = TD.Singleton<TD.TDRoot>.Instance.getTable(text).GetStructList<TDStruct.WonderlandBox>(new TDStruct.WonderlandBox());
		TD.Singleton<TD.TDRoot>.Instance.DeleteTable(text);
		if (LoadComplete != null)
		{
			LoadComplete(true, text);
		}
	}

	public TDStruct.WonderlandBox[] GetAll()
	{
		return this.m_datas;
	}

	/// <summary>
	/// Scans the rows in order and returns the first whose Box_id matches, or null if none does.
	/// </summary>
	public TDStruct.WonderlandBox Get(int id)
	{
		for (int i = 0; i < this.m_datas.Length; i++)
		{
			if (this.m_datas [i].Box_id == id)
			{
				return this.m_datas [i];
			}
		}
		return null;
	}
}
