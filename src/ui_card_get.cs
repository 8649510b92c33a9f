/*
 * Shows a partner card reveal. OnRefreshPanel accepts either a PartnerResultData or a boxed
 * partner instance id. From that it fills the skill and star grids and loads the partner's model
 * prefab into b_model, using the player's owned partner data or, when a config id is given, the
 * static partner config. Each renderer on the loaded model gets one shared dissolve material
 * appended, fed by a render texture from the EffectRoot camera. The ui_card_show_model
 * notification activates the panel and starts a loop timer that drives the dissolve factor from 1
 * to 0. The confirm button, stars, skills and name stay hidden until the panel's Animation clip
 * has played. Long-pressing a skill opens ui_skill_info, and dragging the hot area spins the
 * model.
 */
using Assets.Game.Proxy;
using Assets.Game.Proxy.Player;
using DG.Tweening;
using Game.Graph;
using NetProtocal;
using TDStruct;
using UnityEngine;
using UnityEngine.UI;

class ui_card_get : BaseUIPanel
{
    #region UI name
    Button b_confirmBtn;
    GridLayoutGroup b_star_grid;
    GridLayoutGroup b_skill_grid;
    YYRawImage b_partner_name;
    Image b_mat;

    Transform b_model;

    Transform b_modelHotArea;

    /// <summary>
    /// Template cloned once per star into b_star_grid; the clone carries no data, only its count
    /// matters.
    /// </summary>
    star b_t_star;

    /// <summary>
    /// Template cloned once per skill into b_skill_grid; each clone is configured through
    /// skill_item.Id.
    /// </summary>
    skill_item b_t_skill_item;
    #endregion
    /// <summary>
    /// Empty component that only gives the star template a type for Instantiate&lt;star&gt;.
    /// </summary>
    public class star : MonoBehaviour
    {

    }

    /// <summary>
    /// Setting Id looks the skill up in BattleSkillConfig and fills the energy text and icon from
    /// it. The getter returns the last id set, and OnPressSkill treats 0 as no skill.
    /// </summary>
    public class skill_item : MonoBehaviour
    {
        public Button b_item_t;

        public YYRawImage b_skill_icon;
        public Image b_skillkuang;
        public TMPro.TextMeshProUGUI b_fire_num;

        int id;

        /// <summary>
        /// id
        /// </summary>
        public int Id
        {
            set
            {
                id = value;
                // Every id assigned here is expected to resolve in BattleSkillConfig, since Energy
                // and Icon are read straight from the result.
                BattleSkill skill = Singleton<BattleSkillConfig>.instance.Get(id);
                b_fire_num.text = skill.Energy.ToString();
                // Icon 1001, for example, loads "skill/1001.png".
                GlobalFunction.ChangeRawImage(b_skill_icon, string.Format("skill/{0}.png", skill.Icon));

            }
            get
            {
                return id;
            }
        }
    }

    /// <summary>
    /// Richer alternative to a plain long id for OnRefreshPanel. A nonzero _partner_cfg_id switches
    /// to config-driven display, _show false keeps the panel hidden until ui_card_show_model,
    /// _bt_name overrides the confirm label, and _callback runs once in OnDestroy.
    /// </summary>
    public class PartnerResultData
    {
        public long _partner_ins_id;
        public UnityEngine.Events.UnityAction _callback;
        public string _bt_name;
        public int _partner_cfg_id;
        public bool _show = true;
    }
    #region Main
    public override void AddComponentEvents()
    {
        Utility.SetButtonEvent(b_confirmBtn, OnClickBackBtn);
        // The drag handler is attached at runtime to the hot area; only the drag callback is set,
        // and it rotates the model.
        EventHandler eventHandler = b_modelHotArea.gameObject.AddComponent<EventHandler>();
        eventHandler.SetDragCallback(null, OnDrag, null);
    }

    public override void SetPanlAttribite()
    {
        PanelName = GetType().ToString();
    }

