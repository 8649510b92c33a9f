/*
 * Shows the points gained after a lost PVP battle. OnRefreshPanel chooses the offline-arena or
 * online branch from the battle type. Each branch clears the grid, sets iconUrl, adds point rows
 * cloned from the b_t_point_item template and writes the total. The total icon is then set from
 * iconUrl. Clicking either background closes the panel and then sends ui_battle_end.
 */
using Battle;
using UnityEngine;

class ui_realtime_pvp_fail : BaseUIPanel
{
    private readonly string icon_qunxiandabi = "icon_qunxiandabi";
    private readonly string icon_jifen_jingjichang = "icon_jifen_jingjichang";

    private UnityEngine.UI.Image b_bg;
    private UnityEngine.UI.Image b_bg1;
    private point_item b_t_point_item;
    private UnityEngine.UI.GridLayoutGroup b_point_grid;
    private Transform b_point_total_item;
    private TMPro.TextMeshProUGUI b_point_total_title;
    private TMPro.TextMeshProUGUI b_point_total_value;
    private UnityEngine.UI.Image b_total_icon;

    /// <summary>
    /// This is set by the chosen branch and read afterwards by OnRefreshPanel for the total icon.
    /// </summary>
    private string iconUrl = string.Empty;

    public override void SetPanlAttribite()
    {
        PanelName = GetType().ToString();
        IsInStack = true;
        IsInStackAndFullScreen = true;
    }

    public override void RegNotifacationAndHandler()
    {
    }

    public override void AddComponentEvents()
    {
        Utility.SetButtonEvent(b_bg.gameObject, OnBtnClose);
        Utility.SetButtonEvent(b_bg1.gameObject, OnBtnClose);
    }

    public override void OnRefreshPanel(object obj)
    {
        var info = BattleManager.instance.BattleInfo;
        if (info.battleType == BattleType.PVP_Offline)
        {
            InitOfflinePvP();
        }
        else
        {
            InitOnlinePvP();
        }

        // If InitOnlinePvP returned early, iconUrl still holds its previous value, which is empty
        // on the first refresh.
        GlobalFunction.ChangeSprite(b_total_icon, iconUrl);
    }

    public void InitOfflinePvP()
    {
        var info = BattleManager.instance.BattleInfo;
        Utility.RemoveAllChild(b_point_grid);
        iconUrl = icon_jifen_jingjichang;

        var config = Singleton<ArenaConfig>.instance.GetInfo();

        // The offline branch always adds exactly one row, holding the configured failure score.
        var item = Instantiate(b_t_point_item);
        item.Init(Singleton<CommonMsgConfig>.instance.GetString(1259), config.Failure_add_score, iconUrl);
        item.transform.SetParent(b_point_grid.transform, false);

        b_point_total_value.text = config.Failure_add_score.ToString();
    }

    public void InitOnlinePvP()
    {
        var result = Proxy<RealtimePvpProxy>.Instance.mPvpResult;
        // With no result, the grid, total text and iconUrl are all left as they were.
        if (result == null)
        {
            return;
        }

        iconUrl = icon_qunxiandabi;
        Utility.RemoveAllChild(b_point_grid);

        // Rows only appear for a positive base_score, but the total is written either way. For
        // example, a base_score of 0 shows no row and a total of "0".
        if (result != null && result.base_score > 0)
        {
            var item = Instantiate(b_t_point_item);
            item.Init(Singleton<CommonMsgConfig>.instance.GetString(1260), result.base_score, iconUrl);
            item.transform.SetParent(b_point_grid.transform, false);
        }

        b_point_total_value.text = result.base_score.ToString();
    }

    public void OnBtnClose()
    {
        GlobalFunction.ClosePanel(PanelName);
        GlobalFunction.SendNotification(ENotificationIDs.ui_battle_end);
    }


    /// <summary>
    /// A single point row whose Init fills in the title text, the numeric value and the icon
    /// sprite.
    /// </summary>
    public class point_item : MonoBehaviour
    {
        public TMPro.TextMeshProUGUI b_item_title;
        public TMPro.TextMeshProUGUI b_item_value;
        public UnityEngine.UI.Image b_item_icon;

        public void Init(string title, int value, string iconUrl)
        {
            b_item_title.text = title;
            b_item_value.text = value.ToString();
            GlobalFunction.ChangeSprite(b_item_icon, iconUrl);
        }
    }
}
