/*
 * Plays the loading panel's animations on notification. Curtain-in and curtain-out each play a
 * clip with a sound, and circle-rolling plays a waiting clip. A reconnect notification shows a
 * reconnect hint label. Every clip plays on the Animation under the child e_ui_mubu_loding.
 */
using UnityEngine.UI;
using UnityEngine;
using TMPro;

class ui_loading_mubu : BaseUIPanel
{
    TextMeshProUGUI b_duanxianchonglian;            /**  <color=#ff0000>提示断线重连</color>    */
    public ui_loading_mubu()
    {
    }

    public override void RegNotifacationAndHandler()
    {
        this.RegNotifacationAndHandler(ENotificationIDs.loading_ui_let_curtain_in, this.LetCurtainIn);
        this.RegNotifacationAndHandler(ENotificationIDs.loading_ui_let_circle_rolling, this.LetCircleRolling);
        this.RegNotifacationAndHandler(ENotificationIDs.loading_ui_let_curtain_out, this.LetCurtainOut);
        this.RegNotifacationAndHandler(ENotificationIDs.loading_ui_reconnect, this.OnReconnect);
    }

    void OnReconnect(INotification noti)
    {
        // This panel only shows the label and never hides it again.
        b_duanxianchonglian.gameObject.SetActive(true);
    }

    public override void SetPanlAttribite()
    {
        PanelName = this.GetType().ToString();
        this.IsLoading = true;
    }

    private void LetCurtainIn(INotification notification)
    {
        this.GetAnimation().Play("e_ui_mubu_guan");
        AudioManager.Instance.PlayAudio(AudioManager.AudioType.eCommon, "uisound04");
    }

    private void LetCircleRolling(INotification notification)
    {
        this.GetAnimation().Play("e_ui_mubu_dengdai");
    }

    private void LetCurtainOut(INotification notification)
    {
        this.GetAnimation().Play("e_ui_mubu_kai");
        AudioManager.Instance.PlayAudio(AudioManager.AudioType.eCommon, "uisound03");
    }

    /// <summary>
    /// Searches for the child on every call instead of caching it. When the child is absent it logs
    /// an error and returns null.
    /// </summary>
    protected Animation GetAnimation(){
        Transform _trans = this.gameObject.transform.Find ("e_ui_mubu_loding");
        if (_trans == null) {
            LogHelper.LogError ("Animation not found.");
            return null;
        }
        Animation _Anim = _trans.gameObject.GetComponent<Animation> ();
        return _Anim;
    }
}
