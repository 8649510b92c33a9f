/*
 * Shows a startup progress bar. A refresh resets the fill to zero and then calls GameProxy's
 * InitData. After that, each ui_game_startup_refresh notification carries a fraction that sets
 * both the image fill and the percentage label.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

class ui_game_startup : BaseUIPanel
{
    Image b_bg;
    Image b_progressImg;
    TextMeshProUGUI b_progressTxt;

    public ui_game_startup()
    {

    }

    public override void RegNotifacationAndHandler()
    {
        this.RegNotifacationAndHandler(ENotificationIDs.ui_game_startup_refresh, this.OnRefresh);
    }


    public override void SetPanlAttribite()
    {
        PanelName = this.GetType().ToString();
        this.IsLoading = true;
    }

    public override void OnRefreshPanel(object obj)
    {
        InitUI();

        Proxy<GameProxy>.Instance.InitData();
    }

    public void InitUI()
    {
        UpdateProgress(0);
    }

    void OnRefresh(INotification notification)
    {
        var per = (float)notification.Body;
        UpdateProgress(per);
    }

    void UpdateProgress(float p_percentage)
    {
        b_progressImg.fillAmount = p_percentage;
        // The fraction is scaled by 100 with two decimals, so 0.456 shows "45.60%".
        b_progressTxt.text = string.Format("{0:F2}%", p_percentage * 100);
    }
}
