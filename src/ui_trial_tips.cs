/*
 * Panel with a background that shows message 206 as the task description on each refresh. Its
 * start button is bound to OnClickStart in AddComponentEvents.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// UI试炼_提示
/// </summary>
class ui_trial_tips : BaseUIPanel
{
    TextMeshProUGUI b_task_desc;
    UnityEngine.UI.Button b_start;

    public override void SetPanlAttribite()
    {
        PanelName = GetType().ToString();
        IsHaveBg = true;
    }

    public override void AddComponentEvents()
    {
        Utility.AddButtonEvent(b_start, OnClickStart);
    }

    public override void OnRefreshPanel(object obj)
    {
        b_task_desc.text = Singleton<CommonMsgConfig>.instance.GetString(206);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    void OnClickStart()
    {
        
    }
}
