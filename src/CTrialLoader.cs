/*
 * Loads and unloads the shared resources of a trial area as one loader step, shown behind a
 * curtain and pre-rendered. The resource list comes from BuildResList, which reads the trial ID
 * and floor from the static CTrialLoaderParam that the constructor stores, and the list is then
 * cached in a static field. On unload and on load finish, the type of the neighbouring loader
 * decides what happens to the CTrialManager singleton. Moving to or from PVE clears or enters the
 * trial. Moving to or from Battle only hides or re-shows it and keeps its resources loaded.
 */
using System.Collections.Generic;
using Game.Loading;
using UnityEngine;

/// <summary>
/// 试炼之地公共资源加载
/// </summary>
public class CTrialLoader : Loader
{
    /// <summary>
    /// Static, so each new instance overwrites it and the static BuildResList can read the trial ID
    /// and floor without an instance.
    /// </summary>
    static private CTrialLoaderParam m_LoaderParam;
    public CTrialLoader(CTrialLoaderParam param)
    {
        m_LoaderParam = param;
    }
    public override LoaderType LoaderType
    {
        get { return LoaderType.Trial; }
    }
    public override bool IsPreRender()
    {
        return true;
    }
    public override bool UseCurtain()
    {
        return true;
    }
    /// <summary>
    /// The unload start goes through base.OnStartUnload.
    /// </summary>
    public override void OnStartUnload(System.Action p_on_execute_unload, ILoader p_next_loader)
    {
        base.OnStartUnload(p_on_execute_unload, p_next_loader);
    }
    public override void OnUnload(ILoader p_next_loader)
    {
        base.OnUnload(p_next_loader);

        // A null next loader gets a full clear and leaves the audio alone; every non-null next
        // loader stops the trial audio first.
        if(null == p_next_loader)
        {
            Singleton<CTrialManager>.instance.Clear();
            return;
        }

        CTrialManager.StopTrialAudio();
        switch(p_next_loader.LoaderType)
        {
            case LoaderType.PVE:
                Singleton<CTrialManager>.instance.Clear();
                break;
            case LoaderType.Battle:
                // A battle only hides the trial and keeps manager state, so OnLoadABFinish can
                // show it again when the battle loader hands back.
                Singleton<CTrialManager>.instance.Visible = false;
                break;
            default:
                break;
        }
    }

    public override List<ILoadingItemInfo> GetUnloadList(ILoader p_next_loader)
    {
        // Only a move to PVE releases the trial resources; for Battle and other types null is
        // returned, so the assets stay loaded for the return trip.
        switch(p_next_loader.LoaderType)
        {
            case LoaderType.PVE:
                return GetResList();
            case LoaderType.Battle:
                return null;
            default:
                break;
        }
        return null;
    }

    public override void OnStartLoad(System.Action p_on_execute_load, ILoader p_pre_loader)
    {
        base.OnStartLoad(p_on_execute_load, p_pre_loader);
    }
    public override List<ILoadingItemInfo> GetLoadList()
    {
        return GetResList();
    }
    public override void OnLoadABFinish(System.Action p_on_load_complete, ILoader p_pre_loader)
    {
        // Mirrors OnUnload: arriving from PVE runs the full trial entry, while arriving from
        // Battle resumes audio for the current trial and re-shows it. Base runs last, after this
        // state is restored.
        switch(p_pre_loader.LoaderType)
        {
            case LoaderType.PVE:
                Singleton<CTrialManager>.instance.OnEnterTrial();
                break;
            case LoaderType.Battle:
                CTrialManager.PlayTrialAudio(Singleton<CTrialManager>.instance.CurrentTrialID);
                Singleton<CTrialManager>.instance.Visible = true;
                break;
            default:
                break;
        }
        base.OnLoadABFinish(p_on_load_complete, p_pre_loader);
    }

    public override void OnLoadingFinish()
    {
        Singleton<CTrialManager>.instance.OnLoadABFinish();
    }

    List<ILoadingItemInfo> GetResList()
    {
        // Lazy cache: the first call builds the list and every later call returns that same list
        // object.
        if(null == m_listLoading)
        {
            m_listLoading = BuildResList();
        }
        return m_listLoading;
    }

    /// <summary>
    /// Shared by every CTrialLoader instance, so both the load and unload paths hand out this one
    /// list once it is set.
    /// </summary>
    static List<ILoadingItemInfo> m_listLoading = null;

    public static List<ILoadingItemInfo> BuildResList()
    {
        List<ILoadingItemInfo> listLoading = new List<ILoadingItemInfo>();

        TDStruct.Trial trial = Singleton<TrialConfig>.instance.GetTrialById(m_LoaderParam.TrialID);
        // An unknown trial ID gives an empty list rather than null, so the caller still gets a
        // list to iterate.
        if (null == trial)
        {
            Debug.Log("trial id not exist " + m_LoaderParam.TrialID + ". CTrialLoader::BuildLoadingList() fail");
            return listLoading;
        }

        // The first entry is the scene prefab for the chosen floor; five fixed prefabs follow it.
        listLoading.Add(new LoadingItemInfo(CTrialScene.GetSceneRes(trial, m_LoaderParam.TrialFloorIndex), LoadingAssetType.Model_Prefab));

        listLoading.Add(new LoadingItemInfo("s_shilian_qipao_likai", LoadingAssetType.Model_Prefab));
        listLoading.Add(new LoadingItemInfo("s_shilian_qipao_shiqu", LoadingAssetType.Model_Prefab));
        listLoading.Add(new LoadingItemInfo("s_shilian_qipao_xina", LoadingAssetType.Model_Prefab));
        listLoading.Add(new LoadingItemInfo("s_shilian_qipao_goumai", LoadingAssetType.Model_Prefab));
        listLoading.Add(new LoadingItemInfo("s_shilian_qipao_dakai", LoadingAssetType.Model_Prefab));

        return listLoading;
    }

    public override string GetDescription()
    {
        return "TrialLoader";
    }
}

public class CTrialLoaderParam
{
    private int m_iTrialID = -1;
    private int m_iTrialFloorIndex = -1;

    public CTrialLoaderParam(int iTrialID, int iTrialFloorIndex)
    {
        m_iTrialID = iTrialID;
        m_iTrialFloorIndex = iTrialFloorIndex;
    }

    public int TrialID
    {
        get { return m_iTrialID; }
    }

    public int TrialFloorIndex
    {
        get { return m_iTrialFloorIndex; }
    }
}