    public override void RegNotifacationAndHandler()
    {
        RegNotifacationAndHandler(ENotificationIDs.ui_card_show_model, OnShowModel);
    }

    void OnShowModel(INotification noti)
    {
        // Unity's overloaded equality makes a destroyed panel compare equal to null, so a late
        // notification exits here.
        if (this == null)
            return;

        this.gameObject.SetActive(true);
        // Plays only if load_call_back has already assigned mDissolveMaterial; otherwise nothing
        // animates.
        PlayDissolveEffect();
    }


    public override void OnRefreshPanel(object obj)
    {
        bool isShowLocal = false;
        // Any obj that is not PartnerResultData must be a boxed long, because the else branch
        // unboxes it directly and any other type throws.
        if (obj is PartnerResultData)
        {
            m_data = obj as PartnerResultData;
            partnerId = m_data._partner_ins_id;

            if (!string.IsNullOrEmpty(m_data._bt_name))
            {
                // Expects the confirm button's first child to carry the TextMeshPro label.
                b_confirmBtn.transform.GetChild(0).GetComponent<TMPro.TextMeshProUGUI>().text = m_data._bt_name;
            }

            //直接显示伙伴ID
            if (m_data._partner_cfg_id != 0)
            {
                OnShowParterLocal(m_data._partner_cfg_id);
                isShowLocal = true;
            }

            // The panel stays inactive until OnShowModel turns it back on and starts the dissolve.
            if (!m_data._show)
            {
                this.gameObject.SetActive(false);
            }
        }
        else
        {
            partnerId = (long)obj;
        }
        // Runs for a bare id, and for PartnerResultData with _partner_cfg_id 0, in which case
        // _partner_ins_id set above is used.
        if (!isShowLocal)
        {
            Utility.RemoveAllChild(b_skill_grid.transform);
            PartnerInfo partner = Proxy<PlayerProxy>.Instance.GetPartnerInfo(partnerId);
            for (int i = 0; i < partner.SkillList.Count; i++)
            {
                skill_item item = Object.Instantiate<skill_item>(b_t_skill_item, b_skill_grid.transform, false);
                item.Id = partner.SkillList[i];
                GlobalFunction.AddLongPress(item.b_item_t.gameObject, OnPressSkill);
            }
            LoadModel();
        }


        // One 256x256 texture is both stored in shadowTexture, which OnDestroy releases and
        // destroys, and kept as mDissolveRT, which AddDissolveMaterialInternal binds to the
        // dissolve material's "_texture".
        RenderTexture rt = new RenderTexture(256, 256, 8);

        Camera cam = transform.Find("model/xingkong/EffectRoot").GetComponent<Camera>();
        cam.targetTexture = rt;
        shadowTexture = rt;
        mDissolveRT=cam.targetTexture;
        // These four widgets are hidden until the panel's opening animation has run; the timer
        // below shows them again.
        b_confirmBtn.gameObject.SetActive(false);
        b_star_grid.gameObject.SetActive(false);
        b_skill_grid.gameObject.SetActive(false);
        b_partner_name.gameObject.SetActive(false);
        m_anima = transform.GetComponent<Animation>();
        // Fires once after the Animation clip's length in seconds; the null check covers a panel
        // destroyed before then.
        Singleton<TimerManager>.instance.AddTimerAction(m_anima.clip.length, (obj1) => {

            if (this == null)
            {
                return;
            }
            this.b_confirmBtn.gameObject.SetActive(true);
            this.b_star_grid.gameObject.SetActive(true);
            this.b_skill_grid.gameObject.SetActive(true);
            this.b_partner_name.gameObject.SetActive(true);

        }, null, false);

        // The component is optional on b_model's parent; DoApply runs only if it is present.
        savesenceeffect senseEffect = b_model.parent.GetComponent<savesenceeffect>();
        if (senseEffect!=null)
        {
            senseEffect.DoApply();
        }
    }

    private long partnerId;



    Animation m_anima;



