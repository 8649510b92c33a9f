/*
 * Shows the arena ranking list and, for each occupied rank, the player's name, head icon and
 * formation cards. OpenPanel opens the panel and asks ArenaProxy for the first rank page.
 * OnRefreshPanel then binds ArenaProxy.RankList to the scroll view, and each visible row gets its
 * 1-based rank. A null entry makes the row request the page holding that index. Each playerItem
 * builds its formation by cloning the panel's partnerCardBtn template. Each card keeps the player
 * and partner data it was given and passes that data to ui_arena_partnerinformation when tapped.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

class ui_arena_ranklist : BaseUIPanel
{
    /// <summary>
    /// One ranking row. Init must be given the owning panel, because the card template it clones
    /// lives there.
    /// </summary>
    public class playerItem : MonoBehaviour{ 
        public Image b_bg;
        public Image b_wenli;
        public Image b_xuweiyidai;
        public Image b_num_img;
        public TextMeshProUGUI b_num_txt;
        public Transform b_head;
        public YYRawImage b_icon;
        public Text b_name_txt;
        public GridLayoutGroup b_formation_grid;
        public NetProtocal.p_arena_rank info;

        public void Init(int rank, NetProtocal.p_arena_rank info, ui_arena_ranklist parent)
        {
            this.info = info;
            // Old cards are removed first, so calling Init on the same row again replaces its
            // formation instead of adding to it.
            Utility.RemoveAllChild(b_formation_grid);
            // A slot counts as empty when there is no entry or the player id is zero or negative;
            // empty slots show the placeholder instead of head, name and cards.
            var bEmpty = info == null || info.player_id <= 0;
            //更新背景
            if (rank <= 3)
            {
                // An occupied top-three rank uses its own background, for example rank 2 gives the
                // sprite ending "2hao"; an empty top-three slot falls back to the rank-4
                // background.
                GlobalFunction.ChangeSprite(b_bg, bEmpty ? "ui_paihangbang_jiemian_4hao" : string.Format("ui_paihangbang_jiemian_{0}hao", rank));
                GlobalFunction.ChangeSprite(b_num_img, string.Format("ui_paihangbang_jiemian_di{0}", rank));
                b_wenli.gameObject.SetActive(!bEmpty);
                Color color;
                string[] colorTexts = { "#d47851", "#eca158", "#e7bc7e" };
                // The colour is picked by rank - 1, so rank 1 reads "#d47851" and rank 3 reads
                // "#e7bc7e".
                ColorUtility.TryParseHtmlString(colorTexts[rank - 1], out color);
                b_wenli.color = color;
                // For the top three, the rank image carries the number, so the numeric text is
                // hidden.
                b_num_txt.gameObject.SetActive(false);
            }
            else
            {
                GlobalFunction.ChangeSprite(b_bg, "ui_paihangbang_jiemian_4hao");
                GlobalFunction.ChangeSprite(b_num_img, "ui_paihangbang_jiemian_di4");
                // From rank 4 on, the rank is written as text over the shared rank-4 image, for
                // example "15".
                b_num_txt.text = rank.ToString();
                b_wenli.gameObject.SetActive(false);
                b_num_txt.gameObject.SetActive(true);
            }
            //无人空间是空的才显示
            b_xuweiyidai.gameObject.SetActive(bEmpty);
            b_head.gameObject.SetActive(!bEmpty);
            if (!bEmpty)
            {
                var bInfo = info.player_module_info;
                b_name_txt.text = TrimName(bInfo.nickname);
                //主角
                partnerCardBtn card;
                // The protagonist card is added only when major_info is present, since that card's
                // Init reads major_info.major_id and quality. When it exists, it goes into the
                // grid ahead of the partners.
                if (bInfo.major_info != null)
                {
                    card = Object.Instantiate(parent.b_t_partnerCardBtn);
                    card.Init(bInfo);
                    card.transform.SetParent(b_formation_grid.transform, false);
                }
                //伙伴
                for (int ip = 0; ip < bInfo.partner_list.Count; ip++)
                {
                    card = Object.Instantiate(parent.b_t_partnerCardBtn);
                    card.Init(bInfo.partner_list[ip], bInfo);
                    card.transform.SetParent(b_formation_grid.transform, false);
                }
                GlobalFunction.ChangeRawImage(b_icon, string.Format("headicon/{0}.png", info.player_module_info.head));
                // Tapping the head icon asks the server for this player's arena details, keyed by
                // player_id.
                Utility.SetButtonEvent(b_icon.gameObject, () => Proxy<ArenaProxy>.Instance.c2s_get_arena_player_info(info.player_id));
            }
            
        }

        /// <summary>
        /// Keeps the first four characters and appends "..", so a six-character name becomes four
        /// characters plus ".." and a four-character name is unchanged.
        /// </summary>
        private string TrimName(string originName)
        {
            var name = originName;
            if (originName.Length > 4)
                name = originName.Substring(0, 4) + "..";
            return name;
        }
    }

    /// <summary>
    /// One formation card, set up through one of the two Init overloads. The overload used decides
    /// cardType and which of the stored fields are filled for OnClick.
    /// </summary>
    public class partnerCardBtn : MonoBehaviour
    {
        public Image b_bg;
        public Transform b_pos;
        public YYRawImage b_icon;
        public Image b_quality_bg; //品质背景
        public Transform b_gou_yu;

        public TextMeshProUGUI b_hb_lv;
        public Image b_lv_max;

        public Image b_zhujue;

        public Image b_icon_none;

        private NetProtocal.p_formation formation;
        private NetProtocal.c_player_module_info player_module_info;
        private NetProtocal.p_partner otherPartnerInfo;
        private NetProtocal.p_arena_player_info arena_player_info;
        private NetProtocal.p_arena_robot_partner robotPartnerInfo;

        /// <summary>
        /// Set by the Init that ran, either otherActor or otherPartner, and forwarded to the info
        /// panel so it knows which kind of card was tapped.
        /// </summary>
        private ui_arena_main.partnerCardBtn.CardType cardType;

        public void Init(NetProtocal.c_player_module_info actorInfo)
        {
            cardType = ui_arena_main.partnerCardBtn.CardType.otherActor;

            this.player_module_info = actorInfo;
            // The icon is found in two steps: actor config by major_id gives Skin_id, and skin
            // config by that id gives the icon name.
            var majorInfo = Singleton<ActorConfig>.instance.Get(actorInfo.major_info.major_id);
            var skinInfo = Singleton<ActorSkinConfig>.instance.Get(majorInfo.Skin_id);
            GlobalFunction.ChangeSprite(b_quality_bg, GlobalFunction.GetHeadQualityBg(actorInfo.major_info.quality));
            GlobalFunction.ChangeRawImage(b_icon, string.Format("headicon/{0}.png", skinInfo.Icon));
            b_gou_yu.gameObject.SetActive(false);
            b_hb_lv.transform.parent.gameObject.SetActive(true);
            b_hb_lv.text = actorInfo.lv.ToString();

            b_icon_none.gameObject.SetActive(false);
            GlobalFunction.ChangeSprite(b_bg, "ui_jingjiechang_button_zhujuekuang");
            b_gou_yu.gameObject.SetActive(false);
            b_zhujue.gameObject.SetActive(true);

            Utility.SetButtonEvent(this.GetComponent<Button>(), OnClick);
        }
        /// <summary>
        /// The quality frame comes from the partner config and the icon from the partner's skin
        /// config. Stars and the awakened flag (wake == 1) come from the network data.
        /// </summary>
        public void Init(NetProtocal.p_partner partnerInfo, NetProtocal.c_player_module_info info)
        {
            cardType = ui_arena_main.partnerCardBtn.CardType.otherPartner;


            this.otherPartnerInfo = partnerInfo;
            this.player_module_info = info;

            var partnerBaseInfo = Singleton<PartnerConfig>.instance.Get(partnerInfo.partner_id);
            var partnerSkinInfo = Singleton<PartnerSkinConfig>.instance.Get(partnerInfo.skin);
            GlobalFunction.ChangeSprite(b_quality_bg, GlobalFunction.GetHeadQualityBg(partnerBaseInfo.Quality));
            GlobalFunction.ChangeRawImage(b_icon, string.Format("headicon/{0}.png", partnerSkinInfo.Icon));
            GlobalFunction.SetPartnerStar(b_gou_yu, partnerInfo.star, partnerInfo.wake == 1);
            b_hb_lv.transform.parent.gameObject.SetActive(true);
            b_hb_lv.text = partnerInfo.lv.ToString();
            var partnerStarLimit = Singleton<PartnerStarLimitLvConfig>.instance.Get(partnerInfo.star);
            // The level number and the max badge are mutually exclusive. With a star cap of 60,
            // level 59 shows "59", while level 60 shows only the max badge.
            b_hb_lv.gameObject.SetActive(partnerInfo.lv < partnerStarLimit);
            b_lv_max.gameObject.SetActive(partnerInfo.lv >= partnerStarLimit);
            b_icon_none.gameObject.SetActive(false);
            GlobalFunction.ChangeSprite(b_bg, "ui_jingjiechang_button_huobankuang");
            b_gou_yu.gameObject.SetActive(true);
            b_zhujue.gameObject.SetActive(false);

            Utility.SetButtonEvent(this.GetComponent<Button>(), OnClick);
        }

        /// <summary>
        /// For a protagonist card, other_partner stays unset because that Init never assigns
        /// otherPartnerInfo; only the partner Init fills it.
        /// </summary>
        private void OnClick()
        {
            ui_arena_partnerinformation.PanelParam openParam = new ui_arena_partnerinformation.PanelParam()
            {
                panel_type = ui_arena_partnerinformation.PanelType.fabao,
                card_type = cardType,
                player_module_info = player_module_info,
                other_partner = this.otherPartnerInfo
            };
            ui_arena_partnerinformation.OpenPanel(null, openParam);
        }
    }

    /// <summary>
    /// Opens the panel full-screen and stacked, then requests rank page 1 so the first rows can
    /// fill in.
    /// </summary>
    public static new void OpenPanel(System.Action<GameObject, System.Object> openedHandle = null, System.Object body = null)
    {
        string panelName = "ui_arena_ranklist";
        GlobalFunction.OpenPanel(panelName,
            new OpenPanelMsg { Depth = 0, IsFullScreen = true, ABName = panelName, PanelName = panelName, OpenedHandle = openedHandle, Body = body, BgType = 1, IsInStack = true });
        Proxy<ArenaProxy>.Instance.c2s_get_arena_rank(1);
    }

    YYUIWarpContent b_scrollview;
    Transform b_grid;
    Button b_close_btn;
    /// <summary>
    /// Row template copied by the scroll view.
    /// </summary>
    playerItem b_t_playerItem;
    /// <summary>
    /// Card template that playerItem clones for each formation slot.
    /// </summary>
    partnerCardBtn b_t_partnerCardBtn;

    public override void AddComponentEvents()
    {
        Utility.SetButtonEvent(b_close_btn, OnClickCloseBtn);
    }

    public override void RegNotifacationAndHandler()
    {
    }

    public override void OnRefreshPanel(object obj1)
    {
        var rankList = Proxy<ArenaProxy>.Instance.RankList;
        playerItem item;
        // The rank passed to Init is index + 1, so list index 0 is rank 1.
        b_scrollview.Init(rankList.Length, (obj, index) =>
        {
            item = obj.GetComponent<playerItem>();
            item.Init(index + 1, rankList[index], this);

            if(rankList[index] == null)
            {
                // The page is ceil(index / 10), so index 10 requests page 1, index 11 to 20
                // request page 2, and index 15 gives ceil(1.5) = 2.
                Proxy<ArenaProxy>.Instance.c2s_get_arena_rank(Mathf.CeilToInt(index / 10f));
            }
        }, null, true);
    }

    void OnClickCloseBtn()
    {
        // Closing pops the view stack instead of destroying the panel directly.
        Singleton<ViewControl>.instance.DoBack();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }
}
