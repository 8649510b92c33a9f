/*
 * Loads the TrialShop table and keeps its rows keyed by Id. The table is released from TDRoot
 * right after its rows are copied out.
 */
using System.Collections.Generic;
using TD;

class TrialShopConfig : Singleton<TrialShopConfig>, IConfig
{
    private Dictionary<int, TDStruct.TrialShop> m_Datas
        = new Dictionary<int, TDStruct.TrialShop>();

    public TrialShopConfig()
    {
    }

    public void LoadData(System.Action<bool, string> LoadComplete)
    {
        string tableName = "TrialShop";

        TDRoot.Instance.Open(tableName + ".bytes");

        TDStruct.TrialShop[] _array = TDRoot.Instance.getTable(tableName).GetStructList<TDStruct.TrialShop>(new TDStruct.TrialShop());

        TDRoot.Instance.DeleteTable(tableName);

        for (int i = 0; i < _array.Length; i++)
        {
            // A repeated Id makes Add throw, which stops loading before the callback runs.
            m_Datas.Add(_array[i].Id, _array[i]);
        }

        if (LoadComplete != null)
        {
            LoadComplete.Invoke(true, tableName);
        }
    }

    public TDStruct.TrialShop GetTrialShopById(int iID)
    {
        TDStruct.TrialShop target = null;
        // An unknown id gives null, not an exception.
        m_Datas.TryGetValue(iID, out target);
        return target;
    }
}