    public override void OnDestroy()
    {
        Main.GetUIRoot().GetComponent<CBloom>().enabled = false;
        if (m_data != null && m_data._callback != null)
        {
            m_data._callback();
            m_data._callback = null;
        }
        // Removes a pending long-press timer so its closure does not open ui_skill_info after the
        // panel is gone.
        if (m_press_timer > 0)
        {
            Singleton<TimerManager>.instance.RemoveTimer(m_press_timer);
        }
        

        DestoryDissolveMaterial();
        // Release frees the texture's GPU memory before the RenderTexture object itself is
        // destroyed.
        if (shadowTexture != null)
        {
            shadowTexture.Release();
            Object.Destroy(shadowTexture);
            shadowTexture = null;
        }
        Proxy<CardProxy>.Instance.SetEffect();
        base.OnDestroy();
    }

    PartnerResultData m_data = null;
    #endregion

    /// <summary>
    /// Long presses are registered on b_item_t, so the skill_item is found on the pressed object's
    /// parent. On press, a 0.5 s timer opens ui_skill_info once, guarded by m_skill_long_press. On
    /// release, an earlier release cancels the timer, and a later one closes the tip. For example,
    /// a press at fixedTime 10.0 released at 10.3 cancels, while one released at 10.8 closes
    /// ui_skill_info.
    /// </summary>
    void OnPressSkill(GameObject obj, bool isDown)
    {
        if (isDown)
        {
            skill_item t_item = obj.transform.parent.GetComponent<skill_item>();
            if (t_item == null)
            {
                return;
            }
            if (t_item.Id == 0)
            {
                return;
            }
            
            Singleton<ViewControl>.instance.SetClickScreenPos(obj.transform);
            m_press_time = Time.fixedTime;
            m_press_timer = Singleton<TimerManager>.instance.AddTimerAction(0.5f, (id) =>
            {
                if (m_skill_long_press)
                {
                    return;
                }
                m_skill_long_press = true;
                ui_skill_info.SkillInfoData skillInfoData = new ui_skill_info.SkillInfoData();
                skillInfoData._skill_id = t_item.Id;
                skillInfoData._z_pos=-1000;

                GlobalFunction.OpenPanel("ui_skill_info", skillInfoData);
            }, t_item.Id, false);
        }
        else
        {
            // Time.fixedTime advances in fixed-step increments, so the 0.5 s threshold is measured
            // at that granularity.
            if (Time.fixedTime - m_press_time < 0.5f)
            {
                if (m_press_timer > 0)
                {
                    Singleton<TimerManager>.instance.RemoveTimer(m_press_timer);
                }
                m_press_timer = 0;
            }
            else if (m_skill_long_press)
            {
                m_skill_long_press = false;
                GlobalFunction.ClosePanel("ui_skill_info");
            }
        }
        
    }
    /// <summary>
    /// Time of the last press, compared against on release.
    /// </summary>
    float m_press_time = 0;
    /// <summary>
    /// Id of the pending long-press timer; 0 means none.
    /// </summary>
    int m_press_timer = 0;
    /// <summary>
    /// True while ui_skill_info is open from a long press, so the timer opens it at most once per
    /// press.
    /// </summary>
    bool m_skill_long_press = false;

    void OnClickBackBtn()
    {
        GlobalFunction.ClosePanel(this.PanelName);
    }

    /// <summary>
    /// Rotates the model about its local up axis by minus the horizontal drag; a delta.x of 5 turns
    /// it -5 degrees. It needs a loaded model as b_model's first child.
    /// </summary>
    void OnDrag(GameObject p_go, UnityEngine.EventSystems.PointerEventData p_data)
    {
        b_model.GetChild(0).Rotate(-Vector3.up * p_data.delta.x);
    }

