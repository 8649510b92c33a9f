/*
 * Displays a buff's icon, name and description from an Info object passed to OnRefreshPanel.
 */
using PoolManager;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 契约buff描述
/// </summary>
class ui_trial_buff_tips : BaseUIPanel
{
    /// <summary>
    /// Plain data carrier for the panel. mIcon is a file name looked up under the skill/ image
    /// folder.
    /// </summary>
    public class Info
    {
        public string       mIcon;
        public string       mName;
        public string       mDesc;
    }

	#region ComponetAndObj 
    YYRawImage      b_icon;
    TMPro.TextMeshProUGUI        	b_name;
    TMPro.TextMeshProUGUI        	b_desc;
	#endregion ComponetAndObj 

    #region Private Members
    private Info            mInfo;
    #endregion Private Members

    public ui_trial_buff_tips() : base()
    {
    }


    public override void SetPanlAttribite()
    {
        PanelName = this.GetType().ToString();
        IsHaveBg = true;
    }

    public override void OnRefreshPanel(object obj)
    {
        // If the argument is not an Info, the panel keeps whatever it showed before.
        mInfo = obj as Info;
        if (mInfo != null)
        {
            GlobalFunction.ChangeRawImage(b_icon, string.Format("skill/{0}.png", mInfo.mIcon));
            b_name.text = mInfo.mName;
            b_desc.text = mInfo.mDesc;
        }
    }
}
