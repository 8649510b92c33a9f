/*
 * Keeps the client's friend data in step with the server: c2s_ methods send requests, and the
 * handlers registered in Init replace or patch the friend list, the apply list and the donate
 * counters, then raise ui_friend_refresh or show a tip. The friend list is fetched lazily:
 * mIsRequestFriendData starts true, is cleared when a full list arrives, and is set again by the
 * server's clear-cache message or by Clear. Unless forced, c2s_get_friend_list only reaches the
 * network while that flag is set. Each handler that changes the friend list re-sorts it by donate
 * state, level and friend id.
 */
using UnityEngine;
using System.Collections.Generic;
using NetProtocal;
/// <summary>
/// 好友系统
/// </summary>
public class FriendProxy : Proxy<FriendProxy>
{
    /// <summary>
    /// 剩余赠送次数
    /// </summary>
    public int mRemainDonateNum;
    /// <summary>
    /// 收到赠送次数
    /// </summary>
    public int mReceiveDonateNum;
    /// <summary>
    /// 游戏内好友列表
    /// </summary>
    public List<p_friend> mGameFriendList = new List<p_friend>();
    /// <summary>
    /// 平台类好友列表
    /// </summary>
    public List<p_friend> mPlatformFriendList = new List<p_friend>();
    /// <summary>
    /// Pending friend applications; each entry's mApplyCode is -1 until an agree reply stores the
    /// server's result code.
    /// </summary>
    public List<p_friend> mApplyList = new List<p_friend>();
    /// <summary>
    /// 是否需要 请求好友列表数据
    /// </summary>
    public bool mIsRequestFriendData = false;

    public FriendProxy()
    {
    }

    public override void Init()
    {
        // Starting with the flag set makes the first unforced list request go to the server.
        mIsRequestFriendData = true;
        RegisterNetMsg<s2c_get_friend_list>(serviceNo.s2c_get_friend_list, s2c_get_friend_list);
        RegisterNetMsg<s2c_check_nickname_exists>(serviceNo.s2c_check_nickname_exists, s2c_check_nickname_exists);
        RegisterNetMsg<s2c_friend_apply>(serviceNo.s2c_friend_apply, s2c_friend_apply);
        RegisterNetMsg<s2c_get_friend_apply_list>(serviceNo.s2c_get_friend_apply_list, s2c_get_friend_apply_list);
        RegisterNetMsg<s2c_friend_apply_agree_reply>(serviceNo.s2c_friend_apply_agree_reply, s2c_friend_apply_agree_reply);
        RegisterNetMsg<s2c_friend_apply_reject_reply>(serviceNo.s2c_friend_apply_reject_reply, s2c_friend_apply_reject_reply);
        RegisterNetMsg<s2c_add_friend>(serviceNo.s2c_add_friend, s2c_add_friend);
        RegisterNetMsg<s2c_friend_del>(serviceNo.s2c_friend_del, s2c_friend_del);
        RegisterNetMsg<s2c_friend_donate>(serviceNo.s2c_friend_donate, s2c_friend_donate);
        RegisterNetMsg<s2c_refresh_donate_info>(serviceNo.s2c_refresh_donate_info, s2c_refresh_donate_info);
        RegisterNetMsg<s2c_clear_friend_cache>(serviceNo.s2c_clear_friend_cache, s2c_clear_friend_cache);
        RegisterNetMsg<s2c_refresh_donate_state>(serviceNo.s2c_refresh_donate_state, s2c_refresh_donate_state);
    }

    /// <summary>
    /// Maps donate_state to a descending sort key: can_donate 4, default_donate 3, all_donate 2,
    /// have_donate 1, so can_donate friends come first. Any other state leaves the previous
    /// donateSort unchanged, 0 for a fresh entry.
    /// </summary>
    public void SetDonateSort(p_friend friendData)
    {
        if(friendData.donate_state == e_donate_state.can_donate)
        {
            friendData.donateSort = 4;
        }
        else if(friendData.donate_state == e_donate_state.default_donate)
        {
            friendData.donateSort = 3;
        }
        else if(friendData.donate_state == e_donate_state.all_donate)
        {
            friendData.donateSort = 2;
        }
        else if(friendData.donate_state == e_donate_state.have_donate)
        {
            friendData.donateSort = 1;
        }
    }