    /// <summary>
    /// Awake partners use Wake_skin_id, others Skin_id. The name image is hidden both right away
    /// and from ChangeRawImage's callback, so the Animation timer in OnRefreshPanel decides when it
    /// appears. The star count comes from partner.star; 3 stars means three template clones.
    /// </summary>
    void LoadModel()
    {
        PartnerInfo partner = Proxy<PlayerProxy>.Instance.GetPartnerInfo(partnerId);
        PartnerSkin skin = Singleton<PartnerSkinConfig>.instance.Get(partner.isAwake ? partner.cfg.Wake_skin_id : partner.cfg.Skin_id);
        ResourceManager.Instance.LoadPrefabGO(skin.Model, skin.Model, load_call_back, null);
        GlobalFunction.ChangeRawImage(b_partner_name, string.Format("rolename/{0}.png", partner.cfg.Name_icon),
            (a) => {
                b_partner_name.gameObject.SetActive(false);
            },false,true) ;

        b_partner_name.gameObject.SetActive(false);

        Utility.RemoveAllChild(b_star_grid);
        for (int i = 0; i < partner.star; i++)
        {
            var item = Instantiate<star>(b_t_star);
            item.transform.SetParent(b_star_grid.transform, false);
        }
    }

    /// <summary>
    /// Clears any previous model, copies b_model's layer onto the prefab so the panel's cameras
    /// treat it like the rest of the model area, and parents it without keeping world position
    /// before adding the dissolve material.
    /// </summary>
    private void load_call_back(string p_name, GameObject p_obj)
    {
        Utility.RemoveAllChild(b_model);
        b_model.gameObject.SetActive(true);
        ui_story.set_layer(p_obj, b_model.gameObject.layer);
        p_obj.transform.SetParent(b_model.transform, false);
        AddDissolveMaterial(p_obj);
    }

    /// <summary>
    /// 伙伴ID
    /// </summary>
    /// <param name="p_partner_cfg_id"></param>
    private void OnShowParterLocal(int p_partner_cfg_id)
    {
        // Config path: skills come from Partner.Skills rather than an owned partner's SkillList.
        Utility.RemoveAllChild(b_skill_grid.transform);
        Partner partner = Singleton<PartnerConfig>.instance.Get(p_partner_cfg_id);
        for (int i = 0; i < partner.Skills.Length; i++)
        {
            skill_item item = Object.Instantiate<skill_item>(b_t_skill_item, b_skill_grid.transform, false);
            item.Id = partner.Skills[i];
            GlobalFunction.AddLongPress(item.b_item_t.gameObject, OnPressSkill);
        }
        LoadModelLocal(p_partner_cfg_id);
    }

    /// <summary>
    /// Config path counterpart of LoadModel: always uses the base Skin_id, and the star count is
    /// Init_star.
    /// </summary>
    void LoadModelLocal(int p_partner_cfg_id)
    {
        Partner partner = Singleton<PartnerConfig>.instance.Get(p_partner_cfg_id);
        PartnerSkin skin = Singleton<PartnerSkinConfig>.instance.Get(partner.Skin_id);
        ResourceManager.Instance.LoadPrefabGO(skin.Model, skin.Model, load_call_back, null);
        GlobalFunction.ChangeRawImage(b_partner_name, string.Format("rolename/{0}.png", partner.Name_icon),
            (a) => {
                b_partner_name.gameObject.SetActive(false);
            },false,true);
        Utility.RemoveAllChild(b_star_grid);
        for (int i = 0; i < partner.Init_star; i++)
        {
            var item = Instantiate<star>(b_t_star);
            item.transform.SetParent(b_star_grid.transform, false);
        }
    }
    /// <summary>
    /// The first call takes b_mat's material; later calls reuse it. That one instance is appended
    /// to every renderer, so a single SetFloat in PlayDissolveEffect drives the whole model.
    /// </summary>
    void AddDissolveMaterial(GameObject p_obj)
    {
        if (mDissolveMaterial == null)
        {
            mDissolveMaterial = b_mat.material;
            AddDissolveMaterialInternal(p_obj);
        }
        else
        {
            AddDissolveMaterialInternal(p_obj);
        }
       
    }
    /// <summary>
    /// Each renderer's material array grows by one slot, with the dissolve material last. A
    /// renderer with 2 materials ends up with 3, and index 2 is the dissolve material.
    /// </summary>
    void AddDissolveMaterialInternal(GameObject p_obj)
    {
        Renderer[] renderers = p_obj.GetComponentsInChildren<Renderer>();

        for (int i = 0; i < renderers.Length; i++)
        {
            Material[] materials = new Material[renderers[i].materials.Length + 1];
            for (int m=0;m<materials.Length;m++)
            {
                if(m<renderers[i].materials.Length)
                {
                    materials[m] = renderers[i].materials[m];
                }
                else
                {
                    materials[m]=mDissolveMaterial;
                    // The same material receives the same texture on every pass, so repeated calls
                    // leave it unchanged.
                    materials[m].SetTexture("_texture", mDissolveRT);
                }
            }
            renderers[i].materials = materials;
        }
    }

