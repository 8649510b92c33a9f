/*
 * Keeps the client's copy of the player's achievement records and answers progress and red-point
 * queries from it. A full list from the server replaces the cache, update pushes merge into it by
 * achieveID, and a successful reward claim requests the full list again. Config rows with an empty
 * Pic count as achievements grouped by Chapter, and rows with a Pic count as collectibles matched
 * by Id. Both kinds feed the one e_achievement red point.
 */
using System.Collections.Generic;
using NetProtocal;

internal class AchievementProxy : Proxy<AchievementProxy>
{
    /// <summary>
    /// Numbering starts at 1, so notComplete is 1, notReward 2 and reward 3. Record state ints are
    /// compared against these values cast to int.
    /// </summary>
    public enum RewardStateEnum
    {
        notComplete = 1,  // 未达成
        notReward,        // 未领取
        reward,           // 已领取
    }
    int m_cache_achieve_id;
    List<p_achieve_info> achieveList = new List<p_achieve_info>();
    public List<p_achieve_info> AchieveList { get { return achieveList; } }
    public override void Init()
    {
        // 接收服务器同步上来的数据
        RegisterNetMsg<s2c_achieve_list>(serviceNo.s2c_achieve_list, s2c_achieve_list);
        // 领取成就奖励
        RegisterNetMsg<s2c_get_achieve_reward>(serviceNo.s2c_get_achieve_reward, s2c_get_reward);
        // 推送更新成就
        RegisterNetMsg<s2c_update_achieve>(serviceNo.s2c_update_achieve, s2c_update_achieve);
    }

    /// <summary>
    /// Counts records in the chapter whose state is anything but notComplete, so both unclaimed and
    /// claimed ones count. For chapter 2 with records in states 1, 2 and 3, the result is 2. Ids
    /// with no config row are skipped.
    /// </summary>
    public int GetChapterProgress(int chapterId)
    {
        int count = 0;
        for (int i = 0; i < achieveList.Count; i++)
        {
            var info = achieveList[i];
            var cfg = AchievementConfig.instance.Get(info.achieveID);
			if (cfg == null)
				continue;
            if (cfg.Chapter == chapterId && info.state != (int)RewardStateEnum.notComplete)
                count++;
        }
        return count;
    }

    /// <summary>
    /// An unknown id gets a fresh notComplete record with content 0, which is not added to the
    /// list, so callers never receive null.
    /// </summary>
    public p_achieve_info GetAchieveInfo(int achieveId)
    {
        p_achieve_info info = achieveList.Find((p_achieve_info p) => { return p.achieveID == achieveId; });
        if (info == null)
        {
            info = new p_achieve_info()
            {
                achieveID = achieveId,
                content = 0,
                state = (int)RewardStateEnum.notComplete,
            };
        }
        return info;
    }

    //c2s 请求成就列表
    public void c2s_achieve_list()
    {
        NSocket.GetInstance().SendData(serviceNo.c2s_achieve_list, null, true);
    }
    //s2c 接收成就列表
    void s2c_achieve_list(s2c_achieve_list s2c)
    {
        // Replaces the list reference, so code still holding the earlier AchieveList keeps the old
        // object.
        this.achieveList = s2c.achieve_list;
        GlobalFunction.SendNotification(ENotificationIDs.ui_achieve_list, null);

        // The red point is removed only here, when no unclaimed achievement or collectible remains
        // across all chapters.
        if (!IsRedAchievement() && !IsRedCollect())
        {
            Proxy<RedPointProxy>.Instance.SubRedPoint(RedPointEnum.e_achievement);
        }
    }

    //c2s 领取成就奖励
    public void c2s_get_achieve_reward(int achieveId)
    {
        m_cache_achieve_id = achieveId;
        c2s_get_achieve_reward c2s = new c2s_get_achieve_reward()
        {
            achieveID = achieveId
        };
        NSocket.GetInstance().SendData(serviceNo.c2s_get_achieve_reward, c2s, false);
    }
    //s2c 接收领取成就奖励
    void s2c_get_reward(s2c_get_achieve_reward s2c)
    {
        // A failed claim shows the error for its code and leaves the cache unchanged.
        if(s2c.code != e_code.ok)
        { ErrorMsg.ShowErrMsg(s2c.code); return; }
        GlobalFunction.ShowTipsWords(CommonMsgConfig.instance.GetString(48));
        // The full list is requested again, and its reply refreshes the states and re-checks the
        // red point.
        c2s_achieve_list();
    }
    //s2c 推送成就更新
    void s2c_update_achieve(s2c_update_achieve s2c)
    {
        List<p_achieve_info> list = s2c.achieve;
        for (int i = 0; i < list.Count; i++)
        {
            p_achieve_info info = list[i];
            int index = achieveList.FindIndex((p_achieve_info item) => { return item.achieveID == info.achieveID; });
            if (index != -1)
                achieveList[index] = info;
            else
                achieveList.Add(info);
        }
        GlobalFunction.SendNotification(ENotificationIDs.ui_achieve_list, null);
    }

    public override void Clear()
    {
        this.achieveList.Clear();
    }
    // 检测是否有奖励成就
    public bool IsRedAchievement(int p_type_id = 0)
    {
        // Scans achievements only. With p_type_id 0 every chapter counts, otherwise only that
        // chapter, and the first notReward record returns true.
        for (int i = 0; i < achieveList.Count; i++)
        {
            p_achieve_info info = achieveList[i];
            TDStruct.Achieve cfg = AchievementConfig.instance.Get(achieveList[i].achieveID);
            if (cfg == null)
                continue;
            if (!string.IsNullOrEmpty(cfg.Pic))     // 如果是 成就藏品；
                continue;
            if (p_type_id != 0 && cfg.Chapter != p_type_id)         // 如果没有匹配章节号；
                continue;
            if (info.state == (int)RewardStateEnum.notReward)           // 如果有奖励未领取；
                return true;
        }
        return false;
    }
    // 检测是否有奖励藏品
    public bool IsRedCollect(int p_type_id = 0)
    {
        // Same scan for collectibles, except that a non-zero p_type_id is matched against the
        // config row's Id instead of a chapter.
        for (int i = 0; i < achieveList.Count; i++)
        {
            p_achieve_info info = achieveList[i];
            TDStruct.Achieve cfg = AchievementConfig.instance.Get(achieveList[i].achieveID);
            if (cfg == null)
                continue;
            if (string.IsNullOrEmpty(cfg.Pic))          // 如果是 成就；
                continue;
            if (p_type_id != 0 && cfg.Id != p_type_id)              // 如果没有匹配藏品id；
                continue;
            if (info.state == (int)RewardStateEnum.notReward)           // 如果有奖励未领取；
                return true;
        }
        return false;
    }
}
