/*
 * Shows one partner's details: description text, name image, a 3D model loaded asynchronously, and
 * a grid of skill entries. OnRefreshPanel takes the partner config and then runs LoadLiHui and
 * ShowSkill. Both read the shared cfg and isAwake fields, so the awake button can toggle isAwake
 * and rebuild both views. Each skill_item fills itself from the skill config when its Id is set.
 * Holding an item opens a skill info panel, and releasing the hold closes it again.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

class ui_partnerinfor : BaseUIPanel {

    Transform b_3dmask;
    Transform b_partner_3d;
    YYRawImage b_partner;
    YYRawImage b_partner_name;
    TextMeshProUGUI b_text;
    Button b_awakeBtn;
    Button b_closeBtn;
    GridLayoutGroup b_skill_Grid;
    skill_item b_t_skill_item;


    /// <summary>
    /// Opens the panel by name, which serves as both asset bundle and panel name; body travels in
    /// the open message, and OnRefreshPanel casts its argument to TDStruct.Partner.
    /// </summary>
    public static void OpenPanel(Action<GameObject, object> openedHandle = null, object body = null)
    {
        var panelName = "ui_partnerinfor";
        var param = new OpenPanelMsg
        {
            Depth = 0,
            IsFullScreen = false,
            ABName = panelName,
            PanelName = panelName,
            OpenedHandle = openedHandle,
            Body = body,
            BgType = EPanelBgType.BG_OPAQUE,
            IsInStack = true,
            IsHaveRayCastBg = true,
            IsBgClickClose = true
        };
        GlobalFunction.OpenPanel(panelName, param);
    }

    public override void AddComponentEvents()
    {
        Utility.SetButtonEvent(b_awakeBtn, OnClickAwakeBtn);
        Utility.SetButtonEvent(b_closeBtn, OnClickClose);
    }
    public override void SetPanlAttribite()
    {
        this.PanelName = this.GetType().ToString();
        this.IsInStackAndFullScreen = false;
        this.IsInStack = true;
    }
    public override void RegNotifacationAndHandler()
    {

    }
    public override void OnRefreshPanel(object obj)
    {
        // The argument must be a TDStruct.Partner, because cfg is read here and again by
        // LoadLiHui, ShowSkill and every awake toggle.
        cfg = obj as TDStruct.Partner;
        b_text.text = cfg.Detail;
        GlobalFunction.ChangeRawImage(b_partner_name, string.Format("rolename/{0}.png", cfg.Name_icon), false, true);
        // Stays disabled until load_call_back has parented the loaded model, so the first toggle
        // cannot start before a model is shown.
        b_awakeBtn.interactable = false;
        // Raises the shared panel depth and uses the new value as this panel's sorting order, so
        // the model's sorting group orders after groups given a lower depth.
        Singleton<ViewControl>.instance.PanelDepth++;
        b_3dmask.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = (int)Singleton<ViewControl>.instance.PanelDepth;
        LoadLiHui();
        ShowSkill();
    }

    TDStruct.Partner cfg;
    bool isAwake;

    void LoadLiHui()
    {
        // The awake skin is used only while isAwake is set; otherwise the normal skin is shown.
        var skin_id = isAwake ? cfg.Wake_skin_id : cfg.Skin_id;
        var skinCfg = Singleton<PartnerSkinConfig>.instance.Get(skin_id);
        Proxy<GameStoryProxy>.Instance.LoadGameObject(skinCfg.Image3d, load_call_back);
    }

    void load_call_back(string p_name, GameObject p_obj)
    {
        // If the model slot no longer exists when the load finishes, the loaded object is
        // destroyed instead of being left orphaned.
        if (b_partner_3d == null)
        {
            GameObject.DestroyImmediate(p_obj);
            return;
        }
        // Clears the previous model first, so repeated toggles leave exactly one model under the
        // slot.
        Utility.RemoveAllChild(b_partner_3d);
        b_partner_3d.gameObject.SetActive(true);
        ui_story.set_layer(p_obj, b_partner_3d.gameObject.layer);
        p_obj.transform.SetParent(b_partner_3d.transform, false);
        b_awakeBtn.interactable = true;
    }

    void ShowSkill()
    {
        var skills = cfg.Skills;
        // The grid is rebuilt from scratch on every call: base skills first, then awake skills
        // when isAwake is set.
        Utility.RemoveAllChild(b_skill_Grid);
        skill_item item;
        for (int i = 0; i < skills.Length;i++)
        {
            item = GameObject.Instantiate(b_t_skill_item);
            item.Id = skills[i];
            item.transform.SetParent(b_skill_Grid.transform, false);
        }
        skills = cfg.Wake_skills;
        if (isAwake)
        {
            for (int i = 0; i < skills.Length;i++)
            {
                // Zero entries in Wake_skills are skipped; for example, {0, 2051} adds only one
                // extra item.
                if (skills[i] == 0) continue;
                item = GameObject.Instantiate(b_t_skill_item);
                item.Id = skills[i];
                item.transform.SetParent(b_skill_Grid.transform, false);
            }
        }
    }

    void OnClickAwakeBtn()
    {
        // Flips the state and reloads both the model and the skill list for the new skin and skill
        // set.
        isAwake = !isAwake;
        LoadLiHui();
        ShowSkill();
    }

    void OnClickClose()
    {
        Singleton<ViewControl>.instance.DoBack();
    }

    public class skill_item : MonoBehaviour
    {
        public YYRawImage b_skill_icon;
        public Image b_yi_pei_kuang;
        public Image b_skillkuang;
        public Image b_zhuangbei;
        public Image b_yi_pei;
        public Image b_red;
        public Text b_skill_name;
        public Image b_can_change;
        public TextMeshProUGUI b_fire_num;
        public Image b_skill_lock;
        public TextMeshProUGUI b_skill_lv;
        public Button b_item_t;
        public Image b_empty;

        int id;
        public int Id {
            get { return id; }
            set {
                id = value;
                // Setting Id refreshes the level text, energy cost and icon from the battle skill
                // config, so the clone must already have its UI references.
                var cfg = Singleton<BattleSkillConfig>.instance.Get(id);
                b_skill_lv.text = cfg.Skill_level_shoe.ToString();
                b_fire_num.text = cfg.Energy.ToString();

                GlobalFunction.ChangeRawImage(b_skill_icon, string.Format("skill/{0}.png", cfg.Icon));
            }
        }

        float m_press_time;
        int m_press_timer;
        bool m_skill_long_press;
        void Awake() {
            AddLongPress(b_item_t.gameObject, OnPressSkill);
        }
        void AddLongPress(GameObject obj, UnityAction<GameObject, bool> action)
        {
            var dl = obj.GetComponent<DownUpEventLister>();
            if (dl == null)
            {
                dl = obj.AddComponent<DownUpEventLister>();
            }
            dl.AddDownUpEventLister(action);
        }
        /// <summary>
        /// Press at 10.0 and release at 10.3: the 0.3s gap is under 0.5, so the pending timer is
        /// removed and nothing opens. Release at 10.8 instead: the timer has already opened
        /// ui_skill_info and set m_skill_long_press, so the release closes it.
        /// </summary>
        void OnPressSkill(GameObject obj, bool isDown) {
            if (isDown)
            {
                // The pressed object is the item's button, so the skill_item is looked up on its
                // parent; a missing item or Id 0 ignores the press.
                var t_item = obj.transform.parent.GetComponent<skill_item>();
                if (t_item == null) return;
                if (t_item.Id == 0) return;
                m_press_time = Time.fixedTime;
                m_press_timer = Singleton<TimerManager>.instance.AddTimerAction(0.5f, (id) => {
                    if (m_skill_long_press) return;
                    m_skill_long_press = true;
                    GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL, new OpenPanelMsg("ui_skill_info", true, (a, b) => {
                        var handlerdata = new ui_skill_info.CSkillInfo();
                        handlerdata._skill_id = t_item.Id;
                        GlobalFunction.SendNotification(ENotificationIDs.ui_skill_info, handlerdata);
                    }, 0));
                }, t_item.Id,false);
            }
            else
            {
                if (Time.fixedTime - m_press_time < 0.5f)//短按
                {
                    if (m_press_timer > 0) Singleton<TimerManager>.instance.RemoveTimer(m_press_timer);
                    m_press_timer = 0;
                }
                else if (m_skill_long_press)
                {
                    m_skill_long_press = false;
                    GlobalFunction.ClosePanel("ui_skill_info");
                }
            }
        }
    }
}