    public void SortFriendList()
    {
        // Builds three descending keys named after p_friend members: donateSort, then the private
        // fields _lv and _friend_id, so those names must match the fields exactly.
        List<SortFieldData> sortField = new List<SortFieldData>();
        SortFieldData sortData = new SortFieldData();
        sortData.name = "donateSort";
        sortData.sortType = SortType.Descend;
        sortField.Add(sortData);
        sortData = new SortFieldData();// 等级排序
        sortData.name = "_lv";
        sortData.sortType = SortType.Descend;
        sortField.Add(sortData);
        sortData = new SortFieldData();// 最后保留一个原类型排序
        sortData.name = "_friend_id";
        sortData.sortType = SortType.Descend;
        sortField.Add(sortData);
        // donateSort is recomputed for every friend before sorting, because donate_state may have
        // changed since the key was last set.
        for (int i = 0; i < mGameFriendList.Count; i++)
        {
            SetDonateSort(mGameFriendList[i]);
        }
        GlobalFunction.CustomSort<p_friend>(mGameFriendList, sortField);
    }

    public void c2s_get_friend_list(bool forceRequest = false)
    {
        // A forced request always sends; otherwise a still-valid cache only triggers a refresh
        // from local data and no message goes out.
        if (forceRequest)
        {
            c2s_get_friend_list msg = new c2s_get_friend_list();
            NSocket.GetInstance().SendData(serviceNo.c2s_get_friend_list, msg, false);
        }
        else
        {
            if (mIsRequestFriendData == false)
            {
                GlobalFunction.SendNotification(ENotificationIDs.ui_friend_refresh, null);
            }
            else
            {
                c2s_get_friend_list msg = new c2s_get_friend_list();
                NSocket.GetInstance().SendData(serviceNo.c2s_get_friend_list, msg, false);
            }
        }
    }

    public void s2c_get_friend_list(s2c_get_friend_list s2c)
    {
        // The server list replaces the local one outright, including entries appended earlier by
        // s2c_add_friend.
        mGameFriendList = s2c.friend_list;
        mRemainDonateNum = s2c.left_donate_times;
        mReceiveDonateNum = s2c.receive_donate;
        // Clearing the flag makes later unforced list requests reuse this cached list.
        mIsRequestFriendData = false;
        SortFriendList();
        GlobalFunction.SendNotification(ENotificationIDs.ui_friend_refresh, null);
    }

    public void c2s_check_nickname_exists(string name)
    {
        c2s_check_nickname_exists msg = new c2s_check_nickname_exists();
        msg.nickname = name;
        NSocket.GetInstance().SendData(serviceNo.c2s_check_nickname_exists, msg, false);
    }

    public void s2c_check_nickname_exists(s2c_check_nickname_exists s2c)
    {
        // The result code goes straight to the add-friend UI as the notification argument.
        GlobalFunction.SendNotification(ENotificationIDs.ui_friend_add_refresh, s2c.code);
    }

    public void c2s_friend_apply(string name)
    {
        c2s_friend_apply msg = new c2s_friend_apply();
        msg.nickname = name;
        NSocket.GetInstance().SendData(serviceNo.c2s_friend_apply, msg, false);
    }

