/*
 * Handles wonderland registration, treasure boxes and the final pass with the server, and keeps
 * the player's per-wonderland records. Each c2s method stores its context (chapter and partners,
 * box attachment, or final treasure) in a field before sending, and the matching handler
 * registered in Init reads that field when the reply arrives. As a result, only one pending
 * request of each kind is tracked. Successful replies update the record from
 * GetOrAddWonderlandDBItem and write it to SQLite, while entered wonderlands are kept only in
 * memory.
 */
using System.Collections.Generic;
using Game.Graph;
using Game.Wonderland;

/// 游乐园代理类
public class WonderlandProxy : Proxy<WonderlandProxy>
{
    /// <summary>
    /// Partner list from the last register call, passed to EnterWonderland when the server accepts.
    /// </summary>
    private List<long> m_register_partner_list;
    /// <summary>
    /// 当前解锁时所注册的奇幻之地章节ID 。
    /// </summary>
    public int m_register_chapter_id = -1;

    /// <summary>
    /// Filled by SetWonderlandEntered; Clear does not empty this list.
    /// </summary>
    protected List<int> m_entered_wonderland_list = new List<int>();

    /// <summary>
    /// Set by the open-box and pass requests and read by their replies; a newer request replaces
    /// the earlier one.
    /// </summary>
    protected TreasureBoxAttachment m_treasure_box;
    protected FinalTreasureAttachment m_final_treasure;

    /// <summary>
    /// 初始化游乐园
    /// </summary>
    public override void Init()
    {
        RegisterNetMsg<NetProtocal.s2c_wonderland_register>(NetProtocal.serviceNo.s2c_wonderland_register, On_s2c_wonderland_register);
        RegisterNetMsg<NetProtocal.s2c_wonderland_open_box>(NetProtocal.serviceNo.s2c_wonderland_open_box, On_s2c_wonderland_open_box);
        RegisterNetMsg<NetProtocal.s2c_wonderland_pass>(NetProtocal.serviceNo.s2c_wonderland_pass, On_s2c_wonderland_pass);
    }

    /// <summary>
    /// 注册游乐园信息 , 每次重新注册都是覆盖注册。注册之后才能开启章节。
    /// </summary>
    /// <param name="p_chapter_id"></param>
    /// <param name="p_list_partner_id"></param>
    public void c2s_wonderland_register(int p_chapter_id, List<long> p_list_partner_id)
    {
        NetProtocal.c2s_wonderland_register register = new NetProtocal.c2s_wonderland_register();

        LogHelper.Log("c2s_wonderland_register: " + p_chapter_id);

        // Stored before sending because the reply handler uses only the result code; a new
        // register call overwrites the previous chapter and partners.
        m_register_chapter_id = p_chapter_id;
        m_register_partner_list = p_list_partner_id;

        register.wonderland_id = p_chapter_id;
        register.partner_unique_id_list = p_list_partner_id;
        register.major_id = PlayerProxy.Instance.PlayerInfo.CurActorId;

        NSocket.GetInstance().SendData(NetProtocal.serviceNo.c2s_wonderland_register, register);
    }

    public void c2s_wonderland_open_box(TreasureBoxAttachment p_treasure_box_attachment)
    {
        NetProtocal.c2s_wonderland_open_box open_box = new NetProtocal.c2s_wonderland_open_box();

        LogHelper.Log("c2s_wonderland_open_box: " + p_treasure_box_attachment.AttachmentId);

        m_treasure_box = p_treasure_box_attachment;

        // The wonderland id sent is the chapter id of the default section of the box's wonderland.
        open_box.wonderland_id = p_treasure_box_attachment.WonderlandManager.DefaultSectionManager.ChapterId;
        open_box.box_id = p_treasure_box_attachment.AttachmentId;

        NSocket.GetInstance().SendData(NetProtocal.serviceNo.c2s_wonderland_open_box, open_box);
    }

    public void c2s_wonderland_pass(FinalTreasureAttachment p_final_treasure)
    {
        NetProtocal.c2s_wonderland_pass pass = new NetProtocal.c2s_wonderland_pass();

        LogHelper.Log("c2s_wonderland_pass: " + p_final_treasure.AttachmentId);

        m_final_treasure = p_final_treasure;

        pass.wonderland_id = p_final_treasure.WonderlandManager.DefaultSectionManager.ChapterId;

        NSocket.GetInstance().SendData(NetProtocal.serviceNo.c2s_wonderland_pass, pass);
    }

    private void On_s2c_wonderland_register(NetProtocal.s2c_wonderland_register p_result)
    {
        LogHelper.Log("On_s2c_wonderland_register: " + p_result.code);

        // On success, enters the registered chapter at its Born node. On failure, logs and shows a
        // tip built from common message text followed by the code.
        if (p_result.code == NetProtocal.e_code.ok)
        {
            Game.Wonderland.WonderlandManager.EnterWonderland(m_register_chapter_id, m_register_partner_list,
                Game.Graph.NodeType.Born, string.Empty);
        }
        else
        {
            LogHelper.LogError(CommonMsgConfig.instance.GetString(1130) + p_result.code);
            GlobalFunction.ShowTipsWords(CommonMsgConfig.instance.GetString(1131) + p_result.code);
        }
    }

