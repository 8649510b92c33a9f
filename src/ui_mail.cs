/*
 * Mail panel with a mail list on the left and, on the right, the selected mail's title, date, body
 * and reward icons, plus buttons to claim the selected mail's rewards or all unclaimed rewards.
 * Its data is MailProxy's cached mail list, and each ui_mail_refresh notification redraws both
 * sides. List rows and reward icons are spawned from two pool groups that are created in
 * OnRefreshPanel and destroyed in OnDestroy, so PoolCreate must run before any drawing.
 * m_choose_mail holds the selected mail id. When it is 0, the newest mail is selected and a read
 * request is sent if its reward_state is 0. Holding a reward icon for half a second opens an item
 * tips or partner info panel, and releasing it closes that panel.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using TMPro;
using UnityEngine.UI;

class ui_mail : BaseUIPanel
{
    /// <summary>
    /// Row widget; m_mail_id links the row back to its mail so that clicks and the selection
    /// highlight can find it.
    /// </summary>
    public class mail_item : MonoBehaviour
    {
        public Button   b_click;
        public Image    b_choose;
        public Image    b_append;
        public Image    b_read;
        public TextMeshProUGUI  b_read_desc;
        public Image    b_readed;
        public TextMeshProUGUI  b_title;
        public TextMeshProUGUI  b_time;


        public long             m_mail_id;
    }

    /// <summary>
    /// Reward icon; _type and _id are stored for the long-press handler, which uses them to choose
    /// and fill the panel it opens.
    /// </summary>
    public class append_item : MonoBehaviour
    {
        public Button            b_append_click;
        public YYRawImage        b_append_icon;
        public Image             b_border;
        public TextMeshProUGUI   b_num;

        public NetProtocal.e_reward_type _type;
        public int _id;
    }
    /// <summary>
    /// Lifetime in seconds for mails without a config entry (mail_base_id &lt;= 0): 72 × 24 × 3600
    /// = 6,220,800 seconds, i.e. 72 days.
    /// </summary>
    int m_no_cfg_mail_del_time = 72 * 24 * 3600;

    private Button              b_bg;
    private GridLayoutGroup     b_mail_grid;

    private TextMeshProUGUI             b_mail_title;
    private TextMeshProUGUI             b_mail_time;
    private TextMeshProUGUI             b_mail_desc;

    private GridLayoutGroup     b_append_grid;

    private Button              b_get_one;
    private TextMeshProUGUI     b_get_one_Text;

    private Button              b_get_all;
    private Button              b_close;


    private Image                               b_title_left;
    private Image                               b_title_right;

    private mail_item                           b_t_mail_item;
    private append_item                        b_t_append_item;

    /// <summary>
    /// 0 means no selection; SetMailList then selects the first mail after sorting.
    /// </summary>
    long                                        m_choose_mail;        // 选中的邮件
    /// <summary>
    /// Built in PoolCreate and destroyed in PoolDelete; all rows and reward icons are spawned from
    /// and returned to these pools.
    /// </summary>
    PoolManager.PoolGroup                       m_mail_list_group;
    PoolManager.PrefabPool                      m_mail_list_pool;
    PoolManager.PoolGroup                       m_mail_append_group;
    PoolManager.PrefabPool                      m_mail_append_pool;
    /// <summary>
    /// Builds a non-full-screen message that is kept on the panel stack. Inside LoginProxy's
    /// network action, it opens the panel and requests the mail list only when nothing is cached.
    /// With nothing cached, SetMailList returns early and the list stays empty until the next
    /// ui_mail_refresh.
    /// </summary>
    public static void OpenPanel(Action<GameObject, object> openedHandle = null, object body = null)
    {
        var abName = "ui_mail";
        OpenPanelMsg openPanelMsg = new OpenPanelMsg()
        {
            Depth = 0,
            IsFullScreen = false,
            ABName = abName,
            PanelName = abName,
            OpenedHandle = openedHandle,
            Body = body,
            IsInStack = true
        };
        Proxy<LoginProxy>.Instance.DoNetworkAction((obj) =>
        {
            GlobalFunction.OpenPanel(openPanelMsg);

            if (Proxy<MailProxy>.Instance.GetCacheData() == null)
            {
                Proxy<MailProxy>.Instance.c2s_mail_list();
            }
        });
    }
    // 设置面板属性
    public override void SetPanlAttribite()
    {
        PanelName = this.GetType().ToString();
    }
    // 注册通知及用于监听通知的回调
    public override void RegNotifacationAndHandler()
    {
        RegNotifacationAndHandler(ENotificationIDs.ui_mail_refresh, OnMailRefresh);
        // After a full info update, the mail list is requested again.
        RegNotifacationAndHandler(ENotificationIDs.ALL_INFO_UPDATE, OnReconnect);
    }
    // 添加组件相应的响应事件
    public override void AddComponentEvents()
    {
        Utility.AddButtonEvent(b_close, OnClickClose);
        Utility.AddButtonEvent(b_get_one, OnClickGetOne);
        Utility.AddButtonEvent(b_get_all, OnClickGetAll);
    }
    // 当此ui上一步骤是其它ui时，响应此函数刷新界面
    public override void OnRefreshPanel(object obj)
    {
        // The pools must exist before InitPanel spawns rows and reward icons.
        PoolCreate();

        InitPanel();

        GlobalFunction.SendNotification(ENotificationIDs.ui_mail_opened);
    }


    public override void OnDestroy()
    {
        // Pool groups are destroyed after the base teardown; the null checks in PoolDelete cover a
        // panel destroyed before PoolCreate ran.
        base.OnDestroy();

        PoolDelete();
    }

    // 注册相应的通知
    void OnMailRefresh(INotification notification)
    {
        SetPanelData();
    }
    void OnReconnect(INotification notification)
    {
        Proxy<MailProxy>.Instance.c2s_mail_list();
    }

    public override void OnRestoreUI()
    {
        base.OnRestoreUI();

        Proxy<LoginProxy>.Instance.NeedNetwork = true;
    }

    // 对象池创建
    void PoolCreate()
    {
        // Each group holds one pool, uses the matching template as its prefab and has logging
        // turned off.
        m_mail_list_group = PoolManager.PoolManager.groups.Create("mail_list1");

        m_mail_list_pool = new PoolManager.PrefabPool();
        m_mail_list_pool.logMessages = false;
        m_mail_list_pool.prefab = b_t_mail_item.transform;

        m_mail_list_group.CreatePool(m_mail_list_pool);


        m_mail_append_group = PoolManager.PoolManager.groups.Create("mail_append1");

        m_mail_append_pool = new PoolManager.PrefabPool();
        m_mail_append_pool.logMessages = false;
        m_mail_append_pool.prefab = b_t_append_item.transform;

        m_mail_append_group.CreatePool(m_mail_append_pool);
    }

    // 对象池删除
    void PoolDelete()
    {
        if (m_mail_list_group != null)
        {
            m_mail_list_group.Destroy();
        }

        if(m_mail_append_group != null)
        {
            m_mail_append_group.Destroy();
        }
    }

    // 界面初始化
    void InitPanel()
    {
        SetPanelData();
    }

    // 界面数据刷新
    void SetPanelData()
    {
        // The left list goes first because it can set m_choose_mail, which SetRightData then
        // reads.
        SetMailList();
        SetRightData();
    }

    // 生成邮件列表
    void SetMailList()
    {
        // With no cache or no mail list, the method returns and leaves existing rows as they are;
        // an empty list clears the selection and despawns every row.
        NetProtocal.s2c_mail_list message = Proxy<MailProxy>.Instance.GetCacheData();
        if(message == null)
        {
            return;
        }

        if(message.mails == null)
        {
            return;
        }

        if(message.mails.Count == 0)
        {
            m_choose_mail = 0;
            m_mail_list_group.DespawnAll();
            return;
        }

        // 排序(时间从大到小)--id越大越靠前
        message.mails.Sort((a, b) =>
        {
            if(b.send_time == a.send_time)
            {
                return (int)(b.mail_id - a.mail_id);
            }
            return b.send_time - a.send_time;
        });

        if (message.mails.Count > 0 && m_choose_mail == 0)
        {
            m_choose_mail = message.mails[0].mail_id;

            if (message.mails[0].reward_state == 0)
            {
                Proxy<MailProxy>.Instance.c2s_read_mail(new List<long>() {m_choose_mail });
            }
        }

        // Every row is despawned and spawned again on each refresh. The attachment mark shows only
        // when rewards exist and reward_state is 0, and the envelope sprite and read markers
        // follow read_state.
        m_mail_list_group.DespawnAll();
        for(int i = 0; i < message.mails.Count; i++)
        {
            var t_mail = m_mail_list_group.Spawn(b_t_mail_item.transform, b_mail_grid.transform).GetComponent<mail_item>();

            t_mail.transform.SetParent(b_mail_grid.transform, false);
            t_mail.transform.SetAsLastSibling();

            t_mail.b_append.gameObject.SetActive((GetHaveAppend(message.mails[i]) && message.mails[i].reward_state == 0));
            GlobalFunction.ChangeSprite(t_mail.b_read, GetReadImage(message.mails[i]));
            t_mail.b_readed.gameObject.SetActive(message.mails[i].read_state == 1);
            t_mail.b_read_desc.gameObject.SetActive(message.mails[i].read_state == 0);

            t_mail.b_time.text = GetRemainTime(message.mails[i]);
            t_mail.b_title.text = GetTitle(message.mails[i]);

            t_mail.m_mail_id = message.mails[i].mail_id;

            Utility.SetButtonEvent(t_mail.b_click, OnClickMailItem);
        }

        // The highlight is set after all rows exist, since ChooseLeft scans the grid's children.
        ChooseLeft();
    }

    /// <summary>
    /// Draws the right side for m_choose_mail. The text helpers return empty strings for a missing
    /// mail, so the text fields are cleared before the null check stops the rest.
    /// </summary>
    void SetRightData()
    {
        var p_mail = Proxy<MailProxy>.Instance.GetMailData(m_choose_mail);
        // 选中标题
        b_mail_title.text = GetTitle(p_mail);
        // 邮件时间
        b_mail_time.text = GetSendTime(p_mail);
        // 描述
        b_mail_desc.text = GetMailDesc(p_mail);

        // 一键领取显隐
        b_get_one.gameObject.SetActive(p_mail != null);
        // The claim button and reward grid show whenever the mail has rewards, whether or not they
        // are claimed; the claimed state is shown below by greying the button.
        b_get_one.gameObject.SetActive(GetHaveAppend(p_mail));

        b_append_grid.gameObject.SetActive(GetHaveAppend(p_mail));

        // 全部领取显隐
        b_get_all.gameObject.SetActive(GetHaveAppendAllMail());


        // 邮件是否已经领取
        if (p_mail == null)
        {
            return;
        }

        // reward_state 1 means the rewards were claimed: the button is greyed and its label uses
        // message 105, otherwise message 106.
        if (p_mail.reward_state == 1)
        {
            GlobalFunction.SetImgToGray(b_get_one.image);
        }
        else
        {
            GlobalFunction.SetImgGrayToNormal(b_get_one.image);
        }

        // 已领取标记
        Transform t_trans = b_get_one.transform.GetChild(0);
        if (t_trans != null)
        {
            var t_text = t_trans.GetComponent<TextMeshProUGUI>();
            if (t_text != null)
            {
                t_text.text = (p_mail.reward_state == 1) ? Singleton<CommonMsgConfig>.instance.GetString(105) : Singleton<CommonMsgConfig>.instance.GetString(106);
            }
        }

        // 设置标题边框长度--左右一样长度
        float t_width = 540f;
        // The two side bars split the width that the title leaves out of 540; e.g. a title 140
        // wide gives each bar (540 - 140) / 2 = 200.
        float t_title_width = b_mail_title.preferredWidth;
        var left_rect = b_title_left.transform as RectTransform;
        var left_size = left_rect.sizeDelta;
        left_size.x = (t_width - t_title_width) / 2;
        left_rect.sizeDelta = left_size;

        var right_rect = b_title_right.transform as RectTransform;
        var right_size = right_rect.sizeDelta;
        right_size.x = (t_width - t_title_width) / 2;
        right_rect.sizeDelta = right_size;


        
        m_mail_append_group.DespawnAll();
        // Reward icons are rebuilt on every draw; null entries and score1 rewards are skipped and
        // get no icon.
        for (int i = 0; i < p_mail.rewards.Count; i++)
        {
            NetProtocal.p_reward_msg item = p_mail.rewards[i];

            if (item == null)
            {
                continue;
            }

            if(item.reward_type == NetProtocal.e_reward_type.score1)
            {
                continue;
            }

            var trans = m_mail_append_group.Spawn(b_t_append_item.transform, b_append_grid.transform);
            trans.transform.SetParent(b_append_grid.transform, false);
            trans.transform.SetAsLastSibling();

            append_item mail_append_item = trans.GetComponent<append_item>();

            switch (item.reward_type)
            {
                case NetProtocal.e_reward_type.goods1:
                case NetProtocal.e_reward_type.gold1:
                case NetProtocal.e_reward_type.lingshi1:
                case NetProtocal.e_reward_type.exp1:
                case NetProtocal.e_reward_type.trump1:
                    {
                        // The reward id is mapped through RewardProxy.GetTypeId. trump1 reads its
                        // config from the bag item info and logs and breaks, leaving the icon
                        // unfilled, when the item is missing; the other types read GoodsConfig.
                        // The claimed state is passed to both sprite helpers.
                        int baseid = Convert.ToInt32(RewardProxy.GetTypeId(item.reward_type, item.id));

                        TDStruct.Goods goodsCfg;

                        // 特殊处理 法宝
                        if (item.reward_type == NetProtocal.e_reward_type.trump1)
                        {
                            Assets.Game.Proxy.Bag.ItemInfo itemInfo = Proxy<BagProxy>.Instance.GetItemInfo(baseid);

                            if (itemInfo == null)
                            {
                                DebugLog.Log(Singleton<CommonMsgConfig>.instance.GetString(1232));
                                break;
                            }

                            goodsCfg = itemInfo.cfg;
                        }
                        else
                        {
                            goodsCfg = Singleton<GoodsConfig>.instance.Get(baseid);
                        }

                        GlobalFunction.ChangeSprite(mail_append_item.b_border, GlobalFunction.GetHeadQualityBg(goodsCfg.Quaily), null, (p_mail.reward_state == 1));
                        GlobalFunction.ChangeRawImage(mail_append_item.b_append_icon, string.Format("item/{0}", goodsCfg.Icon), (p_mail.reward_state == 1));
                        mail_append_item.b_num.text = item.num.ToString();

                        mail_append_item._id = baseid;
                    }
                    break;

                case NetProtocal.e_reward_type.partner1:
                    {
                        // Partner rewards use the raw id; the border comes from the partner's
                        // quality and the icon from its skin config.
                        int baseid = Convert.ToInt32(item.id);
                        TDStruct.Partner t_partnerConfig = Singleton<PartnerConfig>.instance.Get(baseid);
                        TDStruct.PartnerSkin t_skinConfig = Singleton<PartnerSkinConfig>.instance.Get(t_partnerConfig.Skin_id);

                        GlobalFunction.ChangeSprite(mail_append_item.b_border, GlobalFunction.GetHeadQualityBg(t_partnerConfig.Quality), null, (p_mail.reward_state == 1));
                        GlobalFunction.ChangeRawImage(mail_append_item.b_append_icon, string.Format("headicon/{0}.png", t_skinConfig.Icon), (p_mail.reward_state == 1));
                        mail_append_item.b_num.text = item.num.ToString();

                        mail_append_item._id = baseid;
                    }
                    break;
                default:
                    break;
            }

            // Type and long-press handler are set on every spawned icon, including ones the switch
            // left unfilled.
            mail_append_item._type = item.reward_type;

            GlobalFunction.AddLongPress(mail_append_item.b_append_click.gameObject, OnPressAppendItem);
        }
    }

    void ChooseLeft()
    {
        // Only the row whose m_mail_id equals m_choose_mail shows its choose marker.
        for(int i = 0; i < b_mail_grid.transform.childCount; i++)
        {
            Transform t_child = b_mail_grid.transform.GetChild(i);
            mail_item b_t_item = t_child.GetComponent<mail_item>();
            if(b_t_item != null)
            {
                b_t_item.b_choose.gameObject.SetActive(b_t_item.m_mail_id == m_choose_mail);
            }
        }
    }

    // 是否有附件
    bool GetHaveAppend(NetProtocal.p_mail_list p_mail)
    {
        if (p_mail == null)
        {
            return false;
        }

        if (p_mail.rewards == null)
        {
            return false;
        }

        if (p_mail.rewards.Count == 0)
        {
            return false;
        }

        return true;
    }

    // 邮件列表是否有未领取的附件
    bool GetHaveAppendAllMail()
    {
        NetProtocal.s2c_mail_list message = Proxy<MailProxy>.Instance.GetCacheData();
        if (message == null)
        {
            return false;
        }

        for(int i = 0; i < message.mails.Count; i++)
        {
            if(GetHaveAppend(message.mails[i]) && message.mails[i].reward_state == 0)
            {
                return true;
            }
        }

        return false;
    }

    // 左边未读还是已读显隐
    string GetReadImage(NetProtocal.p_mail_list p_mail)
    {
        if(p_mail == null)
        {
            return string.Empty;
        }

        if(p_mail.read_state == 0)
        {
            return "ui_mail_jiemian_youjianguan";
        }
        else
        {
            return "ui_mail_jiemian_youjiankai";
        }
    }

    // 剩余时间
    string GetRemainTime(NetProtocal.p_mail_list p_mail)
    {
        int t_time = 0;
        if (p_mail == null)
        {
            return string.Empty;
        }

        if(p_mail.mail_base_id <= 0)
        {
            t_time = p_mail.send_time + m_no_cfg_mail_del_time - Singleton<TimerManager>.instance.GetServerTime();
        }
        else
        {
            TDStruct.Mail mail = Singleton<MailConfig>.instance.GetMailCfg(p_mail.mail_base_id);
            if (mail == null)
            {
                Debug.LogError(Singleton<CommonMsgConfig>.instance.GetString(1233) + p_mail.mail_base_id + Singleton<CommonMsgConfig>.instance.GetString(107));
                return string.Empty;
            }
            t_time = p_mail.send_time + mail.Overtime - Singleton<TimerManager>.instance.GetServerTime();
        }

        if(t_time <= 0)
        {
            return string.Empty;
        }

        return GlobalFunction.GetSecondString10(t_time) + Singleton<CommonMsgConfig>.instance.GetString(108);
    }

    // 标题
    string GetTitle(NetProtocal.p_mail_list p_mail)
    {
        if (p_mail == null)
        {
            return string.Empty;
        }

        if(p_mail.mail_base_id <= 0)
        {
            return p_mail.title;
        }

        TDStruct.Mail mail = Singleton<MailConfig>.instance.GetMailCfg(p_mail.mail_base_id);
        if(mail == null)
        {
            Debug.LogError(Singleton<CommonMsgConfig>.instance.GetString(1234) + p_mail.mail_base_id + Singleton<CommonMsgConfig>.instance.GetString(109));
            return string.Empty;
        }
        return mail.Title;
    }

    // 邮件发送时间
    string GetSendTime(NetProtocal.p_mail_list p_mail)
    {
        if (p_mail == null)
        {
            return string.Empty;
        }

        if (p_mail.send_time < 0)
        {
            return string.Empty;
        }

        DateTime dt = GlobalFunction.GetDateTime(p_mail.send_time);
        return dt.Year + "-" + dt.Month + "-" + dt.Day;
    }

    // 邮件内容
    string GetMailDesc(NetProtocal.p_mail_list p_mail)
    {
        if (p_mail == null)
        {
            return string.Empty;
        }

        if(p_mail.mail_base_id <= 0)
        {
            if(p_mail.param != null && p_mail.param.Count > 0)
            {
                return string.Format(p_mail.content, p_mail.param.ToArray());
            }
            return p_mail.content;
        }
        
        TDStruct.Mail mail = Singleton<MailConfig>.instance.GetMailCfg(p_mail.mail_base_id);

        if (mail == null)
        {
            Debug.LogError(Singleton<CommonMsgConfig>.instance.GetString(1235) + p_mail.mail_base_id + Singleton<CommonMsgConfig>.instance.GetString(110));
            return string.Empty;
        }

        if (p_mail.param != null && p_mail.param.Count > 0)
        {
            return string.Format(mail.Content, p_mail.param.ToArray());
        }

        return mail.Content;
    }

    void OnClickClose()
    {
        Proxy<LoginProxy>.Instance.CloseNetworkPanel();

        Singleton<ViewControl>.instance.DoBack();
    }

    /// <summary>
    /// Sends a claim only for a mail that exists, has rewards and still has reward_state 0.
    /// </summary>
    void OnClickGetOne()
    {
        // 附件奖励领取
        NetProtocal.p_mail_list p_mail = Proxy<MailProxy>.Instance.GetMailData(m_choose_mail);
        if(p_mail == null)
        {
            return;
        }
        if(!GetHaveAppend(p_mail))
        {
            return;
        }
        if(p_mail.reward_state != 0)
        {
            return;
        }

        List<long> t_mails = new List<long>();
        t_mails.Add(m_choose_mail);
        Proxy<MailProxy>.Instance.c2s_get_mail_rewards(t_mails);
    }

    /// <summary>
    /// Collects every mail whose reward_state is 0, including mails without rewards, into one
    /// request; nothing is sent if the list is empty.
    /// </summary>
    void OnClickGetAll()
    {
        List<long> t_mails = new List<long>();

        var t_data = Proxy<MailProxy>.Instance.GetCacheData();
        if(t_data == null)
        {
            return;
        }

        if(t_data.mails == null)
        {
            return;
        }

        for (int i = 0; i < t_data.mails.Count; i++)
        {
            if(t_data.mails[i].reward_state == 0)
            {
                t_mails.Add(t_data.mails[i].mail_id);
            }
        }

        if(t_mails.Count == 0)
        {
            return;
        }

        Proxy<MailProxy>.Instance.c2s_get_mail_rewards(t_mails);
    }

    /// <summary>
    /// Clicking the selected row does nothing. An unread mail sends a read request instead of
    /// redrawing the right side now, while a read mail redraws it at once.
    /// </summary>
    void OnClickMailItem(Button p_bt)
    {
        if(p_bt == null)
        {
            return;
        }

        mail_item t_item = p_bt.transform.parent.GetComponent<mail_item>();
        if(t_item == null)
        {
            return;
        }

        if(m_choose_mail == t_item.m_mail_id)
        {
            return;
        }

        m_choose_mail = t_item.m_mail_id;
        ChooseLeft();

        // 邮件是否已读，没读发消息读取
        var p_mail = Proxy<MailProxy>.Instance.GetMailData(m_choose_mail);
        if(p_mail.read_state == 0)
        {
            Proxy<MailProxy>.Instance.c2s_read_mail(new List<long>() { m_choose_mail });
        }
        else
        {
            SetRightData();
        }
    }

    /// <summary>
    /// Pressing down starts a 0.5 second timer that, when it fires, clears m_press_timer and opens
    /// partner info or an item tip at the icon's screen position. Releasing before it fires cancels
    /// the timer; releasing after it fires closes the panel it opened.
    /// </summary>
    void OnPressAppendItem(GameObject obj,bool isDown)
    {
        append_item t_item = obj.transform.parent.GetComponent<append_item>();
        if(t_item == null)
        {
            return;
        }


        if (isDown)
        {
            m_press_time = Time.fixedTime;

            m_press_timer = Singleton<TimerManager>.instance.AddTimerAction(.5f, (id) =>
            {
                m_press_timer = 0;

                if(t_item._type == NetProtocal.e_reward_type.partner1)
                {
                    TDStruct.Partner partner = Singleton<PartnerConfig>.instance.Get(t_item._id);
                    if (partner != null)
                    {
                        ui_partnerinfor.OpenPanel(null, partner);
                    }
                    return;
                }

                ui_item_tips.TipsInfo info = new ui_item_tips.TipsInfo();
                info._id = t_item._id;
                info._pos = Main.UIRootCamera().WorldToScreenPoint(obj.transform.position);
                GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL, new OpenPanelMsg("ui_item_tips", true, null, info));
            }, t_item._id, false);
        }
        else
        {
            if (m_press_timer > 0)
            {
                Singleton<TimerManager>.instance.RemoveTimer(m_press_timer);
                m_press_timer = 0;
            }
            else
            {
                if(t_item._type == NetProtocal.e_reward_type.partner1)
                {
                    GlobalFunction.ClosePanel("ui_partnerinfor");
                    return;
                }

                GlobalFunction.ClosePanel("ui_item_tips");
            }
        }
    }

    float m_press_time;
    /// <summary>
    /// Non-zero while a long-press timer is pending; the release branch uses this to choose between
    /// cancelling the timer and closing the panel.
    /// </summary>
    int m_press_timer = 0;
}
