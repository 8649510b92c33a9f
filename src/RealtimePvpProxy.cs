/*
 * Client state and message handling for the realtime PvP ranking match. Each request method builds
 * a message and sends it through NSocket, and the matching s2c handler registered in Init updates
 * the cached state and raises a UI notification. The info reply sets mPvpInfo, which the sign,
 * match, cancel, formation and timeout handlers all change. Because of this, the match, cancel and
 * formation calls expect an info reply to have arrived first. Rank pages are merged into one list
 * keyed by rank and sorted.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using DG.Tweening;
using NetProtocal;
using ProtoBuf;
public class RealtimePvpProxy : Proxy<RealtimePvpProxy>
{
	/// <summary>
	/// The latest info reply; it is swapped out on each info response and holds the client-side
	/// in-flight flags.
	/// </summary>
	public NetProtocal.s2c_get_realtime_pvp_info mPvpInfo;
	public NetProtocal.s2c_realtime_pvp_result mPvpResult;
	public NetProtocal.s2c_realtime_pvp_get_base_info mPvpMatchInfo;
	public int mNewestPageTime = 0;
	/// <summary>
	/// Merged rank entries from every page received, one entry per rank value, kept in ascending
	/// rank order.
	/// </summary>
	public List<NetProtocal.p_realtime_pvp_rank> mRankList = new List<NetProtocal.p_realtime_pvp_rank>();
	public Dictionary<int,int> mPageRequestTimeDic = new Dictionary<int, int>();

	public override void Init()
	{
		RegisterNetMsg<NetProtocal.s2c_get_realtime_pvp_state>(NetProtocal.serviceNo.s2c_get_realtime_pvp_state, s2c_get_realtime_pvp_state);
		RegisterNetMsg<NetProtocal.s2c_get_realtime_pvp_info>(NetProtocal.serviceNo.s2c_get_realtime_pvp_info, s2c_get_realtime_pvp_info);
		RegisterNetMsg<NetProtocal.s2c_get_realtime_pvp_rank>(NetProtocal.serviceNo.s2c_get_realtime_pvp_rank, s2c_get_realtime_pvp_rank);
		RegisterNetMsg<NetProtocal.s2c_realtime_pvp_sign>(NetProtocal.serviceNo.s2c_realtime_pvp_sign, s2c_realtime_pvp_sign);
		RegisterNetMsg<NetProtocal.s2c_realtime_pvp_match>(NetProtocal.serviceNo.s2c_realtime_pvp_match, s2c_realtime_pvp_match);
		RegisterNetMsg<NetProtocal.s2c_realtime_pvp_cancel_match>(NetProtocal.serviceNo.s2c_realtime_pvp_cancel_match, s2c_realtime_pvp_cancel_match);
		RegisterNetMsg<NetProtocal.s2c_realtime_pvp_camp>(NetProtocal.serviceNo.s2c_realtime_pvp_camp, s2c_realtime_pvp_camp);
		RegisterNetMsg<NetProtocal.s2c_realtime_pvp_match_over_time>(NetProtocal.serviceNo.s2c_realtime_pvp_match_over_time, s2c_realtime_pvp_match_over_time);
		RegisterNetMsg<NetProtocal.s2c_realtime_pvp_result>(NetProtocal.serviceNo.s2c_realtime_pvp_result, s2c_realtime_pvp_result);
		RegisterNetMsg<NetProtocal.s2c_realtime_pvp_get_base_info>(NetProtocal.serviceNo.s2c_realtime_pvp_get_base_info, s2c_realtime_pvp_get_base_info);
	}

  /// <summary>
  /// Resets the rank paging state in place but keeps the cached replies; Clear drops everything
  /// instead.
  /// </summary>
  public void InitData()
  {
    mNewestPageTime = 0;
    mPageRequestTimeDic.Clear();
    mRankList.Clear();
  }

  /// <summary>
  /// Orders mRankList ascending by the member named by the string "_rank", through
  /// GlobalFunction.CustomSort.
  /// </summary>
  public void SortRankData()
  {
    List<SortFieldData> listSort = new List<SortFieldData>();
    SortFieldData fieldData = new SortFieldData();
    fieldData.name = "_rank";
    fieldData.sortType = SortType.Ascend;
    listSort.Add(fieldData);
    GlobalFunction.CustomSort(mRankList, listSort);
  }

  /// <summary>
  /// True while a match request waits for its reply or after the server has accepted matching;
  /// false while no info reply has arrived.
  /// </summary>
  public bool IsMathing()
  {
    if (mPvpInfo != null)
    {
      if (mPvpInfo.mIsClickMatch || mPvpInfo.mIsMatch)
      {
        return true;
      }
    }
    return false;
  }

  /// <summary>
  /// 战斗结束
  /// </summary>
  public void BattleEnd()
  {
    // Asks for the info again after a battle so that mPvpInfo and the UI show the new state.
    c2s_get_realtime_pvp_info();
  }


  #region 请求个人积分赛状态

  /// 请求个人积分赛状态
  public void c2s_get_realtime_pvp_state()
  {
    NetProtocal.c2s_get_realtime_pvp_state send = new NetProtocal.c2s_get_realtime_pvp_state();
    NSocket.GetInstance().SendData((ushort)NetProtocal.serviceNo.c2s_get_realtime_pvp_state, send, false);
  }
  /// 请求个人积分赛状态
  public void s2c_get_realtime_pvp_state(NetProtocal.s2c_get_realtime_pvp_state s2c)
  {
    GlobalFunction.SendNotification(ENotificationIDs.ui_pvpactive_main_refresh_realtime_pvp_state, s2c.state1);
  }
  #endregion  

  #region 请求个人积分赛信息

  /// 请求个人积分赛信息
  public void c2s_get_realtime_pvp_info()
  {
    NetProtocal.c2s_get_realtime_pvp_info send = new NetProtocal.c2s_get_realtime_pvp_info();
    NSocket.GetInstance().SendData((ushort)NetProtocal.serviceNo.c2s_get_realtime_pvp_info, send, false);
  }
  /// 请求个人积分赛信息
  public void s2c_get_realtime_pvp_info(NetProtocal.s2c_get_realtime_pvp_info s2c)
  {
    // Replaces the whole cached object. This also resets the three client-side flags to false,
    // because a newly deserialized reply carries their initial values.
    mPvpInfo = s2c;
    GlobalFunction.SendNotification(ENotificationIDs.ui_realtime_pvp_init, null);
  }
  #endregion  

  #region 请求个人积分赛排名

  /// 请求个人积分赛排名
  public void c2s_get_realtime_pvp_rank(int page)
  {
    NetProtocal.c2s_get_realtime_pvp_rank send = new NetProtocal.c2s_get_realtime_pvp_rank();
    send.page = page;
    NSocket.GetInstance().SendData((ushort)NetProtocal.serviceNo.c2s_get_realtime_pvp_rank, send, false);
  }
  /// 请求个人积分赛排名
  public void s2c_get_realtime_pvp_rank(NetProtocal.s2c_get_realtime_pvp_rank s2c)
  {
    // Merges by rank value: an entry whose rank is already held replaces the old one, and any
    // other entry is appended. For example, holding ranks 1-10 and receiving 6-15 overwrites 6-10
    // and adds 11-15, so asking for a page again does not create duplicates.
    for (int i = 0; i < s2c.ranks.Count; i++)
    {
      int index = mRankList.FindIndex((item) => { return item.rank == s2c.ranks[i].rank; });
      if (index == -1)
      {
        mRankList.Add(s2c.ranks[i]);
      }
      else
      {
        mRankList[index] = s2c.ranks[i];
      }
    }
    SortRankData();
    GlobalFunction.SendNotification(ENotificationIDs.ui_realtime_pvp_rank, null);
  }
  #endregion  

  #region 请求报名积分赛

  /// 请求报名积分赛
  public void c2s_realtime_pvp_sign()
  {
    NetProtocal.c2s_realtime_pvp_sign send = new NetProtocal.c2s_realtime_pvp_sign();
    NSocket.GetInstance().SendData((ushort)NetProtocal.serviceNo.c2s_realtime_pvp_sign, send, false);
  }
  /// 请求报名积分赛
  public void s2c_realtime_pvp_sign(NetProtocal.s2c_realtime_pvp_sign s2c)
  {
    // Only a success code changes state. Setting sign locally lets the UI refresh without another
    // info request.
    if (s2c.code == NetProtocal.e_code.ok)
    {
      if (mPvpInfo != null)
      {
        mPvpInfo.sign = 1;
      }
      GlobalFunction.ShowTipsWords(CommonMsgConfig.instance.GetString(1115));
      GlobalFunction.SendNotification(ENotificationIDs.ui_realtime_pvp_sign, null);
    }
    else
    {

    }
  }
  #endregion  

  #region 请求开始匹配

  /// 请求开始匹配
  public void c2s_realtime_pvp_match()
  {
    // The click flag stops repeated sends until the reply clears it.
    if(!mPvpInfo.mIsClickMatch)
    {
      mPvpInfo.mIsClickMatch = true;
      NetProtocal.c2s_realtime_pvp_match send = new NetProtocal.c2s_realtime_pvp_match();
      NSocket.GetInstance().SendData((ushort)NetProtocal.serviceNo.c2s_realtime_pvp_match, send, false);
    }
  }
  /// 请求开始匹配
  public void s2c_realtime_pvp_match(NetProtocal.s2c_realtime_pvp_match s2c)
  {
    // Cleared before the code is checked, so a refused request can be tried again.
    mPvpInfo.mIsClickMatch = false;
    if (s2c.code == NetProtocal.e_code.ok)
    {
      mPvpInfo.mIsMatch = true;
      GlobalFunction.SendNotification(ENotificationIDs.ui_realtime_pvp_start_match, null);
    }
    else if (s2c.code == NetProtocal.e_code.e_score_match_count_not_enough)
    {
      ui_energy.OpenPanel(false);
    }
    else if (s2c.code == NetProtocal.e_code.e_score_match_punish_time)
    {
      // Remaining penalty time measured against the server clock; a negative result is shown as 1.
      // For example, punish_time 1000 and server time 1040 give -40, which is shown as 1.
      int tim = mPvpInfo.punish_time - TimerManager.instance.GetServerTime();
      if(tim < 0)
      {
        tim = 1;
      }
      GlobalFunction.ShowTipsWords(string.Format(CommonMsgConfig.instance.GetString(1116), tim));
    }
    else if (s2c.code == NetProtocal.e_code.e_score_match_player_unsigned)
    {
      GlobalFunction.ShowTipsWords(CommonMsgConfig.instance.GetString(1117));
    }
  }
  #endregion  

  #region 请求取消匹配

  /// 请求取消匹配
  public void c2s_realtime_pvp_cancel_match()
  {
    // Same guard as for matching: only one cancel request waits for a reply at a time.
    if (!mPvpInfo.mIsClickCancel)
    {
      mPvpInfo.mIsClickCancel = true;
      NetProtocal.c2s_realtime_pvp_cancel_match send = new NetProtocal.c2s_realtime_pvp_cancel_match();
      NSocket.GetInstance().SendData((ushort)NetProtocal.serviceNo.c2s_realtime_pvp_cancel_match, send, false);
    }
  }
  /// 请求取消匹配
  public void s2c_realtime_pvp_cancel_match(NetProtocal.s2c_realtime_pvp_cancel_match s2c)
  {
    mPvpInfo.mIsClickCancel = false;
    if (s2c.code == NetProtocal.e_code.ok)
    {
      mPvpInfo.mIsMatch = false;
      GlobalFunction.SendNotification(ENotificationIDs.ui_realtime_pvp_cancel_match, null);
    }
    else
    {

    }
  }
  #endregion  

  #region 请求阵容变更

  /// 请求阵容变更
  public void c2s_realtime_pvp_camp(NetProtocal.p_formation formation)
  {
    // Updates the cached formation and notifies both the PvP partner view and the dungeon
    // formation view before sending, so the UI changes without waiting for the server.
    mPvpInfo.formation = formation;
    GlobalFunction.SendNotification(ENotificationIDs.ui_realtime_pvp_refresh_partner, null);

    NetProtocal.p_dungeon_info dungeonInfo = new NetProtocal.p_dungeon_info();
    dungeonInfo.formation = formation;
    dungeonInfo.mGroupType = ui_dungeon_change_GroupType.e_realtime_pvp;
    GlobalFunction.SendNotification(ENotificationIDs.ui_dungeon_change, dungeonInfo);

    NetProtocal.c2s_realtime_pvp_camp send = new NetProtocal.c2s_realtime_pvp_camp();
    send.formation = formation;
    NSocket.GetInstance().SendData((ushort)NetProtocal.serviceNo.c2s_realtime_pvp_camp, send, false);
  }
  /// 请求阵容变更
  public void s2c_realtime_pvp_camp(NetProtocal.s2c_realtime_pvp_camp s2c)
  {
    if (s2c.code == NetProtocal.e_code.ok)
    {

    }
  }
  #endregion  

  #region 匹配超时

  /// 匹配超时
  public void s2c_realtime_pvp_match_over_time(NetProtocal.s2c_realtime_pvp_match_over_time s2c)
  {
    // A timeout ends matching on the client and tells the player.
    Instance.mPvpInfo.mIsMatch = false;
    GlobalFunction.ShowTipsWords(CommonMsgConfig.instance.GetString(1118));
    GlobalFunction.SendNotification(ENotificationIDs.ui_realtime_pvp_match_timeout, null);
  }
  #endregion

  #region 战斗结果

  /// 战斗结果
  public void s2c_realtime_pvp_result(NetProtocal.s2c_realtime_pvp_result s2c)
  {
    // Stored without a notification; code that needs the result reads it from here.
    mPvpResult = s2c;
  }

  #endregion

    #region 获取匹配到对手基础信息

    /// 获取匹配到对手基础信息
    public void c2s_realtime_pvp_get_base_info(Int64 playerID)
    {
      NetProtocal.c2s_realtime_pvp_get_base_info send = new NetProtocal.c2s_realtime_pvp_get_base_info();
      send.playerID = playerID;
      NSocket.GetInstance().SendData((ushort)NetProtocal.serviceNo.c2s_realtime_pvp_get_base_info, send, false);
    }
    /// 获取匹配到对手基础信息
    public void s2c_realtime_pvp_get_base_info(NetProtocal.s2c_realtime_pvp_get_base_info s2c)
    {
      mPvpMatchInfo = s2c;
      GlobalFunction.SendNotification(ENotificationIDs.ui_realtime_pvp_match_refresh, null);
    }

    

    #endregion  

  /// <summary>
  /// Assigns new collections instead of clearing the old ones, so lists handed out earlier keep
  /// their contents.
  /// </summary>
  public override void Clear()
  {
    mPvpInfo = null;
    mPvpResult = null;
    mPvpMatchInfo = null;
    mRankList = new List<NetProtocal.p_realtime_pvp_rank>();
    mPageRequestTimeDic = new Dictionary<int, int>();
    mNewestPageTime = 0;
  }
}
