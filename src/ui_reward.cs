/*
 * Shows a popup of reward icons from a C_reward body, drawing each reward's border, icon, name and
 * count according to its reward type. Items come from a PoolManager group built around the
 * b_t_normalItem template and go into one of two grids. Closing plays a close clip, polls each
 * frame until it ends, then runs the base close. On destroy the pool group is torn down, the
 * static callback runs once and a reward-close notification goes out.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;
using PoolManager;
using NetProtocal;
using Assets.Game.Proxy.Player;
using Assets.Game.Proxy.Bag;
using DG.Tweening;

class ui_reward : BaseUIPanel
{
    Transform b_reward;
    UnityEngine.UI.GridLayoutGroup b_partner_Grid;

    Transform b_reward2;
    UnityEngine.UI.GridLayoutGroup b_partner_Grid2;

    TMPro.TextMeshProUGUI b_title;
    
    normalItem b_t_normalItem;

    UnityEngine.UI.Button b_sure;
    TMPro.TextMeshProUGUI b_text;

    UnityEngine.UI.Image b_title_image;
    UnityEngine.UI.Image b_ui_task_day_title_image;
    
    Animation mAnimtion;

    /// <summary>
    /// Static and shared by every instance of the panel. OnDestroy calls it once and sets it back
    /// to null, so a callback stored here runs when the next instance is destroyed.
    /// </summary>
    public static System.Action _call_back;

    public class normalItem : MonoBehaviour
    {
        public YYRawImage b_icon;
        public Image b_border;
        public TMPro.TextMeshProUGUI b_countTxt;
        public TMPro.TextMeshProUGUI b_nameTxt;
    }

    /// <summary>
    /// Panel body: type selects the title layout, _list holds the rewards in display order, and
    /// _title replaces the title text when it is not empty.
    /// </summary>
    public class C_reward
    {
        public string type;
        public int _rewardCfgId;
        public List<TDStruct.RewardInfo> _list;
        public string _title;
        public System.Action _call_back;

        public C_reward()
        {
            _list = new List<TDStruct.RewardInfo>();
        }
    }

    PoolGroup m_reward_pool_group;
    PrefabPool m_reward_pool;

    C_reward m_reward;

    public override void SetPanlAttribite()
    {
        PanelName = this.GetType().ToString();
        IsHaveBg = true;
    }

    public override void AddComponentEvents()
    {
        Utility.SetButtonEvent(b_sure, OnClickBg);
    }

    public override void OnRefreshPanel(object obj)
    {
        // The open clip plays before the body is checked, so it still runs when the body is not a
        // C_reward.
        mAnimtion = GetComponent<Animation>();
        if (mAnimtion != null)
        {
            mAnimtion.Play("ui_reward_kai");
        }

        m_reward = obj as C_reward;
        if (m_reward == null)
            return;

        // Both named types show the confirm button and the task-day title image and hide the plain
        // text and the image title. They differ only in whether the text title is shown, and any
        // other type leaves these objects as the prefab set them.
        if (m_reward.type == "ui_task_day")
        {
            b_sure.gameObject.SetActive(true);
            b_text.gameObject.SetActive(false);

            b_title_image.gameObject.SetActive(false);
            b_ui_task_day_title_image.gameObject.SetActive(true);
            b_title.gameObject.SetActive(false);
        }
        else if (m_reward.type == "ui_wonder_entry")
        {
            b_sure.gameObject.SetActive(true);
            
            b_text.gameObject.SetActive(false);

            b_title_image.gameObject.SetActive(false);
            b_ui_task_day_title_image.gameObject.SetActive(true);
            b_title.gameObject.SetActive(true);
        }

        if (!string.IsNullOrEmpty(m_reward._title))
        {
            b_title.text = m_reward._title;
        }
        
        // A pool group named reward_item_1 and a prefab pool for the item template are created on
        // each refresh; OnDestroy destroys the group.
        m_reward_pool_group = PoolManager.PoolManager.groups.Create("reward_item_1");
        m_reward_pool = new PrefabPool();
        m_reward_pool.logMessages = false;
        m_reward_pool.prefab = b_t_normalItem.transform;
        m_reward_pool_group.CreatePool(m_reward_pool);

        // More than 5 rewards uses the first grid, except for ui_task_day, which always shows the
        // second. The spawn branch below follows the same rule.
        b_reward.transform.gameObject.SetActive(m_reward._list.Count > 5 && (m_reward.type != "ui_task_day"));
        b_reward2.transform.gameObject.SetActive(m_reward._list.Count <= 5 || (m_reward.type == "ui_task_day"));

        m_reward_pool_group.DespawnAll();

        TDStruct.RewardInfo reward;
        // The grid was chosen from the full count, score1 entries included: six rewards of a
        // normal type with one score1 among them go to the first grid and show five items.
        for (int i = 0; i < m_reward._list.Count; i++)
        {
            reward = m_reward._list[i];
            // 不显示十压币
            if (reward.type == e_reward_type.score1)
                continue;

            normalItem item = null;
            if (m_reward._list.Count > 5 && m_reward.type != "ui_task_day")
            {
                item = m_reward_pool_group.Spawn(b_t_normalItem.transform, b_partner_Grid.transform).GetComponent<normalItem>();
                item.transform.SetParent(b_partner_Grid.transform, false);
            }
            else
            {
                item = m_reward_pool_group.Spawn(b_t_normalItem.transform, b_partner_Grid2.transform).GetComponent<normalItem>();
                item.transform.SetParent(b_partner_Grid2.transform, false);
            }
            // Moves the spawned item to the end so the grid order follows _list.
            item.transform.SetAsLastSibling();

            switch (reward.type)
            {
                case e_reward_type.goods1:
                case e_reward_type.gold1:
                case e_reward_type.lingshi1:
                case e_reward_type.exp1:
                case e_reward_type.trump1:
                case e_reward_type.partner_exp1:
                case e_reward_type.energy1:
                    int id;

                    // A nonzero uid takes the place of the config id and is converted to int for
                    // the lookup.
                    if (reward.uid == 0)
                    {
                        id = reward.id;
                    }
                    else
                    {
                        id = System.Convert.ToInt32(reward.uid);
                    }

                    TDStruct.Goods good;
                    // trump1 rewards are read from the bag by that id and use the item's config;
                    // the other item-like types read GoodsConfig directly.
                    if (reward.type == e_reward_type.trump1)
                    {
                        ItemInfo info = Proxy<BagProxy>.Instance.GetItemInfo(id);
                        if (info == null)
                        {
                            DebugLog.Log(Singleton<CommonMsgConfig>.instance.GetString(142));
                            // A missing bag item leaves only this entry undrawn, and the later
                            // rewards are still shown.
                            break;
                        }
                        good = info.cfg;
                    }
                    else
                    {
                        good = Singleton<GoodsConfig>.instance.Get(id);
                    }

                    // Quality picks the border sprite, and the icon path is item/ plus the config
                    // icon name.
                    GlobalFunction.ChangeSprite(item.b_border, GlobalFunction.GetHeadQualityBg(good.Quaily));
                    GlobalFunction.ChangeRawImage(item.b_icon, string.Format("item/{0}", good.Icon));
                    item.b_nameTxt.text = good.Goods_name;
                    item.b_countTxt.text = reward.num.ToString();
                    break;
                case e_reward_type.partner1:
                    TDStruct.Partner PartnerInfo;
                    // A positive uid reads the player's owned partner and uses its config;
                    // otherwise the partner config is looked up by id. In both cases the skin
                    // config supplies the head icon.
                    if (reward.uid > 0)
                    {
                        Assets.Game.Proxy.Player.PartnerInfo info = Proxy<PlayerProxy>.Instance.GetPartnerInfo(reward.uid);
                        PartnerInfo = info.cfg;
                    }
                    else
                    {
                        PartnerInfo = Singleton<PartnerConfig>.instance.Get(reward.id);
                    }
                    TDStruct.PartnerSkin partnerSkin = Singleton<PartnerSkinConfig>.instance.Get(PartnerInfo.Skin_id);
                    GlobalFunction.ChangeSprite(item.b_border, GlobalFunction.GetHeadQualityBg(PartnerInfo.Quality));
                    GlobalFunction.ChangeRawImage(item.b_icon, string.Format("headicon/{0}.png", partnerSkin.Icon));
                    item.b_nameTxt.text = PartnerInfo.Name;
                    // Partner, pet and major rewards hide the count text.
                    item.b_countTxt.gameObject.SetActive(false);
                    break;
                case e_reward_type.pet1:
                    TDStruct.Pet info3 = Singleton<SoulPetConfig>.instance.Get(reward.id);
                    GlobalFunction.ChangeSprite(item.b_border, GlobalFunction.GetHeadQualityBg(info3.Quality));
                    GlobalFunction.ChangeRawImage(item.b_icon, string.Format("headicon/{0}.png", info3.Icon));
                    item.b_nameTxt.text = info3.Pet_name;
                    item.b_countTxt.gameObject.SetActive(false);
                    break;
                case e_reward_type.major1:
                    TDStruct.Major info4 = Singleton<ActorConfig>.instance.Get(reward.id);
                    // Major rewards always use the quality 1 border.
                    GlobalFunction.ChangeSprite(item.b_border, GlobalFunction.GetHeadQualityBg(1));
                    TDStruct.MajorSkin MjSkin = Singleton<ActorSkinConfig>.instance.Get(info4.Skin_id);
                    GlobalFunction.ChangeRawImage(item.b_icon, string.Format("headicon/{0}.png", MjSkin.Icon));
                    item.b_nameTxt.text = info4.Name;
                    item.b_countTxt.gameObject.SetActive(false);
                    break;
            }
        }
    }

    /// <summary>
    /// Waits for the close animation to pass its end before running the base close, polling every
    /// frame. If mAnimtion is null or the clip is not playing, the base close runs on the next
    /// tick and the timer is removed.
    /// </summary>
    public override void OnClickBg()
    {
        if (mAnimtion != null)
        {
            mAnimtion.Play("ui_reward_guan");
        }

        // timerID is captured by the lambda, so the value assigned from AddLoopFrameTimerAction is
        // the one removed when the close finishes.
        int timerID = 0;
        timerID = Singleton<TimerManager>.instance.AddLoopFrameTimerAction(1, delegate (object obj)
        {
            if (mAnimtion == null || !mAnimtion.IsPlaying("ui_reward_guan") || mAnimtion["ui_reward_guan"].normalizedTime > 1)
            {
                base.OnClickBg();
                Singleton<TimerManager>.instance.RemoveTimer(timerID);
            }
        });
    }

    public override void OnDestroy()
    {
        base.OnDestroy();

        // The group is null if OnRefreshPanel returned early or never ran.
        if (m_reward_pool_group != null)
        {
            m_reward_pool_group.Destroy();
        }
        if (_call_back != null)
        {
            _call_back();
            _call_back = null;
        }
        GlobalFunction.SendNotification(ENotificationIDs.ui_reward_close, null);
    }
}
