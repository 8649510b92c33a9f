/*
 * Fills a fixed informational panel. It sets four texts from CommonMsgConfig message ids and loads
 * the same background image into both raw images; the argument passed to OnRefreshPanel is not
 * read.
 */
using PoolManager;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 契约升级界面
/// </summary>
class ui_trial_break : BaseUIPanel
{
    #region Define


    #endregion Define

	#region ComponetAndObj 
    YYRawImage      b_bg1;

    YYRawImage      b_curio_icon;
    TMPro.TextMeshProUGUI         	b_name;
    TMPro.TextMeshProUGUI			b_score_before;
    TMPro.TextMeshProUGUI			b_score_after;
    TMPro.TextMeshProUGUI			b_reason;
    Button          b_know;
	#endregion ComponetAndObj 

    #region Private Members
    #endregion Private Members

    public ui_trial_break() : base()
    {
    }


    public override void SetPanlAttribite()
    {
        PanelName = this.GetType().ToString();
        IsHaveBg = true;
    }

    public override void AddComponentEvents()
    {
        // OnClickKnow is the handler for the only button on this panel.
        Utility.AddButtonEvent(b_know, OnClickKnow);
    }

    public override void OnRefreshPanel(object obj)
    {
        b_name.text = Singleton<CommonMsgConfig>.instance.GetString(186);
        b_score_before.text = Singleton<CommonMsgConfig>.instance.GetString(1310);
        b_score_after.text = Singleton<CommonMsgConfig>.instance.GetString(1311);
        b_reason.text = Singleton<CommonMsgConfig>.instance.GetString(187);
        // The callback activates the image's GameObject once loading finishes. It skips that step
        // when the callback gets null.
        GlobalFunction.ChangeRawImage(b_bg1, "bg/ui_js_diban.png", (a) => { if (a != null) { a.gameObject.SetActive(true); } });
        GlobalFunction.ChangeRawImage(b_curio_icon, "bg/ui_js_diban.png", (a) => { if (a != null) { a.gameObject.SetActive(true); } });
    }


    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    void OnClickKnow()
    {
    }
}
