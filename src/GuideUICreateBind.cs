/*
 * Start queues a frame-timer action with count 2. That action sends guide_sub_ui_create with the
 * object's name unless the component has been destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuideUICreateBind : MonoBehaviour
{
    void Start() {
        TimerManager.instance.AddFrameTimerAction(2, delegate(object a)
        {
            if (this!=null)
            {
                GlobalFunction.SendNotification(ENotificationIDs.guide_sub_ui_create, gameObject.name);
            }
        });
    }
}
