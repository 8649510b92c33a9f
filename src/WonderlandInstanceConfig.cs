/*
 * Caches WonderlandInstanceCfg rows loaded once by LoadData. Get hands back the cached array
 * itself, so changes to its elements are seen by every later lookup. GetInstanceCfg searches that
 * same array.
 */
using System;

internal class WonderlandInstanceConfig : Singleton<WonderlandInstanceConfig>, IConfig
{
	private TDStruct.WonderlandInstanceCfg[] m_datas;

	public void LoadData(Action<bool, string> LoadComplete)
	{
		string text = "WonderlandInstanceCfg";
		TD.Singleton<TD.TDRoot>.Instance.Open(text + ".bytes");
		this.m_datas = TD.Singleton<TD.TDRoot>.Instance.getTable(text).GetStructList<TDStruct.WonderlandInstanceCfg>(new TDStruct.WonderlandInstanceCfg());
		// Safe to drop the table here, since the needed rows were already copied into m_datas.
		TD.Singleton<TD.TDRoot>.Instance.DeleteTable(text);
		if (LoadComplete != null)
		{
			LoadComplete(true, text);
		}
	}

	public TDStruct.WonderlandInstanceCfg[] Get()
	{
		return this.m_datas;
	}

	/// <summary>
	/// Returns the first row whose Id equals the argument, or null when no row matches.
	/// </summary>
	public TDStruct.WonderlandInstanceCfg GetInstanceCfg(int p_instance_id)
	{
		for (int i = 0; i < this.m_datas.Length; i++)
		{
			TDStruct.WonderlandInstanceCfg wonderlandInstanceCfg = this.m_datas [i];
			if (wonderlandInstanceCfg.Id == p_instance_id)
			{
				return wonderlandInstanceCfg;
			}
		}
		return null;
	}
}
