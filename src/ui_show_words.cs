/*
 * Shows a floating text message. Each new message sets the text, waits 2 seconds, plays the out
 * animation and closes the panel when the clip ends. ResetData lets a new message restart that
 * cycle while the panel is open. A single timer id tracks whichever stage is pending.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 飘字提示
/// </summary>
class ui_show_words : BaseUIPanel
{
    private Transform b_text_root;
    private TextMeshProUGUI b_text_temp;
  
    private int m_timer_id;

    public override void OnRefreshPanel(object obj)
    {
        var t_canvas = base.gameObject.GetComponent<Canvas>();
        // A fixed sorting order of 2999 draws this canvas above canvases with lower orders.
        t_canvas.sortingOrder = 2999;
        m_timer_id = 0;
        if (b_text_temp != null)
        {
            b_text_temp.text = string.Empty;
        }

        OnShowWords(obj as string);
    }

    public override void ResetData(object obj)
    {
        OnShowWords(obj as string);
    }

    public override void OnDestroy()
    {
        if (m_timer_id != 0)
        {
            Singleton<TimerManager>.instance.RemoveTimer(m_timer_id);
        }

        base.OnDestroy();
    }

    #region 消息提示特效

    private void OnShowWords(string p_words)
    {
        if (string.IsNullOrEmpty(p_words))
        {
            return;
        }

        // A message identical to the one already showing is ignored, so repeated tips do not
        // restart the timer.
        if (b_text_temp != null && b_text_temp.text == p_words)
        {
            return;
        }

        // A new message cancels whichever stage is pending, the fade or the close, and the cycle
        // starts again.
        if (m_timer_id != 0)
        {
            Singleton<TimerManager>.instance.RemoveTimer(m_timer_id);
            ClearData();
        }

        if (b_text_temp != null)
        {
            b_text_temp.text = p_words;
        }

        m_timer_id = Singleton<TimerManager>.instance.AddTimerAction(2f, (id) =>
        {
            // These this == null checks use Unity's destroyed-object comparison, so the callbacks
            // stop once the panel is destroyed.
            if (this == null)
                return;
            var t_ani = GetComponent<Animation>();
            float t_offset = t_ani.GetClip("ui_show_words_out").length;
            t_ani.Play("ui_show_words_out");
            // The close waits for the length of the out clip.
            m_timer_id = Singleton<TimerManager>.instance.AddTimerAction(t_offset, (e) =>
            {
                if (this == null)
                {
                    return;
                }

                GlobalFunction.ClosePanel("ui_show_words");
            });
        });
    }

    private void ClearData()
    {
        m_timer_id = 0;
        if (b_text_temp != null)
        {
            b_text_temp.text = string.Empty;
        }
    }
    #endregion
}
