/*
 * Prompt for using the player's "qifengfu" reward to open either a box or a mystery area.
 * OnRefreshPanel layers the canvases, stores the UIData, loads the current actor's skin model and
 * fills the texts for the entry's type. The open button sends RequestOpenBox(true) or
 * RequestOpenMysteryArea through CTrialManager and closes the panel. For the mystery area, the
 * put-back button and a background click both send graph_revive_player. mIsClose carries state
 * from OnRefreshPanel and earlier clicks into later box clicks.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// UI试炼_解封
/// </summary>
class ui_trial_unseal : BaseUIPanel
{

    /// <summary>
    /// The type of obj depends on mUIType: for eBox it must be a boxed int box ID, and eMysteryArea
    /// does not read it.
    /// </summary>
    public class UIData
    {
        public enum UIType
        {
            eNone,
            eBox, // 箱子
            eMysteryArea,   //神秘区域奖励
        }
        public UIType mUIType;
        public object obj;
    }

    YYRawImage b_bg6;
    TextMeshProUGUI b_desc;
    TextMeshProUGUI b_title;
    TextMeshProUGUI b_have;
    UnityEngine.UI.Button b_put_back;
    UnityEngine.UI.Button b_qifen;
    UnityEngine.UI.Image b_qifen_bg;
    UnityEngine.Transform b_lihui_3d;

    //界面数据
    UIData mUIData;
    //是否关闭
    bool mIsClose;
    public override void SetPanlAttribite()
    {
        PanelName = GetType().ToString();
    }

    public override void AddComponentEvents()
    {
        Utility.AddButtonEvent(b_put_back, OnClickPutBack);
        Utility.AddButtonEvent(b_qifen, OnClickOpen);
    }

    public override void OnRefreshPanel(object obj)
    {
        // Same layering as the shop: with order 10, the portrait gets 9 and the first child's
        // canvas gets 8.
        Canvas thisCanvas = transform.GetComponent<Canvas>();
        Canvas parentCanvas = transform.GetChild(0).GetComponent<Canvas>();
        UnityEngine.Rendering.SortingGroup group = b_lihui_3d.gameObject.AddComponent<UnityEngine.Rendering.SortingGroup>();
        group.sortingOrder = thisCanvas.sortingOrder - 1;
        parentCanvas.sortingOrder = thisCanvas.sortingOrder - 2;

        mUIData = (UIData)obj;
        // The model load starts before the switch, so it still happens when the box branch returns
        // early.
        Proxy<GameStoryProxy>.Instance.LoadGameObject(Proxy<PlayerProxy>.Instance.PlayerInfo.CurActorInfo.SkinCfg.Image3d, load_call_back);

        switch (mUIData.mUIType)
        {
            case UIData.UIType.eBox:
                mIsClose = false;
                {
                    // Unboxing throws InvalidCastException unless obj holds a boxed int.
                    int boxID = (int)mUIData.obj;
                    var boxData = Singleton<TrialBoxConfig>.instance.GetTrialBoxById(boxID);
                    // A missing box config stops the refresh, leaving the icon and texts as they
                    // were.
                    if(boxData == null)
                    {
                        return;
                    }
                    //大图标
                    GlobalFunction.ChangeRawImage(b_bg6, string.Format("item/{0}.png", boxData.Box_icon), (RawImage a) => { if(a!=null)  a.gameObject.SetActive(true); });
                    //title
                    b_title.text = Proxy<PlayerProxy>.Instance.PlayerInfo.CurActorInfo.Cfg.Name;
                    //desc
                    b_desc.text = Singleton<CommonMsgConfig>.instance.GetString(1331);
                    // A missing record is shown as "0". Unlike the mystery-area case, the button
                    // background is not grayed here.
                    CTrialPackage.CReward info = Singleton<CTrialManager>.instance.Package.GetReward( "qifengfu");
                    if(info!=null)
                    {
                        b_have.text = info.m_iNum.ToString();
                    }
                    else
                    {
                        b_have.text = "0";
                    }
                }
                break;
            case UIData.UIType.eMysteryArea:
                {
                    //大图标
                    GlobalFunction.ChangeRawImage(b_bg6, string.Format("item/{0}.png", "ui_shilianmijing_baoxiang"), (RawImage a) => { if(a!=null)  a.gameObject.SetActive(true); });
                    //title
                    b_title.text = Proxy<PlayerProxy>.Instance.PlayerInfo.CurActorInfo.Cfg.Name;
                    //desc
                    b_desc.text = Singleton<CommonMsgConfig>.instance.GetString(1332);
                    CTrialPackage.CReward info = Singleton<CTrialManager>.instance.Package.GetReward("qifengfu");
                    if (info != null)
                    {
                        b_have.text = info.m_iNum.ToString();
                        // The open button background is grayed only when no record exists; a
                        // record with count 0 stays normal.
                        GlobalFunction.SetImgGrayToNormal(b_qifen_bg);
                    }
                    else
                    {
                        b_have.text = "0";
                        GlobalFunction.SetImgToGray(b_qifen_bg);
                    }
                }
                break;
        }
    }

    public override void OnDestroy()
    {
        DesotryRoleLihui();
        base.OnDestroy();
    }

    void OnClickPutBack()
    {
        // The close is requested before the switch, and mUIData is still a field here, so the type
        // check can still read it.
        GlobalFunction.ClosePanel(PanelName);
        switch(mUIData.mUIType)
        {
            case UIData.UIType.eMysteryArea:
                {
                    GlobalFunction.SendNotification(ENotificationIDs.graph_revive_player, null);
                }
                break;
        }
    }

    void OnClickOpen()
    {
        switch (mUIData.mUIType)
        {
            case UIData.UIType.eBox:
                {
                    // When mIsClose is set, the panel close is requested, yet the method goes on
                    // to check the record.
                    if (mIsClose)
                    {
                        GlobalFunction.ClosePanel(PanelName);
                    }
                    CTrialPackage.CReward info = Singleton<CTrialManager>.instance.Package.GetReward("qifengfu");
                    if (info != null)
                    {
                        // A record with count 0 does nothing: no request and no message.
                        if(info.m_iNum>0)
                        {
                            Singleton<CTrialManager>.instance.RequestOpenBox(true);
                            GlobalFunction.ClosePanel(PanelName);
                        }
                    }
                    else
                    {
                        // With no record, message 1333 is shown, the open button is hidden and
                        // mIsClose is set.
                        b_desc.text = Singleton<CommonMsgConfig>.instance.GetString(1333);
                        b_qifen.gameObject.SetActive(false);
                        mIsClose = true;
                    }
                }
                break;
            case UIData.UIType.eMysteryArea:
                {
                    CTrialPackage.CReward info = Singleton<CTrialManager>.instance.Package.GetReward("qifengfu");
                    // The mystery area needs only the record to exist, not a positive count, so a
                    // count of 0 still sends the request.
                    if (info != null)
                    {
                        Singleton<CTrialManager>.instance.RequestOpenMysteryArea();
                        GlobalFunction.ClosePanel(PanelName);
                    }
                }
                break;
        }


    }

    public override void OnClickBg()
    {
        // The base handling runs first. Then, for the mystery area, the same revive notification
        // as put-back is sent.
        base.OnClickBg();
        switch (mUIData.mUIType)
        {
            case UIData.UIType.eMysteryArea:
                {
                    GlobalFunction.SendNotification(ENotificationIDs.graph_revive_player, null);
                }
                break;
        }
    }

    /// <summary>
    /// Throws the loaded model away if the anchor is gone or already has a child, so at most one
    /// model is kept. Otherwise it activates the anchor, copies its layer onto the model and
    /// parents it with its local transform kept.
    /// </summary>
    void load_call_back(string p_name, GameObject p_obj)
    {
        if(b_lihui_3d==null)
        {
            GameObject.DestroyImmediate(p_obj);
            return;
        }
        if (b_lihui_3d.transform.childCount > 0)
        {
            GameObject.DestroyImmediate(p_obj);
            return;
        }
        b_lihui_3d.gameObject.SetActive(true);
        ui_story.set_layer(p_obj, b_lihui_3d.gameObject.layer);
        p_obj.transform.SetParent(b_lihui_3d, false);
    }

    private void DesotryRoleLihui()
    {
        // Only the first child is destroyed, which is enough because load_call_back keeps at most
        // one.
        if (b_lihui_3d.transform.childCount > 0)
        {
            GameObject.DestroyImmediate(b_lihui_3d.transform.GetChild(0).gameObject);
        }

    }
}
