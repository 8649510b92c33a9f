/*
 * Shows a list of trial outcomes one entry at a time: buffs gained or lost, and antiques gained or
 * destroyed. OnRefreshPanel stores the UIData and resets mCurShowIndex to 0, and RefreshUI draws
 * the entry at that index. Buff entries are filled from TrialBuffConfig and antique entries from
 * TrialRewardTypeConfig, and the entry's type decides which of b_jibai, b_posui or b_huode is
 * visible. OnClickContinue moves the index forward and closes the panel after the last entry.
 * OnDestroy then calls the caller's _call_back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;

/// <summary>
/// UI试炼_获得的奖励
/// </summary>
class ui_trial_reward : BaseUIPanel
{
    /// <summary>
    /// Payload cast from the object given to OnRefreshPanel. Entries are shown in list order, and
    /// _call_back runs when the panel is destroyed.
    /// </summary>
    public class UIData
    {
        public List<UIItemData> mIDList;
        public UnityAction _call_back;
        public UIData()
        {
            // The list is created here so callers can Add to it directly. An empty list makes
            // RefreshUI draw nothing.
            mIDList = new List<UIItemData>();
        }
    }

    /// <summary>
    /// One entry to show. mUIType picks the config table and the visible header transform, and mID
    /// is the key looked up in that table.
    /// </summary>
    public class UIItemData
    {
        public enum UIType
        {
            /// <summary>
            /// eNone matches no case in RefreshUI, so an entry of this type leaves the widgets
            /// showing whatever they held before.
            /// </summary>
            eNone,
            eBuffGet,   //获得了buff
            eBuffLose,  //失去了buff
            eAntiqueDestroy,//文物破碎
            eAntiqueGet,    //获得了文物
        }
        public UIType mUIType;
        public int mID;
    }

    UnityEngine.Transform b_jibai;
    UnityEngine.Transform b_posui;
    UnityEngine.Transform b_huode;
    YYRawImage b_icon;
    UnityEngine.UI.Image b_tip1;
    TextMeshProUGUI b_name1;
    UnityEngine.UI.Image b_tip2;
    TextMeshProUGUI b_desc2;
    TextMeshProUGUI b_desc1;
    UnityEngine.UI.Text b_continue1;

    //界面数据
    UIData mUIData;
    //当展示索引
    int mCurShowIndex;

    public override void SetPanlAttribite()
    {
        PanelName = GetType().ToString();
        IsHaveBg = true;
    }

    public override void AddComponentEvents()
    {
    }
    public override void OnRefreshPanel(object obj)
    {
        // The direct cast throws InvalidCastException for a non-UIData argument, while null is
        // allowed and leaves the panel unrefreshed.
        mUIData = (UIData)obj;
        // The index goes back to 0 so a refresh always starts from the first entry.
        mCurShowIndex = 0;
        if (mUIData != null)
        {
            RefreshUI();
        }
    }

    void RefreshUI()
    {
        // An index at or past the end draws nothing, which also covers an empty list.
        if (mCurShowIndex < mUIData.mIDList.Count)
        {
            var showData = mUIData.mIDList[mCurShowIndex];
            switch (showData.mUIType)
            {
                // eBuffGet and eBuffLose are drawn the same way: b_jibai is shown and the second
                // tip line (b_tip2/b_desc2) is hidden.
                case UIItemData.UIType.eBuffGet:
                    {
                        int buffID = showData.mID;
                        b_jibai.gameObject.SetActive(true);
                        b_posui.gameObject.SetActive(false);
                        b_huode.gameObject.SetActive(false);
                        b_tip2.gameObject.SetActive(false);
                        var buffData = Singleton<TrialBuffConfig>.instance.GetTrialBuffById(buffID);
                        //name
                        b_name1.text = buffData.Name;
                        b_desc1.text = buffData.Desc;
                        // The icon path is built from Icon_big, e.g. "abc" gives "item/abc.png".
                        // The callback re-activates the raw image once it is loaded, and only when
                        // it is non-null.
                        GlobalFunction.ChangeRawImage(b_icon, string.Format("item/{0}.png", buffData.Icon_big), (RawImage a) => { if(a!=null) a.gameObject.SetActive(true); });
                    }
                    break;
                case UIItemData.UIType.eBuffLose:
                    {
                        int buffID = showData.mID;
                        b_jibai.gameObject.SetActive(true);
                        b_posui.gameObject.SetActive(false);
                        b_huode.gameObject.SetActive(false);
                        b_tip2.gameObject.SetActive(false);
                        var buffData = Singleton<TrialBuffConfig>.instance.GetTrialBuffById(buffID);
                        //name
                        b_name1.text = buffData.Name;
                        b_desc1.text = buffData.Desc;
                        GlobalFunction.ChangeRawImage(b_icon, string.Format("item/{0}.png", buffData.Icon_big), (RawImage a) => { if (a != null)  a.gameObject.SetActive(true); });
                    }
                    break;
                // Both antique types read TrialRewardTypeConfig and show b_tip2, so b_desc2 gets a
                // second line.
                case UIItemData.UIType.eAntiqueDestroy:
                    {
                        int destroyID = showData.mID;
                        b_jibai.gameObject.SetActive(false);
                        b_posui.gameObject.SetActive(true);
                        b_huode.gameObject.SetActive(false);
                        b_tip2.gameObject.SetActive(true);
                        var destroyData = Singleton<TrialRewardTypeConfig>.instance.GetRewardById(destroyID);
                        //name
                        b_name1.text = destroyData.Name;
                        // Message 1325 is a format string that receives Score as {0}.
                        b_desc1.text = string.Format(Singleton<CommonMsgConfig>.instance.GetString(1325), destroyData.Score);
                        // Message 1326 receives the antique name as {0} and an empty string as
                        // {1}.
                        b_desc2.text = string.Format(Singleton<CommonMsgConfig>.instance.GetString(1326), destroyData.Name, string.Empty);
                        GlobalFunction.ChangeRawImage(b_icon, string.Format("item/{0}.png", destroyData.Icon_big), (RawImage a) => { if (a != null)  a.gameObject.SetActive(true); });
                    }
                    break;
                case UIItemData.UIType.eAntiqueGet:
                    {
                        int getID = showData.mID;
                        b_jibai.gameObject.SetActive(false);
                        b_posui.gameObject.SetActive(false);
                        b_huode.gameObject.SetActive(true);
                        b_tip2.gameObject.SetActive(true);
                        var getData = Singleton<TrialRewardTypeConfig>.instance.GetRewardById(getID);
                        //name
                        b_name1.text = getData.Name;
                        b_desc1.text = string.Format(Singleton<CommonMsgConfig>.instance.GetString(1327), getData.Score);
                        // Message 198 goes through string.Format with no arguments, so it is used
                        // as is unless it holds brace sequences.
                        b_desc2.text = string.Format(Singleton<CommonMsgConfig>.instance.GetString(198));
                        GlobalFunction.ChangeRawImage(b_icon, string.Format("item/{0}.png", getData.Icon_big), (RawImage a) => { if (a != null)  a.gameObject.SetActive(true); });
                    }
                    break;
            }
        }
    }

    public override void OnDestroy()
    {
        // The callback fires on any teardown, whether the last entry was passed or the panel was
        // closed another way. It runs before base.OnDestroy.
        if(mUIData != null && mUIData._call_back!=null)
        {
            mUIData._call_back.Invoke();
        }
        base.OnDestroy();
    }

    /// <summary>
    /// Example with 3 entries: the first two clicks move the index to 1 and 2 and redraw; the third
    /// makes it 3, which equals Count, so the panel closes and OnDestroy fires the callback.
    /// </summary>
    void OnClickContinue() {
        mCurShowIndex++;
        if (mCurShowIndex < mUIData.mIDList.Count)
        {
            RefreshUI();
        }
        else
        {
            GlobalFunction.ClosePanel(PanelName);
        }
    }
}