    /// <summary>
    /// The property id is looked up once, with 0 meaning not yet looked up. Every 0.01 s the factor
    /// drops by 0.02 from 1, about 50 ticks, so roughly half a second at the timer's nominal rate.
    /// Once it reaches 0 or below, it is set to exactly 0 and the timer stops.
    /// </summary>
    void PlayDissolveEffect()
    {
        if (mDissolveFactorID == 0)
        {
            mDissolveFactorID = Shader.PropertyToID("_rongjie");
        }
        if (mDissolveMaterial != null)
        {
            float clipValue = 1f;
            mDissolveTimerID = Singleton<TimerManager>.instance.AddLoopTimerAction(0.01f, (obj1) =>
            {
                // DestoryDissolveMaterial clears the material, which stops this loop on its next
                // tick.
                if (mDissolveMaterial == null)
                {
                    Singleton<TimerManager>.instance.RemoveTimer(mDissolveTimerID);
                    Debug.LogError("mDissolveMaterial == null" + mDissolveTimerID);
                    return;
                }
                if (clipValue <= 0)
                {
                    mDissolveMaterial.SetFloat(mDissolveFactorID, 0);

                    Singleton<TimerManager>.instance.RemoveTimer(mDissolveTimerID);
                    mDissolveTimerID = 0;
                    return;
                }
                clipValue -= 0.02f;
                mDissolveMaterial.SetFloat(mDissolveFactorID, clipValue);
            }, null);
        }
    }

    /// <summary>
    /// Puts the factor back to 1, the starting value of PlayDissolveEffect, and cancels any running
    /// dissolve loop.
    /// </summary>
    void ResetDissolveEffect()
    {
        if (mDissolveFactorID == 0)
        {
            mDissolveFactorID = Shader.PropertyToID("_rongjie");
        }
        if (mDissolveMaterial != null)
        {
            mDissolveMaterial.SetFloat(mDissolveFactorID, 1);
        }
        if (mDissolveTimerID != 0)
        {
            Singleton<TimerManager>.instance.RemoveTimer(mDissolveTimerID);
            mDissolveTimerID = 0;
        }
    }

    /// <summary>
    /// Stops the loop and drops the reference; the material itself belongs to b_mat and is not
    /// destroyed here.
    /// </summary>
    void DestoryDissolveMaterial()
    {
        if (mDissolveTimerID != 0)
        {
            Singleton<TimerManager>.instance.RemoveTimer(mDissolveTimerID);
            mDissolveTimerID = 0;
        }
        mDissolveMaterial = null;
    }
    /// <summary>
    /// Shared dissolve material appended to every model renderer.
    /// </summary>
    Material mDissolveMaterial;
    /// <summary>
    /// Cached shader property id for "_rongjie"; 0 until first use.
    /// </summary>
    int mDissolveFactorID;
    /// <summary>
    /// Loop timer id for the dissolve; 0 when none is running.
    /// </summary>
    int mDissolveTimerID;
    RenderTexture mDissolveRT;

    private RenderTexture shadowTexture;
}