    public void s2c_friend_apply(s2c_friend_apply s2c)
    {
        // Only success versus failure is told apart; every error code shows the same tip.
        if (s2c.code == e_code.ok)
        {
            GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(9));
        }
        else
        {
            GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(10));
        }
    }

    public void c2s_get_friend_apply_list()
    {
        c2s_get_friend_apply_list msg = new c2s_get_friend_apply_list();
        NSocket.GetInstance().SendData(serviceNo.c2s_get_friend_apply_list, msg, false);
    }

    public void s2c_get_friend_apply_list(s2c_get_friend_apply_list s2c)
    {
        // Each application starts at -1 so none shows a reply result until the server answers an
        // agree request.
        mApplyList = s2c.apply_list;
        for (int i = 0; i < mApplyList.Count; i++)
        {
            mApplyList[i].mApplyCode = -1;
        }
        GlobalFunction.SendNotification(ENotificationIDs.ui_friend_refresh, null);
    }

    public void c2s_friend_apply_agree_reply(List<long> agreeList)
    {
        // A null list sends nothing, but an empty list is still sent, unlike the reject request
        // which needs at least one id.
        if (agreeList != null)
        {
            c2s_friend_apply_agree_reply msg = new c2s_friend_apply_agree_reply();
            msg.apply_id_list = agreeList;
            NSocket.GetInstance().SendData(serviceNo.c2s_friend_apply_agree_reply, msg, false);
        }
    }

    public void s2c_friend_apply_agree_reply(s2c_friend_apply_agree_reply s2c)
    {
        for (int i = 0; i < s2c.reply_list.Count; i++)
        {
            // Each reply entry is matched to a pending application by id and stores its
            // apply_code; agreed applications stay in mApplyList, and replies for unknown ids are
            // ignored.
            p_friend friend = mApplyList.Find((p_friend item) =>
            {
                return item.friend_id == s2c.reply_list[i].apply_id;
            });
            if (friend != null)
            {
                friend.mApplyCode = (int)s2c.reply_list[i].apply_code;
            }
        }
        GlobalFunction.SendNotification(ENotificationIDs.ui_friend_refresh, null);
    }

    public void c2s_friend_apply_reject_reply(int type, List<long> ignoreList)
    {
        if (ignoreList != null && ignoreList.Count > 0)
        {
            c2s_friend_apply_reject_reply msg = new c2s_friend_apply_reject_reply();
            // op carries the caller's type value unchanged.
            msg.op = type;
            msg.apply_id_list = ignoreList;
            NSocket.GetInstance().SendData(serviceNo.c2s_friend_apply_reject_reply, msg, false);
        }
    }


    public void s2c_friend_apply_reject_reply(s2c_friend_apply_reject_reply s2c)
    {
        // Removes every pending application whose id the server echoes back; ids not in the list
        // are ignored.
        for (int i = 0; i < s2c.apply_id_list.Count; i++)
        {
            mApplyList.RemoveAll(item => item.friend_id == s2c.apply_id_list[i]);
        }
        GlobalFunction.SendNotification(ENotificationIDs.ui_friend_refresh, null);
    }

    public void s2c_add_friend(s2c_add_friend s2c)
    {
        // New friends are appended without a duplicate check, and the list is re-sorted and
        // refreshed even when add_friend_list is null.
        if (s2c.add_friend_list != null)
        {
            for (int i = 0; i < s2c.add_friend_list.Count; i++)
            {
                mGameFriendList.Add(s2c.add_friend_list[i]);
            }
        }
        SortFriendList();
        GlobalFunction.SendNotification(ENotificationIDs.ui_friend_refresh, null);
    }

    public void c2s_friend_del(long friendID)
    {
        c2s_friend_del msg = new c2s_friend_del();
        msg.friend_id = friendID;
        NSocket.GetInstance().SendData(serviceNo.c2s_friend_del, msg, false);
    }

    public void s2c_friend_del(s2c_friend_del s2c)
    {
        // Removes all entries with the deleted id; an unknown id leaves the list as it was but
        // still re-sorts and refreshes.
        mGameFriendList.RemoveAll(item => item.friend_id == s2c.friend_id);
        SortFriendList();
        GlobalFunction.SendNotification(ENotificationIDs.ui_friend_refresh, null);
    }

    public void c2s_friend_donate(long friendID)
    {
        c2s_friend_donate msg = new c2s_friend_donate();
        msg.friend_id = friendID;
        NSocket.GetInstance().SendData(serviceNo.c2s_friend_donate, msg, false);
    }

    public void s2c_friend_donate(s2c_friend_donate s2c)
    {
        // Only a tip and a refresh happen here; the counters and the friend's donate_state change
        // only when the refresh-donate messages arrive.
        if (s2c.code == e_code.ok)
        {
            GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(11));
        }
        else
        {
            GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(12));
        }
        GlobalFunction.SendNotification(ENotificationIDs.ui_friend_refresh, null);
    }

    public void s2c_refresh_donate_info(s2c_refresh_donate_info s2c)
    {
        mReceiveDonateNum = s2c.receive_donate;
        mRemainDonateNum = s2c.left_donate_times;
        GlobalFunction.SendNotification(ENotificationIDs.ui_friend_refresh, null);
    }

    public void s2c_clear_friend_cache(s2c_clear_friend_cache s2c)
    {
        // Marks the cached list stale so the next unforced c2s_get_friend_list call requests it
        // again.
        mIsRequestFriendData = true;
    }

    public void s2c_refresh_donate_state(s2c_refresh_donate_state s2c)
    {
        // Updates the matching friend's donate_state; the list is re-sorted even if no friend
        // matched, and SortFriendList turns the new state into donateSort.
        p_friend friend = mGameFriendList.Find((p_friend item) =>
        {
            return item.friend_id == s2c.friend_id;
        });
        if (friend != null)
        {
            friend.donate_state = s2c.donate_state;
        }
        SortFriendList();
        GlobalFunction.SendNotification(ENotificationIDs.ui_friend_refresh, null);
    }

    public override void Clear()
    {
        // Fresh lists are allocated rather than cleared in place, and the fetch flag is set so the
        // next list request reaches the server.
        mGameFriendList = new List<p_friend>();
        mPlatformFriendList = new List<p_friend>();
        mApplyList = new List<p_friend>();
        mRemainDonateNum = 0;
        mReceiveDonateNum = 0;
        mIsRequestFriendData = true;
    }
}
