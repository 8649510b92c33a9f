/*
 * Shows a prompt with a close button and an action button. The purchase check opens it when gold
 * is short and supplies a callback for the action button to run.
 */
using System;
using NetProtocal;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// 上方提示
/// </summary>
class ui_shop_tips3 : BaseUIPanel
{
    /// <summary>
    /// An empty desc or bt_name keeps the prefab's text. _callback runs when the action button is
    /// clicked.
    /// </summary>
    public class TipsData
    {
        public string desc = String.Empty;
        public string bt_name = String.Empty;
        public UnityAction _callback;
    }

    #region UI
    TextMeshProUGUI b_desc;
    Button b_close;
    Button b_get;
    TextMeshProUGUI b_name;
    TipsData m_data;
    #endregion

    public override void SetPanlAttribite()
    {
        PanelName = GetType().ToString();
        IsHaveBg = true;
        IsInStackAndFullScreen = false;
        IsInStack = true;
    }

    public override void AddComponentEvents()
    {
        Utility.AddButtonEvent(b_close, OnClickClose);
        Utility.AddButtonEvent(b_get, OnClickGet);
    }

    public override void OnRefreshPanel(object obj)
    {
        if (obj is TipsData)
        {
            m_data = obj as TipsData;
            if (!String.IsNullOrEmpty(m_data.desc))
            {
                b_desc.text = m_data.desc;
            }

            if (!String.IsNullOrEmpty(m_data.bt_name))
            {
                b_name.text = m_data.bt_name;
            }
        }
        else
        {
            // Any argument that is not TipsData is cast to string and used as the description.
            b_desc.text = (string)obj;
        }
    }


    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    #region UIEvents
    void OnClickClose()
    {
        Singleton<ViewControl>.instance.DoBack();
    }

    void OnClickGet()
    {
        // Goes back, closes both product popups, then runs the callback once and clears it, so a
        // second click does not run it again.
        Singleton<ViewControl>.instance.DoBack();
        GlobalFunction.ClosePanel("ui_shop_tips1");
        GlobalFunction.ClosePanel("ui_shop_tips2");

        if (m_data != null && m_data._callback != null)
        {
            m_data._callback();
            m_data._callback = null;
        }
    }
    #endregion
}