    private void On_s2c_wonderland_pass(NetProtocal.s2c_wonderland_pass p_result)
    {
        LogHelper.Log("On_s2c_wonderland_pass: " + p_result.code);

        if (p_result.code == NetProtocal.e_code.ok)
        {
            // Sets pass_reward to 1, saves the record, and then lets the final treasure run its
            // gained logic.
            NetProtocal.p_wonderland wonderland_info = GetOrAddWonderlandDBItem(m_final_treasure.WonderlandManager.DefaultSectionManager.ChapterId);
            wonderland_info.pass_reward = 1;

            SqliteProxy.Instance.AddWonderlandInfo(wonderland_info);

            m_final_treasure.ExecuteFinalTreasureGained();
        }
        else
        {
            LogHelper.LogError(CommonMsgConfig.instance.GetString(1132) + p_result.code);
            GlobalFunction.ShowTipsWords(CommonMsgConfig.instance.GetString(1133) + p_result.code);
        }
    }

    private void On_s2c_wonderland_open_box(NetProtocal.s2c_wonderland_open_box p_result)
    {
        LogHelper.Log("On_s2c_wonderland_open_box: " + p_result.code);

        if (p_result.code == NetProtocal.e_code.ok)
        {
            // Appends the box id to the opened list, saves the record and notifies the wonderland
            // UI.
            NetProtocal.p_wonderland wonderland_info = GetOrAddWonderlandDBItem(m_treasure_box.WonderlandManager.DefaultSectionManager.ChapterId);
            wonderland_info.opened_boxes.Add(m_treasure_box.AttachmentId);
            

            SqliteProxy.Instance.AddWonderlandInfo(wonderland_info);
            
            GlobalFunction.SendNotification(ENotificationIDs.ui_wonderland_update);
        }
        else
        {
            LogHelper.LogError(CommonMsgConfig.instance.GetString(1134) + p_result.code);
            GlobalFunction.ShowTipsWords(CommonMsgConfig.instance.GetString(1135) + p_result.code);
        }
    }

    /// <summary>
    /// 拿取该奇幻之地。已经解锁了开启了的宝箱列表  。
    /// EN:Take the mystical place . The list of unlocked open boxes
    /// </summary>
    /// <param name="p_wonderland_id"></param>
    /// <returns></returns>
    protected NetProtocal.p_wonderland GetOrAddWonderlandDBItem(int p_wonderland_id)
    {
        // Linear search of the player's list. If no record exists, a new one with no reward and no
        // opened boxes is appended to that list and returned, so this never returns null and each
        // query method below can add a record as a side effect.
        var wonderlandList = PlayerProxy.Instance.PlayerInfo.wonderlandList;

        for (int i = 0; i < wonderlandList.Count; i++)
        {
            NetProtocal.p_wonderland wonderLandItem = wonderlandList[i];

            if (wonderLandItem.wonderland_id == p_wonderland_id)
                return wonderLandItem;
        }

        NetProtocal.p_wonderland wonderland = new NetProtocal.p_wonderland();
        wonderland.wonderland_id = p_wonderland_id;
        wonderland.pass_reward = 0;
        wonderland.opened_boxes = new List<int>();

        PlayerProxy.Instance.PlayerInfo.wonderlandList.Add(wonderland);

        return wonderland;
    }

    public bool IsWonderlandEntered(int p_wonderland_id)
    {
        if (m_entered_wonderland_list.Contains(p_wonderland_id))
            return true;

        return false;
    }

    public bool IsWonderlandFinished(int p_wonderland_id)
    {
        NetProtocal.p_wonderland wonderland_info = GetOrAddWonderlandDBItem(p_wonderland_id);

        // A pass_reward of 1 counts as finished; any other value does not.
        if (wonderland_info.pass_reward == 1)
            return true;

        return false;
    }

    /// <summary>
    /// Repeated ids are ignored, so each id appears once.
    /// </summary>
    public void SetWonderlandEntered(int p_wonderland_id)
    {
        if (m_entered_wonderland_list.Contains(p_wonderland_id))
            return;

        m_entered_wonderland_list.Add(p_wonderland_id);
    }
    /// <summary>
    /// 根据奇幻之地的ID 获取宝箱信息
    /// </summary>
    /// <param name="wonderlandID"></param>
    /// <returns></returns>
    public List<TDStruct.WonderlandBox> GetBoxData(int wonderlandID)
    {
        // Filters the full box table by Wonderland_id, keeping table order; an unknown id gives an
        // empty list.
        List<TDStruct.WonderlandBox> list = new List<TDStruct.WonderlandBox>();
        TDStruct.WonderlandBox[] infos = WonderlandBoxConfig.instance.GetAll();
        for (int i = 0; i < infos.Length; i++)
        {
            if (infos[i].Wonderland_id == wonderlandID)
                list.Add(infos[i]);
        }
        return list;
    }

    /// <summary>
    /// 宝箱是否开启
    /// </summary>
    /// <param name="wonderlandID"></param>
    /// <param name="boxID"></param>
    /// <returns></returns>
    public bool IsBoxOpened(int wonderlandID, int boxID)
    {
        var wonderlandInfo = GetOrAddWonderlandDBItem(wonderlandID);

        if (wonderlandInfo != null)
        {
            for (int i = 0; i < wonderlandInfo.opened_boxes.Count; i++)
            {
                if (wonderlandInfo.opened_boxes[i] == boxID)
                    return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 是否获得了宝箱奖励
    /// </summary>
    /// <param name="wonderlandID"></param>
    /// <returns></returns>
    public bool IsGetPassReward(int wonderlandID)
    {
        var wonderlandInfo = GetOrAddWonderlandDBItem(wonderlandID);
        if (wonderlandInfo != null)
        {
            return wonderlandInfo.pass_reward == 1 ? true : false;
        }
        return false;
    }
    #region implement from Singleton

    /// <summary>
    /// Drops pending request context; the entered list and the player's records are left as they
    /// are.
    /// </summary>
    public override void Clear()
    {
        m_register_chapter_id = -1;
        m_register_partner_list = null;
        m_treasure_box = null;
        m_final_treasure = null;
    }

    #endregion
}
