/*
 * Loads six arena tables in a fixed order through the TDRoot singleton, each by opening its .bytes
 * file, copying the rows out and deleting the table, then keeps them in fields for the getters
 * below. Robots are keyed by Robot_id, buy costs by purchase count, and first-rank rewards are
 * held in reversed file order for the rank scans. Getters assume LoadData has run; before that the
 * dictionaries and the list are null.
 */
using System;
using System.Collections.Generic;
using TD;

class ArenaConfig : Singleton<ArenaConfig>, IConfig
{

    private TDStruct.Arena arenaInfo;
    private Dictionary<int, TDStruct.ArenaMajorRobot> actorDic;
    private Dictionary<int, TDStruct.ArenaPartnerRobot> partnerDic;
    private List<TDStruct.ArenaFirstReward> rewardList;
    private Dictionary<int, int> buyDic;
    private TDStruct.ArenaShopRefresh[] shopRefreshCostArr;

    public void LoadData(Action<bool, string> LoadComplete)
    {
        LoadArenaConfig();
        LoadRobotActor();
        LoadRobotPartner();
        LoadRewardConfig();
        LoadBuyTimes();
        LoadArenaShopRefreshCost();
        if (LoadComplete != null)
        {
            // Reports null rather than a table name, unlike the single-table configs.
            LoadComplete(true, null);
        }
    }

    void LoadArenaConfig()
    {
        string name = "Arena";
        string fileName = name + ".bytes";
        TD.Singleton<TD.TDRoot>.Instance.Open(fileName);
        TDStruct.Arena[] arr = TD.Singleton<TDRoot>.Instance.getTable(name).GetStructList(new TDStruct.Arena());
        TD.Singleton<TDRoot>.Instance.DeleteTable(name);
        if (arr.Length > 0)
        {
            // Only the first row is kept; an empty table leaves arenaInfo null.
            arenaInfo = arr[0];
        }
    }

    void LoadRobotActor()
    {
        string name = "ArenaMajorRobot";
        string fileName = name + ".bytes";
        TD.Singleton<TD.TDRoot>.Instance.Open(fileName);
        TDStruct.ArenaMajorRobot[] arr = TD.Singleton<TDRoot>.Instance.getTable(name).GetStructList(new TDStruct.ArenaMajorRobot());
        TD.Singleton<TDRoot>.Instance.DeleteTable(name);
        actorDic = new Dictionary<int, TDStruct.ArenaMajorRobot>(arr.Length);
        for (int i = 0; i < arr.Length; i++)
        {
            // A repeated Robot_id makes Add throw.
            actorDic.Add(arr[i].Robot_id, arr[i]);
        }
    }

    void LoadRobotPartner()
    {
        string name = "ArenaPartnerRobot";
        string fileName = name + ".bytes";
        TD.Singleton<TD.TDRoot>.Instance.Open(fileName);
        TDStruct.ArenaPartnerRobot[] arr = TD.Singleton<TDRoot>.Instance.getTable(name).GetStructList(new TDStruct.ArenaPartnerRobot());
        TD.Singleton<TDRoot>.Instance.DeleteTable(name);
        partnerDic = new Dictionary<int, TDStruct.ArenaPartnerRobot>(arr.Length);
        for (int i = 0; i < arr.Length; i++)
        {
            partnerDic.Add(arr[i].Robot_id, arr[i]);
        }
    }

    void LoadRewardConfig()
    {
        string name = "ArenaFirstReward";
        string fileName = name + ".bytes";
        TD.Singleton<TD.TDRoot>.Instance.Open(fileName);
        TDStruct.ArenaFirstReward[] arr = TD.Singleton<TDRoot>.Instance.getTable(name).GetStructList(new TDStruct.ArenaFirstReward());
        TD.Singleton<TDRoot>.Instance.DeleteTable(name);
        rewardList = new List<TDStruct.ArenaFirstReward>(arr.Length);
        for (int i = 0; i < arr.Length; i++)
        {
            rewardList.Add(arr[i]);
        }
        // Both reward scans walk this reversed order. GetRewardId stops at the first row whose
        // Need_rank is below the asked rank, so it expects all rows reaching that rank to come
        // first.
        rewardList.Reverse();
    }

    void LoadBuyTimes()
    {
        string name = "ArenaBuyTimes";
        string fileName = name + ".bytes";
        TD.Singleton<TD.TDRoot>.Instance.Open(fileName);
        TDStruct.ArenaBuyTimes[] arr = TD.Singleton<TDRoot>.Instance.getTable(name).GetStructList(new TDStruct.ArenaBuyTimes());
        TD.Singleton<TDRoot>.Instance.DeleteTable(name);
        buyDic = new Dictionary<int, int>(arr.Length);
        for (int i = 0; i < arr.Length; i++)
        {
            // Maps a purchase count to its gold cost; a repeated Times value makes Add throw.
            buyDic.Add(arr[i].Times, arr[i].Gold);
        }
    }

    void LoadArenaShopRefreshCost()
    {
        string name = "ArenaShopRefresh";
        string fileName = name + ".bytes";
        TD.Singleton<TD.TDRoot>.Instance.Open(fileName);
        shopRefreshCostArr = TD.Singleton<TDRoot>.Instance.getTable(name).GetStructList(new TDStruct.ArenaShopRefresh());
        TD.Singleton<TDRoot>.Instance.DeleteTable(name);
    }

    public TDStruct.Arena GetInfo()
    {
        return arenaInfo;
    }

    public TDStruct.ArenaMajorRobot GetActorCfg(int actorId)
    {
        TDStruct.ArenaMajorRobot r;
        actorDic.TryGetValue(actorId, out r);
        return r;
    }

    public TDStruct.ArenaPartnerRobot GetPartnerCfg(int partnerId)
    {
        TDStruct.ArenaPartnerRobot r;
        partnerDic.TryGetValue(partnerId, out r);
        return r;
    }

    public List<int> GetRewardList(int rank)
    {
        List<int> rewards = new List<int>();
        for (int i = 0; i < rewardList.Count; i++)
        {
            // Collects every reward whose Need_rank is at least rank, e.g. rank 50 takes rows
            // needing 100 or 50 but not 10.
            if (rewardList[i].Need_rank >= rank)
            {
                rewards.Add(rewardList[i].Reward_id);
            }
        }
        return rewards;
    }

    public bool GetRewardId(int rank, List<int> alreadyList, out TDStruct.ArenaFirstReward rewardInfo)
    {
        rewardInfo = null;
        for (int i = 0; i < rewardList.Count; i++)
        {
            // Assigned before the test, so a false return from the else branch leaves rewardInfo
            // on the row that ended the scan rather than null.
            rewardInfo = rewardList[i];
            if (rewardList[i].Need_rank >= rank)
            {
                // Skips rewards already in alreadyList and keeps looking.
                if (!alreadyList.Contains(rewardList[i].Reward_id))
                {
                    return true;
                }
            }
            else
            {
                return false;
            }
        }
        // Reached only when every row qualified and all were already claimed, or when the list is
        // empty.
        rewardInfo = null;
        return false;
    }

    public int GetTimesCost(int times)
    {
        // Counts above 20 cost the same as the 20th purchase, e.g. times 25 looks up key 20.
        if (times > 20)
        {
            times = 20;
        }

        int gold;
        // A count with no row leaves gold at 0.
        buyDic.TryGetValue(times, out gold);
        return gold;
    }

    public TDStruct.ArenaShopRefresh GetShopRefreshCost()
    {
        // Returns only the first row; an empty table makes this index throw.
        return shopRefreshCostArr[0];
    }

}
