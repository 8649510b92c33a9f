/*
 * Turns pointer down, up and exit on a UI element into long-press callbacks. A press sets a flag
 * and Update adds up the held time. In repeat mode, Update fires the callback each time the held
 * time passes the interval, up to the press count. Otherwise the callback fires once, on release,
 * if the hold outlasted the interval. Release and exit both call Reset.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

class LongPressEventLister : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    public float m_interval = 0.1f;
    //是否重复接收
    public bool m_isrepeatpress;
    //长按次数
    public int m_presscnt;
    private int m_keepcnt;
    private bool m_ispointdown = false;
    private UnityEngine.Events.UnityAction m_act;
    private float m_presstime = 0;
    public void SetLongPressEvent(UnityAction<object> act, object obj, float interval = 0.8f, bool isrepeat=false, int presscnt=1)
    {
        m_act = () =>
        {
            act(obj);
        };
        m_interval = interval;
        m_isrepeatpress = isrepeat;
        m_presscnt = presscnt;
        // m_keepcnt keeps the configured count, because Update decrements m_presscnt and Reset
        // copies m_keepcnt back.
        m_keepcnt = m_presscnt;
    }
    public void SetLongPressEvent(UnityAction act, float interval = 0.1f, bool isrepeat = false, int presscnt = 1)
    {
        m_act = act;
        m_interval = interval;
        m_isrepeatpress = isrepeat;
        m_presscnt = presscnt;
        m_keepcnt = m_presscnt;
    }

    void Update()
    {
        if (m_ispointdown)
        {
            m_presstime += Time.deltaTime;
            if (m_isrepeatpress)
            {
                if (m_presstime > m_interval)
                {
                    // A negative count never reaches zero by decrementing, so it repeats without
                    // limit, while zero stops repeats until Reset. For example, count 2 with
                    // interval 0.8 fires at about 0.8s and 1.6s of holding.
                    if (m_presscnt > 0 || m_presscnt < 0)
                    {
                        m_presscnt--;
                        m_presstime = 0;
                        if (m_act != null)
                            m_act();
                    }
                }
            }
        }
    }

    private void OnLongPress()
    {
        if (m_isrepeatpress == false)
        {
            if (m_presstime > m_interval)
            {
                if (m_act != null)
                    m_act();
            }
        }
    }
    public void Reset()
    {
        m_ispointdown = false;
        m_presstime = 0;
        m_presscnt = m_keepcnt;
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        m_ispointdown = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // OnLongPress must run before Reset, since Reset zeroes the held time it checks.
        OnLongPress();
        Reset();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // Exit resets without calling OnLongPress, so leaving the element before release cancels a
        // non-repeat press.
        Reset();
    }
}
