/*
 * Shows and hides child background objects when notifications arrive. Start registers both
 * handlers, and OnDestroy removes this observer again so no callbacks reach a destroyed object.
 */
using UnityEngine;

public class UICommonBG : MonoBehaviour
{
    public void Start()
    {
        RegNotifacationAndHandler();
    }

    /** 返回销毁的方法 **/
    private void OnDestroy()
    {
        Debug.Log("Script was destroyed");
        Singleton<NotificationCenter>.instance.RemoveObserver(this);
    }

    /** 当前模块注册自己的通知 **/
    public void RegNotifacationAndHandler()
    {
        Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.ui_common_bg_show, ShowBG);
        Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.ui_common_bg_hide, HideBG);
    }

    /// <summary>
    /// 显示背景
    /// </summary>
    private void ShowBG(INotification notification)
    {
        // The notification body must be a boxed int, or this cast throws.
        int index = (int) notification.Body;

        if (this.transform != null)
        {
            // The index is 1-based, so a body of 1 shows child 0. Other children stay as they are,
            // so send a hide first if only one background should be visible.
            Transform childTrans = this.transform.GetChild(index - 1);
            if (childTrans != null)
            {
                childTrans.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 隐藏所有子背景
    /// </summary>
    private void HideBG(INotification notification)
    {
        for (int i = 0; i < this.transform.childCount; i++)
        {
            this.transform.GetChild(i).gameObject.SetActive(false);
        }
    }
}
