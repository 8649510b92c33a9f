using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stage chooser of one dungeon type, opened by ui_dungeon with the DungeonType as body. It lists
/// the type's stages, challenges an unlocked stage, buys challenges, opens the formation editor
/// and keeps the lock-team setting. The four element dungeons share their challenge count and are
/// switched by the element tabs.
/// </summary>
class ui_dungeon_choose : BaseUIPanel
{
    /// <summary>
    /// One stage row. A stage whose Pos is past the dungeon's unlocked pos shows the lock and
    /// cannot be challenged.
    /// </summary>
    public class stage_item : MonoBehaviour
    {
        public TextMeshProUGUI b_name;
        public TextMeshProUGUI b_energy;
        public Image b_lock;
        public Button b_challenge;
    }

    Button b_close;
    TextMeshProUGUI b_count;
    Button b_buy;
    Button b_formation;
    Toggle b_lock_team;
    Transform b_element;
    Button b_di;
    Button b_huo;
    Button b_shui;
    Button b_feng;
    GridLayoutGroup b_stage_grid;
    stage_item b_t_stage_item;

    DungeonType m_type;

    public override void SetPanlAttribite()
    {
        // In the stack, so DoBack returns to ui_dungeon.
        IsInStack = true;
    }

    public override void AddComponentEvents()
    {
        Utility.AddButtonEvent(b_close, OnClickClose);
        Utility.AddButtonEvent(b_buy, OnClickBuy);
        Utility.AddButtonEvent(b_formation, OnClickFormation);
        Utility.AddToggleEvent(b_lock_team, OnLockTeam);
        Utility.AddButtonEvent(b_di, () => ChangeType(DungeonType.e_yuan_shu_di));
        Utility.AddButtonEvent(b_huo, () => ChangeType(DungeonType.e_yuan_shu_huo));
        Utility.AddButtonEvent(b_shui, () => ChangeType(DungeonType.e_yuan_shu_shui));
        Utility.AddButtonEvent(b_feng, () => ChangeType(DungeonType.e_yuan_shu_feng));
    }

    public override void RegNotifacationAndHandler()
    {
        RegNotifacationAndHandler(ENotificationIDs.ui_dungeon_choose_refresh, OnChooseRefresh);
    }

    public override void OnRefreshPanel(object obj)
    {
        if (obj is DungeonType)
        {
            ChangeType((DungeonType)obj);
        }
    }

    public override void OnRestoreUI()
    {
        Proxy<LoginProxy>.Instance.NeedNetwork = true;
    }

    void OnChooseRefresh(INotification noti)
    {
        SetPanelData();
    }

    void ChangeType(DungeonType p_type)
    {
        m_type = p_type;
        SetPanelData();
    }

    /// <summary>
    /// Redraws from DungeonProxy's cache; the challenge count is the one of the shared info type.
    /// </summary>
    void SetPanelData()
    {
        DungeonProxy proxy = Proxy<DungeonProxy>.Instance;
        NetProtocal.p_dungeon_info info = proxy.GetDungeonInfo(m_type);
        NetProtocal.p_dungeon_info count_info = proxy.GetDungeonInfo((DungeonType)proxy.GetInfoType(m_type));
        if (info == null || count_info == null)
        {
            return;
        }
        b_count.text = count_info.challenge_count.ToString();
        b_element.gameObject.SetActive(proxy.GetInfoType(m_type) == (int)DungeonType.e_yuan_shu_di);
        b_lock_team.isOn = proxy.GetLockTeam((int)m_type);

        Utility.RemoveAllChild(b_stage_grid);
        // The row template stays hidden; the rows are its copies.
        b_t_stage_item.gameObject.SetActive(false);
        List<TDStruct.Dungeon> stages = DungeonConfig.instance.GetDungeonList((int)m_type);
        stages.Sort((a, b) => a.Pos.CompareTo(b.Pos));
        for (int i = 0; i < stages.Count; i++)
        {
            TDStruct.Dungeon cfg = stages[i];
            stage_item item = GameObject.Instantiate(b_t_stage_item);
            item.name = b_t_stage_item.name + cfg.Pos.ToString("000");
            item.transform.SetParent(b_stage_grid.transform, false);
            item.gameObject.SetActive(true);
            item.b_name.text = cfg.Dungeon_name;
            item.b_energy.text = cfg.Energy_cost.ToString();
            bool locked = cfg.Pos > info.pos;
            item.b_lock.gameObject.SetActive(locked);
            item.b_challenge.interactable = !locked;
            Utility.SetButtonEvent(item.b_challenge, () => OnClickChallenge(cfg));
        }
    }

    /// <summary>
    /// With no challenge left this offers to buy some instead. The fight itself is run by the
    /// server, which answers c2s_challenge with the battle.
    /// </summary>
    void OnClickChallenge(TDStruct.Dungeon p_cfg)
    {
        DungeonProxy proxy = Proxy<DungeonProxy>.Instance;
        NetProtocal.p_dungeon_info count_info = proxy.GetDungeonInfo((DungeonType)proxy.GetInfoType(m_type));
        if (count_info == null)
        {
            return;
        }
        if (count_info.challenge_count <= 0)
        {
            OnClickBuy();
            return;
        }
        if (Proxy<PlayerProxy>.Instance.PlayerInfo.Energy < p_cfg.Energy_cost)
        {
            ui_energy.OpenPanel(false);
            return;
        }
        // Both dungeon screens stay open behind the battle, so its end returns to them.
        ViewControl.instance.RegisterNoCloseUI("ui_dungeon");
        ViewControl.instance.RegisterNoCloseUI("ui_dungeon_choose");
        proxy.c2s_challenge((int)m_type, p_cfg.Pos);
    }

    /// <summary>
    /// Buys the next purchase row of DungeonChallengeCount for the shared info type, where the
    /// challenges are spent; each purchase adds that row's Recovery_count.
    /// </summary>
    void OnClickBuy()
    {
        DungeonProxy proxy = Proxy<DungeonProxy>.Instance;
        int info_type = proxy.GetInfoType(m_type);
        NetProtocal.p_dungeon_info count_info = proxy.GetDungeonInfo((DungeonType)info_type);
        if (count_info == null)
        {
            return;
        }
        TDStruct.DungeonChallengeCount cost = DungeonTimesConfig.instance.GetDungeonCfg(info_type, count_info.buy_count + 1);
        if (count_info.buy_count >= DungeonTimesConfig.instance.GetBuyTimes(info_type) || cost == null)
        {
            GlobalFunction.ShowTipsWords("今日购买次数已用完");
            return;
        }
        GlobalFunction.ShowBox1(string.Format("是否花费{0}灵石购买{1}次挑战次数？", cost.Cost, cost.Recovery_count), 2, false,
            (MsgBoxData data) => proxy.c2s_buy_dungeon_challenge_count(info_type, cost.Recovery_count), null, "确认", "取消");
    }

    void OnClickFormation()
    {
        NetProtocal.p_dungeon_info info = Proxy<DungeonProxy>.Instance.GetDungeonInfo(m_type);
        if (info == null)
        {
            return;
        }
        info.mGroupType = ui_dungeon_change_GroupType.e_dungeon;
        GlobalFunction.OpenPanel("ui_dungeon_change", info);
    }

    void OnLockTeam(Toggle p_toggle, bool p_is_on)
    {
        Proxy<DungeonProxy>.Instance.SetLockTeam((int)m_type, p_is_on);
    }

    void OnClickClose()
    {
        ViewControl.instance.DoBack();
    }
}
