/*
 * Shows reward lines as text in pages of at most four. OnRefreshPanel splits the C_reward list
 * into the first four and the rest. ShowAnim fills the grid with one row per reward, then sets a
 * timer for the row clip's length. The timer either shows the next page, splitting the remainder
 * again, or closes the panel after the last page. OnDestroy removes the pending timer.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Assets.Game.Proxy.Bag;

class ui_reward_message : BaseUIPanel
{
    public class rewardbg : MonoBehaviour
    {
        public TMPro.TextMeshProUGUI b_reward;
    }

    UnityEngine.UI.GridLayoutGroup b_grid;
    rewardbg b_t_rewardbg;

    ui_reward.C_reward m_reward;

    /// <summary>
    /// Holds only the latest timer, because each page replaces it. OnDestroy removes it so no page
    /// change or close runs after the panel is gone.
    /// </summary>
    private int animTimer = 0;
    /// <summary>
    /// Hex colours indexed by item quality, so a quality must be 0 to 5; qualities 0 and 1 are both
    /// white.
    /// </summary>
    readonly string[] colArr = { "FFFFFF", "FFFFFF", "48d648", "55b5ff", "ad62de", "ff7200" };

    /// <summary>
    /// Built when each panel instance is created, reading five display names from CommonMsgConfig.
    /// ShowAnim uses it only for the five currency-like types it holds.
    /// </summary>
    readonly Dictionary<NetProtocal.e_reward_type, string> nameDic = new Dictionary<NetProtocal.e_reward_type, string>
    { { NetProtocal.e_reward_type.gold1, Singleton<CommonMsgConfig>.instance.GetString(1276) },
    { NetProtocal.e_reward_type.exp1, Singleton<CommonMsgConfig>.instance.GetString(1277) },
    { NetProtocal.e_reward_type.partner_exp1, Singleton<CommonMsgConfig>.instance.GetString(1278) },
    { NetProtocal.e_reward_type.lingshi1, Singleton<CommonMsgConfig>.instance.GetString(1279) },
    { NetProtocal.e_reward_type.energy1, Singleton<CommonMsgConfig>.instance.GetString(1280) } };
    public static void OpenPanel(System.Action<GameObject, object> openedHandle = null, object body = null)
    {
        string name = "ui_reward_message";
        OpenPanelMsg msgData = new OpenPanelMsg(); ;
        msgData.Depth = 0;
        msgData.IsFullScreen = false;
        msgData.ABName = name;
        msgData.PanelName = name;
        msgData.OpenedHandle = openedHandle;
        msgData.Body = body;
        // Unlike ui_reconnect, the panel name is passed only inside msgData.
        GlobalFunction.OpenPanel(msgData);
    }

    public override void OnRefreshPanel(object obj)
    {
        m_reward = obj as ui_reward.C_reward;
        if (m_reward == null)
            return;

        // For example, ten rewards show as pages of 4, 4 and 2: the first split gives 4 and 6, and
        // the timer then splits the 6 into 4 and 2.
        if (m_reward._list.Count > 4)
        {
            List<TDStruct.RewardInfo> list1 = new List<TDStruct.RewardInfo>();
            List<TDStruct.RewardInfo> list2 = new List<TDStruct.RewardInfo>();
            for (int i = 0; i < m_reward._list.Count; i++)
            {
                if (i < 4)
                {
                    list1.Add(m_reward._list[i]);
                }
                else
                {
                    list2.Add(m_reward._list[i]);
                }
            }
            ShowAnim(list1, list2);
        }
        else
        {
            ShowAnim(m_reward._list, null);
        }
    }

    void ShowAnim(List<TDStruct.RewardInfo> list1, List<TDStruct.RewardInfo> list2)
    {
        TDStruct.RewardInfo reward;
        rewardbg bg = null;

        // Each page clears the grid, so only the current page's rows are on screen.
        Utility.RemoveAllChild(b_grid);

        for (int i = 0; i < list1.Count; i++)
        {
            reward = list1[i];
            bg = GameObject.Instantiate(b_t_rewardbg);   

            bg.transform.SetParent(b_grid.transform, false);


            switch (reward.type)
            {
                case NetProtocal.e_reward_type.gold1:
                case NetProtocal.e_reward_type.lingshi1:
                case NetProtocal.e_reward_type.exp1:
                case NetProtocal.e_reward_type.partner_exp1:
                case NetProtocal.e_reward_type.energy1:
                    // Shows the mapped name followed by a plus and the amount, so an amount of 500
                    // ends in +500.
                    bg.b_reward.text = string.Format("{0}+{1}", nameDic[reward.type], reward.num);
                    break;               
                case NetProtocal.e_reward_type.goods1:
                case NetProtocal.e_reward_type.trump1:
                    int id;

                    // A nonzero uid replaces the config id for the lookup; trump1 reads the bag
                    // item and goods1 reads the goods config.
                    if (reward.uid == 0)
                    {
                        id = reward.id;
                    }
                    else
                    {
                        id = System.Convert.ToInt32(reward.uid);
                    }

                    TDStruct.Goods good;
                    if (reward.type == NetProtocal.e_reward_type.trump1)
                    {
                        ItemInfo info = Proxy<BagProxy>.Instance.GetItemInfo(id);
                        if (info == null)
                        {
                            DebugLog.Log(Singleton<CommonMsgConfig>.instance.GetString(142));
                            // Leaves this row's text unset; the timer below is still scheduled.
                            break;
                        }
                        good = info.cfg;
                    }
                    else
                    {
                        good = Singleton<GoodsConfig>.instance.Get(id);
                    }
                    // Quality picks the colour tag around the name, followed by * and the amount.
                    bg.b_reward.text = string.Format("<color=#{0}>{1}</color>*{2}", colArr[good.Quaily], good.Goods_name, reward.num);
                    break;
                case NetProtocal.e_reward_type.major1:
                    // major1 shows the name carried on the reward itself, with no colour or
                    // amount.
                    bg.b_reward.text = reward.name;
                    break;
                case NetProtocal.e_reward_type.partner1:
                    TDStruct.Partner PartnerInfo;
                    // A positive uid reads the player's owned partner config; otherwise the
                    // partner config is looked up by reward id.
                    if (reward.uid > 0)
                    {
                        Assets.Game.Proxy.Player.PartnerInfo info = Proxy<PlayerProxy>.Instance.GetPartnerInfo(reward.uid);
                        PartnerInfo = info.cfg;
                    }
                    else
                    {
                        PartnerInfo = Singleton<PartnerConfig>.instance.Get(reward.id);
                    }
                    bg.b_reward.text = string.Format("<color=#{0}>{1}</color>*{2}", colArr[PartnerInfo.Quality], PartnerInfo.Name, reward.num);
                    break;
                case NetProtocal.e_reward_type.pet1:
                    TDStruct.Pet info3 = Singleton<SoulPetConfig>.instance.Get(reward.id);
                    bg.b_reward.text = string.Format("<color=#{0}>{1}</color>*{2}", colArr[info3.Quality], info3.Pet_name, reward.num);
                    break;
            }
        }

        // The delay is the ui_rewardbg clip length on the last row created, which comes from the
        // same template as the other rows.
        float animTime = bg.GetComponent<Animation>().GetClip("ui_rewardbg").length;

        if (list2 != null)
        {
            // The next page is split the same way as in OnRefreshPanel and shown by a recursive
            // ShowAnim call from the timer.
            animTimer = Singleton<TimerManager>.instance.AddTimerAction(animTime, delegate (object obj)
            {
                if (list2.Count > 4)
                {
                    List<TDStruct.RewardInfo> list3 = new List<TDStruct.RewardInfo>();
                    List<TDStruct.RewardInfo> list4 = new List<TDStruct.RewardInfo>();
                    for (int i = 0; i < list2.Count; i++)
                    {
                        if (i < 4)
                        {
                            list3.Add(list2[i]);
                        }
                        else
                        {
                            list4.Add(list2[i]);
                        }
                    }
                    ShowAnim(list3, list4);
                }
                else
                {
                    ShowAnim(list2, null);
                }
            });
        }
        else
        {
            // After the last page, the panel closes itself once the clip length has passed.
            animTimer = Singleton<TimerManager>.instance.AddTimerAction(animTime, delegate (object obj)
            {
                GlobalFunction.ClosePanel(PanelName);
            });
        }
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        if (animTimer > 0)
        {
            Singleton<TimerManager>.instance.RemoveTimer(animTimer);
        }
    }
}
