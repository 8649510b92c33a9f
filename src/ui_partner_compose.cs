/*
 * Runs a full-screen Unity panel for combining partners. RefreshFormulaGrid lists compose
 * formulas, filters them by quality and sorts them. The selected formula (_curGoodsId) drives the
 * five material slots through RefreshMaterial and the reward model through LoadModel. Materials
 * picked in another panel come back as notifications and fill the slots. OnClickComposeBtn
 * validates the slots and sends the request. A success notification starts a timer-driven chain:
 * balls fly together, the dissolve shader runs, and then the new partner's skills appear.
 * InitMaterials must run before any refresh, because the slot, ball and position arrays it builds
 * are shared by every later step. The nested MonoBehaviours are row and slot templates that the
 * panel clones.
 */
using Game.Graph;
using UnityEngine;
using System;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using Assets.Game.Proxy.Player;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;
using AssetBundles;
using UnityEngine.Events;

class ui_partner_compose : BaseUIPanel
{
    #region 组件
    private YYRawImage b_bg;
    private Image b_bg1;
    private Image b_bg2;
    private Image b_bg3;
    private Image b_bg4;
    private Transform b_after;
    private Button b_confirmBtn;
    private GridLayoutGroup b_skill_grid;
    private Transform b_modelHotArea;
    private Transform b_model;
    private GridLayoutGroup b_star_grid;
    private YYRawImage b_partner_name;
    private Transform b_before;
    private Button b_back;
    private TextMeshProUGUI b_already_countTxt;
    private Button b_composeBtn;
    private TextMeshProUGUI b_costTxt;
    private Transform b_material_1;
    private Transform b_material_2;
    private Transform b_material_3;
    private Transform b_material_4;
    private Transform b_material_5;
    private YYUIWarpContent b_scrollview;
    private Transform b_content;
    private Button b_filterBtn;
    private GridLayoutGroup b_shaixuan_grid;
    private Button b_partner_name_bt;
    /// <summary>
    /// The b_t_ fields are templates cloned at runtime. b_t_partner is cloned once per material
    /// slot, b_t_filter six times, b_t_skill_item once per reward skill, and b_t_star once per
    /// displayed star.
    /// </summary>
    private partner b_t_partner;
    private goods b_t_goods;
    private star b_t_star;
    private filter b_t_filter;
    private skill_item b_t_skill_item;
    #endregion

    /// <summary>
    /// Read by goods.Init so that each list row can decide whether to show its highlight.
    /// </summary>
    public int curGoodsId
    {
        get { return _curGoodsId; }
    }

    /// <summary>
    /// 当前选中的图纸id
    /// </summary>
    private int _curGoodsId;

    /// <summary>
    /// 当前选择装备品质
    /// </summary>
    private int _curQuality;

    /// <summary>
    /// 材料Transform
    /// </summary>
    private Transform[] materials;

    /// <summary>
    /// 做完光点出去的位置的
    /// </summary>
    private Transform e_ui_baodian;

    /// <summary>
    /// 光点Transform
    /// </summary>
    private Transform[] balls;

    /// <summary>
    /// 光点初始化位置存储
    /// </summary>
    private Vector3[] ballsInitVec;

    /// <summary>
    /// A 256x256 target for the shadow camera, shown on the shadow mesh. It is released in
    /// OnDestroy.
    /// </summary>
    private RenderTexture shadowTexture;

    /// <summary>
    /// Target of the EffectRoot camera. The same texture is fed into the dissolve material as its
    /// "_texture" input.
    /// </summary>
    private RenderTexture renderTexture2;

    /// <summary>
    /// 是否可以返回的标识
    /// </summary>
    private bool canBack = true;
    /// <summary>
    /// 配方选择栈
    /// </summary>
    private Stack<int> composeQueue = new Stack<int>();

    #region 消融效果相关

    /// <summary>
    /// Loaded once on first use and appended as an extra material to every renderer of the reward
    /// model. Its factor is animated by PlayDissolveEffect.
    /// </summary>
    private Material mDissolveMaterial;
    /// <summary>
    /// Cached shader property id for "_rongjie". 0 means it has not been looked up yet.
    /// </summary>
    int mDissolveFactorID;

    /// <summary>
    /// Id of the running loop timer, with 0 meaning none is running. Both the reset path and the
    /// destroy path stop the timer through this id.
    /// </summary>
    int mDissolveTimerID;

    RenderTexture mDissolveRT;

    /// <summary>
    /// 原始的环境光设置
    /// </summary>
    private Color oldAmbientLight;

    #endregion

    /// <summary>
    /// The panel name doubles as the asset bundle name. The request goes through
    /// LoginProxy.DoNetworkAction rather than opening the panel directly, and the optional handler
    /// and body are passed on unchanged.
    /// </summary>
    public static void OpenPanel(Action<GameObject, object> openedHandle = null, object body = null)
    {
        string name = "ui_partner_compose";
        OpenPanelMsg po = new OpenPanelMsg();
        po.Depth = 0;
        po.IsFullScreen = true;
        po.ABName = name;
        po.PanelName = name;
        po.OpenedHandle = openedHandle;
        po.Body = body;
        po.IsInStack = true;
        Proxy<LoginProxy>.Instance.DoNetworkAction(GlobalFunction.OpenPanel, po);
    }

    public override void AddComponentEvents()
    {
        Utility.SetButtonEvent(b_back, OnClickBackBtn);
        Utility.SetButtonEvent(b_composeBtn, OnClickComposeBtn);
        Utility.SetButtonEvent(b_filterBtn, OnClickShowFilterBtn);
        Utility.SetButtonEvent(b_partner_name_bt, OnClickPartnerTipsBtn);
        Utility.SetButtonEvent(b_confirmBtn, OnHideResult);
    }

    /// <summary>
    /// The select panels report back through the first two notifications. The success notification
    /// carries the new partner's long id. ALL_INFO_UPDATE makes the list rebuild from fresh bag
    /// data.
    /// </summary>
    public override void RegNotifacationAndHandler()
    {
        RegNotifacationAndHandler(ENotificationIDs.partner_compose_select_material, OnSelectedMaterial);
        RegNotifacationAndHandler(ENotificationIDs.partner_compose_select_goto, OnSelectedGoods);
        RegNotifacationAndHandler(ENotificationIDs.partner_compose_success, OnComposeSuccess);
        RegNotifacationAndHandler(ENotificationIDs.ALL_INFO_UPDATE, OnReconnect);
       
    }

    private void OnReconnect(INotification notification)
    {
        RefreshFormulaGrid();
    }

    #region 界面刷新

    /// <summary>
    /// Order matters here. InitMaterials has to fill materials and balls before RefreshFormulaGrid,
    /// because that method hides or fills the slots. The ambient light is saved before it is
    /// changed so OnDestroy can restore it.
    /// </summary>
    public override void OnRefreshPanel(object obj)
    {
        InitMaterials();
        InitFilter();
        oldAmbientLight = RenderSettings.ambientLight;
        // A neutral light gray of about 219 out of 255 per channel, used while this panel is open.
        RenderSettings.ambientLight = new Color(0.8588f, 0.8588f, 0.8588f);

        GlobalFunction.ChangeRawImage(b_bg, "bg/ui_background_3.png");
        RefreshFormulaGrid();
        GetComponent<Canvas>().sortingOrder = 0;

        shadowTexture = new RenderTexture(256, 256, 8);
        MeshRenderer meshRenderer = transform.Find("model/shadow/c_m_shadow").GetComponent<MeshRenderer>();
        meshRenderer.material.mainTexture = shadowTexture;
        Camera shadowCamera = transform.Find("model/shadow_Camera").GetComponent<Camera>();
        shadowCamera.targetTexture = shadowTexture;

        renderTexture2 = new RenderTexture(256, 256, 8);
        Camera camera = transform.Find("model/xingkong/EffectRoot").GetComponent<Camera>();
        camera.targetTexture = renderTexture2;

        // Aliases renderTexture2, so the dissolve material samples whatever the EffectRoot camera
        // renders.
        mDissolveRT = camera.targetTexture;

        // Only the drag callback is set. Dragging on the hot area rotates the loaded model through
        // OnDrag.
        Game.Graph.EventHandler e0 = b_modelHotArea.gameObject.AddComponent<Game.Graph.EventHandler>();
        e0.SetDragCallback(null, OnDrag, null);
    }

    public override void OnRestoreUI()
    {
        Proxy<LoginProxy>.Instance.NeedNetwork = true;
    }

    /// <summary>
    /// Stops any running dissolve timer and unloads its bundle, restores the ambient light and
    /// releases both render textures before the base cleanup runs.
    /// </summary>
    public override void OnDestroy()
    {
        Main.GetUIRoot().GetComponent<CBloom>().enabled = false;

        DestoryDissolveMaterial();

        RenderSettings.ambientLight = oldAmbientLight;

        shadowTexture.Release();
        renderTexture2.Release();
        base.OnDestroy();
    }

    #endregion

    #region 筛选界面的东西
    /// <summary>
    /// 初始化筛选
    /// </summary>
    private void InitFilter()
    {
        // Creates six buttons with qualities 0 to 5, which match the six btnNames entries. Only
        // quality 0 starts selected, in line with the default _curQuality of 0.
        for (int i = 0; i < 6; i++)
        {
            var item = Instantiate(b_t_filter, b_shaixuan_grid.transform, false);
            item.Quality = i;
            Utility.SetButtonEvent(item.GetComponent<Button>(), OnClickFilter);
            if (i == 0)
            {
                item.IsEnable = true;
            }
        }
    }

    /// <summary>
    /// Example: with quality 0 selected, clicking quality 3 disables child 0, selects the clicked
    /// button, hides the grid and rebuilds the list with only formulas whose goods quality is 3.
    /// Clicking the current quality again changes nothing.
    /// </summary>
    private void OnClickFilter(Button tar)
    {
        var filter = tar.GetComponent<filter>();
        int quality = filter.Quality;

        if (_curQuality == quality)
        {
            return;
        }

        b_shaixuan_grid.transform.GetChild(_curQuality).GetComponent<filter>().IsEnable = false;
        _curQuality = quality;
        filter.IsEnable = true;

        b_shaixuan_grid.gameObject.SetActive(false);
        RefreshFormulaGrid();
    }
    #endregion

    #region 材料界面的东西

    /// <summary>
    /// 初始化材料
    /// </summary>
    private void InitMaterials()
    {
        // Ball objects are looked up as e_ui_guangdian1 to e_ui_guangdian5, so slot i pairs with
        // the ball numbered i+1. Their sorting order is one above the canvas so they draw over the
        // UI, and they stay hidden until a compose animation.
        materials = new Transform[]{ b_material_1, b_material_2, b_material_3, b_material_4, b_material_5 };
        balls = new Transform[5];
        ballsInitVec = new Vector3[5];

        var modelTran = transform.Find("model");
        e_ui_baodian = modelTran.Find("e_ui_baodian");

        for (int i = 0; i < 5; i++)
        {
            var item = Instantiate(b_t_partner, materials[i], false);
            Utility.SetButtonEvent(item.GetComponent<Button>(), OnClickMaterial);

            balls[i] = modelTran.Find("e_ui_guangdian" + (i + 1).ToString());
            ballsInitVec[i] = balls[i].transform.localPosition;

            balls[i].GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = GetComponent<Canvas>().sortingOrder + 1;
            balls[i].gameObject.SetActive(false);
        }
    }

    //点击了材料
    private void OnClickMaterial(Button tar)
    {
        // The clicked slot's partner component is passed to the select panel. The chosen partner
        // comes back through the partner_compose_select_material notification, which
        // OnSelectedMaterial handles.
        var partner = tar.GetComponent<partner>();
        GlobalFunction.OpenPanel("ui_partner_compose_select", null, false, partner);
    }

    #endregion

    /// <summary>
    /// 合成成功消息处理
    /// </summary>
    private void OnComposeSuccess(INotification notification)
    {
        // The list is rebuilt first because the compose consumed bag items. The notification body
        // must be a boxed long, or the cast below throws.
        RefreshFormulaGrid();
        var newPartnerId = (long)notification.Body;
        e_ui_baodian.gameObject.SetActive(false);

        DoComposeAnim(newPartnerId);

        AudioManager.Instance.PlayAudio(AudioManager.AudioType.eCommon, "uisound19",
                    AudioManager.AudioSpaceType.e2D, AudioManager.AudioCreateType.eOnly, false);
        // Paired with SubWaitOther at the end of OnComposeAnimationCompleted, which runs after the
        // timer chain finishes.
        Main.AddWaitOther();
    }

    /// <summary>
    /// 合成动画
    /// </summary>
    private void DoComposeAnim(object obj)
    {
        //初始化光球到材料位置
        bool isActive;
        long partnerId = (long)obj;

        for (int i = 0; i < materials.Length; i++)
        {
            isActive = materials[i].gameObject.activeSelf;
            // Only balls whose slot was part of the formula are shown, so a three-material formula
            // animates three balls.
            balls[i].gameObject.SetActive(isActive);

            if (isActive)
            {
                balls[i].transform.localPosition = ballsInitVec[i];
            }
        }

        Singleton<TimerManager>.instance.AddTimerAction(Time.deltaTime * 20f, (temp) =>
        {
            for (int i = 0; i < materials.Length; i++)
            {
                isActive = materials[i].gameObject.activeSelf;

                if (isActive)
                {
                    balls[i].transform.DOLocalMove(e_ui_baodian.transform.localPosition, Time.deltaTime * 25f);
                }
            }
        });

        Singleton<TimerManager>.instance.AddTimerAction(Time.deltaTime * 32f, (temp) =>
        {
            for (int i = 0; i < materials.Length; i++)
            {
                balls[i].gameObject.SetActive(false);
            }

            e_ui_baodian.gameObject.SetActive(true);

            PlayDissolveEffect();

            // The partner id travels as the timer argument so that the completion callback can
            // look up the new partner.
            Singleton<TimerManager>.instance.AddTimerAction(Time.deltaTime * 35f, OnComposeAnimationCompleted, partnerId);            
        });
    }

    /// <summary>
    /// 合成动画结束回调
    /// </summary>
    private void OnComposeAnimationCompleted(object obj)
    {
        // Rebuilds the skill grid from the new partner's SkillList, attaches a long press to each
        // skill's button, then swaps the before view for the after view.
        var partnerId = (long)obj;

        Utility.RemoveAllChild(b_skill_grid.transform);

        var info = Proxy<PlayerProxy>.Instance.GetPartnerInfo(partnerId);

        for (int i = 0; i < info.SkillList.Count; i++)
        {
            var item = Instantiate(b_t_skill_item, b_skill_grid.transform, false);
            item.Id = info.SkillList[i];
            GlobalFunction.AddLongPress(item.b_item_t.gameObject, OnPressSkill);
        }

        b_after.gameObject.SetActive(true);
        b_before.gameObject.SetActive(false);
        Main.SubWaitOther();
    }

    /// <summary>
    /// Time of the latest press-down, measured in Time.fixedTime.
    /// </summary>
    private float m_press_time = 0.0f;
    /// <summary>
    /// Id of the pending 0.5 s timer that opens the skill info. 0 means none is pending.
    /// </summary>
    private int m_press_timer = 0;
    /// <summary>
    /// True while the skill info panel is open because of a long press.
    /// </summary>
    private bool m_skill_long_press = false;
    /// <summary>
    /// Example: a release 0.3 s after the press cancels the timer, so nothing opens. Holding for
    /// 0.8 s opens ui_skill_info at 0.5 s, and the release then closes it. The skill_item sits on
    /// the parent of the pressed button, and skills with Id 0 are ignored.
    /// </summary>
    private void OnPressSkill(GameObject obj, bool isDown)
    {
        if (isDown)
        {
            skill_item t_item = obj.transform.parent.GetComponent<ui_partner_compose.skill_item>();
            if (t_item == null) return;
            if (t_item.Id == 0) return;
            Singleton<ViewControl>.instance.SetClickScreenPos(obj.transform);
            m_press_time = Time.fixedTime;
            m_press_timer = Singleton<TimerManager>.instance.AddTimerAction(0.5f, (object id) =>
            {
                if (m_skill_long_press) return;
                m_skill_long_press = true;
                var data = new ui_skill_info.SkillInfoData();
                data._skill_id = t_item.Id;
                data._z_pos = -1000;
                GlobalFunction.OpenPanel("ui_skill_info", data);
            }, t_item.Id);
        }
        else
        {
            if (Time.fixedTime - m_press_time < 0.5f)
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

    #region 公式界面的东西
    /// <summary>
    /// 刷新公式列表
    /// </summary>
    private void RefreshFormulaGrid()
    {
        goods item;
        Utility.RemoveAllChild(b_content);
        var cfgList = Singleton<ComposePartnerConfig>.instance.GetAllFormula();

        if (_curQuality > 0)
        {
            cfgList = cfgList.FindAll(info =>
            {
                var goodsCfg = Singleton<GoodsConfig>.instance.Get(info.Goods_id);
                return goodsCfg.Quaily == _curQuality;
            });
        }

        if (cfgList.Count == 0)
        {
            for (int i = 0; i < 5; i++)
            {
                materials[i].gameObject.SetActive(false);
            }

            Utility.RemoveAllChild(b_model);
            Utility.RemoveAllChild(b_content);
            b_partner_name.gameObject.SetActive(false);
            b_partner_name_bt.gameObject.SetActive(false);
            b_star_grid.gameObject.SetActive(false);

            _curGoodsId = 0;

            b_costTxt.text = "0";
            b_already_countTxt.text = "0";
            return;
        }
            
        SortFormulaList(cfgList);

        // A selection that is still inside the filtered list is kept. Otherwise the first entry
        // after sorting is picked, which is an owned formula with the highest Sort_id when one
        // exists.
        if (_curGoodsId == 0 || cfgList.Find(info =>
        {
            return info.Goods_id == _curGoodsId;
        }) == null)
        {
            _curGoodsId = cfgList[0].Goods_id;// 如果当前选中的图纸为0，默认选中第一个图纸 或者 当前的品级筛选里不包含，默认选中
        }

        // The scroll view calls back once per row index. Each row binds the formula at that index
        // and routes its click to OnClickedGoods.
        b_scrollview.Init(cfgList.Count, (obj, index) =>
        {
            item = obj.GetComponent<goods>();
            item.Init(cfgList[index].Goods_id, this);
            Utility.SetButtonEvent(item.GetComponent<Button>(), OnClickedGoods);
        });

        //总数力计算
        int total = 0;
        // Sums the bag counts of every listed formula. For example, counts of 2, 0 and 1 show 3.
        for (int i = 0; i < cfgList.Count; i++)
        {
            total += Proxy<BagProxy>.Instance.GetItemCountByCfgId(cfgList[i].Goods_id);
        }
        b_already_countTxt.text = total.ToString();

        RefreshMaterial();
        LoadModel();
    }

    /// <summary>
    /// Formulas held in the bag come first, and within each group the higher Sort_id comes first.
    /// Example: owned A with Sort_id 5, unowned B with 9 and owned C with 7 sort as C, A, B.
    /// </summary>
    private void SortFormulaList(List<TDStruct.ComposePartner> list)
    {
        list.Sort((info1, info2) =>
        {
            bool hasGoods1 = Proxy<BagProxy>.Instance.GetItemCountByCfgId(info1.Goods_id) > 0;
            bool hasGoods2 = Proxy<BagProxy>.Instance.GetItemCountByCfgId(info2.Goods_id) > 0;

            if (hasGoods1 == hasGoods2)
            {
                return info2.Sort_id.CompareTo(info1.Sort_id);
            }
            return hasGoods2.CompareTo(hasGoods1);
        });
    }

    private void OnClickedGoods(Button tar)
    {
        int goodsId = tar.GetComponent<goods>().id;
        if (goodsId == _curGoodsId)
        {
            return;
        }

        // A direct click starts a new chain of selections, so the stack filled by OnSelectedGoods
        // is dropped.
        composeQueue.Clear();
        ShowGoodsMaterial(goodsId);
    }
    #endregion

    /// <summary>
    /// 显示某个预览图对应的材料
    /// </summary>
    /// <param name="goodsId"></param>
    private void ShowGoodsMaterial(int goodsId)
    {
        _curGoodsId = goodsId;

        RefreshMaterial();
        LoadModel();

        // Only the rows that currently exist under b_content have their highlight toggled. Rows
        // created later set their own highlight in goods.Init.
        int count = b_content.transform.childCount;
        for (int i = 0; i < count; i++)
        {
            var item = b_content.transform.GetChild(i).GetComponent<goods>();
            item.b_selectImg.gameObject.SetActive(_curGoodsId == item.id);
        }
    }
    private void RefreshMaterial()
    {
        // Partner_list, Star_list and Core_list are parallel by index, and a Core_list value of 1
        // marks a core material. The formula can list at most five partners. SetInfo resets each
        // slot's chosen partner to 0, so switching formulas discards materials that were already
        // picked.
        var info = Singleton<ComposePartnerConfig>.instance.Get(_curGoodsId);
        var partner = info.Partner_list;
        var stars = info.Star_list;
        var cores = info.Core_list;

        for (int i = 0; i < partner.Length; i++)
        {
            materials[i].gameObject.SetActive(true);
            materials[i].GetChild(0).GetComponent<partner>().SetInfo(partner[i], stars[i], cores[i] == 1,this);
        }

        //如果长度不够就隐藏
        if (partner.Length < 5)
        {
            for (int i = partner.Length; i < 5; i++)
            {
                materials[i].gameObject.SetActive(false);
            }
        }

        b_costTxt.text = info.Lingshi.ToString();
    }


    private void LoadModel()
    {
        // Follows the chain formula, then reward partner, then skin, to find the model prefab. The
        // prefab loads asynchronously and is placed by load_call_back, while the name image and
        // Reward_star stars update right away.
        TDStruct.ComposePartner info = Singleton<ComposePartnerConfig>.instance.Get(_curGoodsId);
        TDStruct.Partner reward = Singleton<PartnerConfig>.instance.Get(info.Reward_partner_id);
        TDStruct.PartnerSkin skin = Singleton<PartnerSkinConfig>.instance.Get(reward.Skin_id);
        ResourceManager.Instance.LoadPrefabGO(skin.Model, skin.Model, load_call_back);
        GlobalFunction.ChangeRawImage(b_partner_name, string.Format("rolename/{0}.png", reward.Name_icon), false, true);
        b_partner_name_bt.gameObject.SetActive(true);

        Utility.RemoveAllChild(b_star_grid);

        for (int i = 0; i < info.Reward_star; i++)
        {
            var item = Instantiate(b_t_star);
            item.transform.SetParent(b_star_grid.transform, false);
        }

        b_star_grid.gameObject.SetActive(true);
    }
    /// <summary>
    /// The previous model is removed first, so b_model's child 0, which OnDrag rotates, is always
    /// the latest load.
    /// </summary>
    void load_call_back(string p_name, GameObject p_obj)
    {
        Utility.RemoveAllChild(b_model);

        AddDissolveMaterial(p_obj);

        ui_story.set_layer(p_obj, b_model.gameObject.layer);
        p_obj.transform.SetParent(b_model, false);
    }

    #region 消融效果函数

    /// <summary>
    /// The model stays hidden until the first load of the dissolve material finishes, so it never
    /// shows without the extra material. Later models use the cached material straight away.
    /// </summary>
    private void AddDissolveMaterial(GameObject p_obj)
    {
        if (mDissolveMaterial == null)
        {
            p_obj.SetActive(false);
            ResourceManager.Instance.LoadCommonRes<Material>("e_ui_dissolve", "e_ui_dissolve", (string name, Material material) =>
            {
                p_obj.SetActive(true);
                mDissolveMaterial = material;
                AddDissolveMaterialInternal(p_obj);
            });
        }
        else
        {
            AddDissolveMaterialInternal(p_obj);
        }
    }

    /// <summary>
    /// Each renderer keeps its own materials and gets the dissolve material appended at the end. A
    /// renderer with two materials ends up with three.
    /// </summary>
    private void AddDissolveMaterialInternal(GameObject p_obj)
    {
        var renderers = p_obj.GetComponentsInChildren<Renderer>();
        for (int i = 0; i < renderers.Length; i++)
        {
            Material[] materials = new Material[renderers[i].materials.Length + 1];
            for (int j = 0; j < materials.Length; j++)
            {
                if (j < renderers[i].materials.Length)
                {
                    materials[j] = renderers[i].materials[j];
                }
                else
                {
                    materials[j] = mDissolveMaterial;
                    materials[j].SetTexture("_texture", mDissolveRT);
                }
            }
            renderers[i].materials = materials;
        }
    }

    /// <summary>
    /// Starting at 1, the factor drops by 0.02 on each 0.01 s tick, so it reaches 0 after about
    /// fifty ticks. The timer then removes itself. Nothing plays if the dissolve material has not
    /// loaded yet.
    /// </summary>
    private void PlayDissolveEffect()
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
                if (clipValue <= 0f)
                {
                    mDissolveMaterial.SetFloat(mDissolveFactorID, 0f);
                    Singleton<TimerManager>.instance.RemoveTimer(mDissolveTimerID);
                    mDissolveTimerID = 0;
                }
                clipValue -= 0.02f;
                mDissolveMaterial.SetFloat(mDissolveFactorID, clipValue);
            });
        }
    }

    /// <summary>
    /// Puts the factor back to its starting value of 1 and stops any running timer, so the next
    /// model shows without the dissolve applied.
    /// </summary>
    private void ResetDissolveEffect()
    {
        if (mDissolveFactorID == 0)
        {
            mDissolveFactorID = Shader.PropertyToID("_rongjie");
        }

        if (mDissolveMaterial != null)
        {
            mDissolveMaterial.SetFloat(mDissolveFactorID, 1f);
        }

        if (mDissolveTimerID != 0)
        {
            Singleton<TimerManager>.instance.RemoveTimer(mDissolveTimerID);
            mDissolveTimerID = 0;
        }
    }

    /// <summary>
    /// Stops the timer before the bundle is unloaded, so no tick keeps writing to the material
    /// after its bundle is gone.
    /// </summary>
    private void DestoryDissolveMaterial()
    {
        if (mDissolveTimerID != 0)
        {
            Singleton<TimerManager>.instance.RemoveTimer(mDissolveTimerID);
            mDissolveTimerID = 0;
        }

        AssetManager.UnloadAssetBundle("e_ui_dissolve", true);
    }
    #endregion

    /// <summary>
    /// 拖动旋转
    /// </summary>
    private void OnDrag(GameObject p_go, PointerEventData p_data)
    {
        // Rotates about the vertical axis by the horizontal drag delta, treated as degrees. A drag
        // 10 pixels to the right turns the model by -10 degrees.
        b_model.GetChild(0).Rotate(-Vector3.up * p_data.delta.x);
    }

    //点击了返回
    private void OnClickBackBtn()
    {
        Singleton<ViewControl>.instance.DoBack();
        Proxy<LoginProxy>.Instance.CloseNetworkPanel();
    }

    //点击了合成
    private void OnClickComposeBtn()
    {
        if (_curGoodsId == 0)
        {
            return;
        }

        var info = Singleton<ComposePartnerConfig>.instance.Get(_curGoodsId);

        var player = Proxy<PlayerProxy>.Instance;
        if (player.PlayerInfo.Lingshi < info.Lingshi)
        {
            GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(125));
            return;
        }

        var bag = Proxy<BagProxy>.Instance;
        int count = bag.GetItemCountByCfgId(_curGoodsId);
        if (count == 0)
        {
            GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(126));
            return;
        }

        List<long> list = new List<long>();

        partner temp;
        for (int i = 0; i < materials.Length; i++)
        {
            if (materials[i].gameObject.activeSelf)
            {
                temp = materials[i].GetChild(0).GetComponent<partner>();
                if (temp.id == 0)
                {
                    GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(127));
                    return;
                }
                list.Add(temp.id);
            }
        }

        player.c2s_compose_partner(_curGoodsId, list);
    }

    private void OnClickShowFilterBtn()
    {
        b_shaixuan_grid.gameObject.SetActive(!b_shaixuan_grid.gameObject.activeSelf);
    }

    private void OnClickPartnerTipsBtn()
    {
        if (_curGoodsId > 0)
        {
            var info = Singleton<ComposePartnerConfig>.instance.Get(_curGoodsId);

            // Opens the info panel with the reward partner's config id as the body.
            GlobalFunction.OpenPanel("ui_partner_compose_info", null, false, info.Reward_partner_id);
        }
    }

    //关闭结果界面
    private void OnHideResult()
    {
        b_before.gameObject.SetActive(true);
        b_after.gameObject.SetActive(false);

        ResetDissolveEffect();
    }
        
    /// <summary>
    /// 刷新选择的材料
    /// </summary>
    private void OnSelectedMaterial(INotification notification)
    {
        // The chosen partner goes to the slot whose Partner_list entry matches its config id.
        // Array.IndexOf returns the first match, so when a formula lists the same partner twice,
        // every pick lands in the earlier slot. A partner not in the formula is ignored.
        var partnerId = (long)notification.Body;
        var info = Proxy<PlayerProxy>.Instance.GetPartnerInfo(partnerId);
        var materialInfo = Singleton<ComposePartnerConfig>.instance.Get(_curGoodsId);
        var index = Array.IndexOf(materialInfo.Partner_list, info.cfg.Partner_id);
        if (index == -1)
        {
            return;
        }
        materials[index].GetChild(0).GetComponent<partner>().SetMaterial(partnerId);
    }

    /// <summary>
    /// 点击设置选中的图纸
    /// </summary>
    private void OnSelectedGoods(INotification notification)
    {
        // The body must be a boxed int.
        int newGoodsId = (int)notification.Body;
        //入栈
        if(!composeQueue.Contains(newGoodsId))
            composeQueue.Push(_curGoodsId);
        ShowGoodsMaterial(newGoodsId);
    }

    #region 五行石类
    /// <summary>
    /// Empty marker component. Its only job is to give star icons a type so they can be cloned with
    /// Instantiate&lt;star&gt;.
    /// </summary>
    public class star : MonoBehaviour
    {
        
    }
    #endregion

    #region 图纸类
    /// <summary>
    /// One row of the formula list, bound by Init to a goods id and to the owning panel.
    /// </summary>
    public class goods : MonoBehaviour
    {
        public YYRawImage b_Icon;
        public Image b_quality;
        public TextMeshProUGUI b_item_num;
        public GridLayoutGroup b_star_grid;
        public Image b_selectImg;

        public ui_partner_compose parent;
        public int id;

        public void Init(int goodsId, ui_partner_compose parentObj)
        {
            id = goodsId;
            parent = parentObj;

            var composeInfo = Singleton<ComposePartnerConfig>.instance.Get(id);
            var partnerInfo = Singleton<PartnerConfig>.instance.Get(composeInfo.Reward_partner_id);
            var skinInfo = Singleton<PartnerSkinConfig>.instance.Get(partnerInfo.Skin_id);

            int count = Proxy<BagProxy>.Instance.GetItemCountByCfgId(goodsId);
            b_item_num.text = count.ToString();
            // The count label shows only for counts of 2 or more.
            b_item_num.gameObject.SetActive(count > 1);
            GlobalFunction.ChangeSprite(b_quality, string.Format("ui_head_kuang_{0}", partnerInfo.Quality));
            GlobalFunction.ChangeRawImage(b_Icon, string.Format("headicon/{0}.png", skinInfo.Icon), count == 0);


            //刷星星
            Utility.RemoveAllChild(b_star_grid);
            for (int i = 0; i < composeInfo.Reward_star; i++)
            {
                // Clones the owning panel's star template, so parent must be set before this loop
                // runs.
                var item = Instantiate<star>(parent.b_t_star);
                item.transform.SetParent(b_star_grid.transform, false);
            }

            b_selectImg.gameObject.SetActive(parent.curGoodsId == id);// 控制高亮 
        }
    }
    #endregion

    #region 筛选类
    /// <summary>
    /// Quality indexes btnNames, so it must stay within 0 to 5. IsEnable switches between the
    /// normal and chosen looks.
    /// </summary>
    public class filter : MonoBehaviour
    {
        public Image b_normal;
        public TextMeshProUGUI b_sxtext;
        public Image b_choose;
        public TextMeshProUGUI b_sxchoosetext;

        private int quality;
        public int Quality
        {
            get { return quality; }
            set
            {
                quality = value;
                b_sxtext.text = btnNames[quality];
                b_sxchoosetext.text = btnNames[quality];
            }
        }

        private bool isEnable;
        public bool IsEnable
        {
            get { return isEnable; }
            set
            {
                isEnable = value;
                if (isEnable)
                {
                    b_normal.gameObject.SetActive(false);
                    b_choose.gameObject.SetActive(true);
                }
                else
                {
                    b_normal.gameObject.SetActive(true);
                    b_choose.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Entry 0 comes from the message config and labels the unfiltered choice. Entries 1 to 5
        /// are quality color labels that match the goods quality values.
        /// </summary>
        private readonly string[] btnNames = new string[] {
            Singleton<CommonMsgConfig>.instance.GetString(119),
            "白",
            "绿",
            "蓝",
            "紫",
            "橙"
        };
    }
    #endregion

    #region 奖励或者小伙伴类
    public class partner : MonoBehaviour
    {
        /// <summary>
        /// state indexes the tip texts in SetInfo and is recomputed on every SetInfo. It is 1 when
        /// a partner of this config is owned but none meets the star requirement, and 2 when one
        /// does. It is 3 when none is owned but this partner's own formula item is held and all of
        /// that formula's materials are met, and 4 when that formula is held but a material is
        /// missing. It is 5 otherwise.
        /// </summary>
        public int state = 5;
        /// <summary>
        /// Index 0 is used for non-core slots. Core slots use the partner's quality as the index,
        /// which must be 1 to 5.
        /// </summary>
        public readonly string[] effectArr = 
        {
            "e_ui_hecheng_guang_bai_1",
            "e_ui_hecheng_guang_bai",
            "e_ui_hecheng_guang_lv",
            "e_ui_hecheng_guang_lan",
            "e_ui_hecheng_guang_zi",
            "e_ui_hecheng_guang_huang",
        };

        public Text b_tipTxt;
        public YYRawImage b_headRImg;
        public Image b_bordImg;
        public GridLayoutGroup b_star_grid;
        public Button b_tipBtn;
        public Transform b_effect;
        public TextMeshProUGUI b_notice;

        /// <summary>
        /// The chosen partner instance id. It stays 0 until SetMaterial runs, and OnClickComposeBtn
        /// rejects a slot whose id is 0.
        /// </summary>
        public long id;
        public int cfgId;
        public int star;
        public bool isCore;

        private ui_partner_compose parent;

        /// <summary>
        /// 设置信息
        /// </summary>
        public void SetInfo(int cfgId, int star, bool isCore, ui_partner_compose parent)
        {
            this.id = 0;
            this.cfgId = cfgId;
            this.star = star;
            this.isCore = isCore;
            this.parent = parent;
            this.state = 5;

            var cfgInfo = Singleton<PartnerConfig>.instance.Get(cfgId);
            var skinInfo = Singleton<PartnerSkinConfig>.instance.Get(cfgInfo.Skin_id);
            var list = Proxy<PlayerProxy>.Instance.GetPartnerListByCfgId(cfgId, isCore);

            Utility.RemoveAllChild(b_effect);
            GlobalFunction.ChangeRawImage(b_headRImg, String.Format("headicon/{0}.png", skinInfo.Icon), true);
            GlobalFunction.ChangeSprite(b_bordImg, "ui_hecheng_button_cailiao" + cfgInfo.Quality.ToString(), null, false, true);
            LoadEffectPrefab(isCore? effectArr[cfgInfo.Quality] : effectArr[0]);
            b_notice.gameObject.SetActive(isCore);

            //初始化五星
            Utility.RemoveAllChild(b_star_grid);
            for (int i = 0; i < star; i++)
            {
                var item = Instantiate<star>(parent.b_t_star, b_star_grid.transform, false);
                GlobalFunction.SetImgToGray(item.GetComponent<Image>());
            }

            // Example: a slot that needs 3 stars, with owned copies of that config at 2 and 4
            // stars, gets state 2 because the loop stops at the first copy with enough stars.
            if (list.Count > 0)
            {
                state = 1;
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i].star >= star)
                    {
                        state = 2;
                        break;
                    }
                }
            }
            else
            {
                int formulaId = Singleton<ComposePartnerConfig>.instance.GetPartnerFormula(cfgId);
                if (formulaId > 0 && Proxy<BagProxy>.Instance.GetItemCountByCfgId(formulaId) > 0)
                {
                    state = 3;
                    var formulaInfo = Singleton<ComposePartnerConfig>.instance.Get(formulaId);
                    for (int i = 0; i < formulaInfo.Partner_list.Length; i++)
                    {
                        if (!HasMaterial(formulaInfo.Partner_list[i], formulaInfo.Star_list[i], isCore))
                        {
                            state = 4;
                            break;
                        }
                    }
                }
            }

            // Index 0 is the empty string. The branches above always leave state between 1 and 5.
            string[] txtArr = new string[]
            {
                String.Empty, 
                Singleton<CommonMsgConfig>.instance.GetString(120), 
                Singleton<CommonMsgConfig>.instance.GetString(121), 
                Singleton<CommonMsgConfig>.instance.GetString(122), 
                Singleton<CommonMsgConfig>.instance.GetString(123), 
                Singleton<CommonMsgConfig>.instance.GetString(124)
            };
            b_tipTxt.text = txtArr[state];

            Utility.SetButtonEvent(b_tipBtn, OnShowPartnerTip);
        }

        private void LoadEffectPrefab(string prefabName)
        {
            ResourceManager.Instance.LoadPrefabGO(prefabName, OnLoadCompleted);
        }

        private void OnLoadCompleted(string goName, GameObject obj)
        {
            obj.transform.SetParent(b_effect, false);
        }

        /// <summary>
        /// Returns true when any owned partner of this config, fetched with the same core flag, has
        /// at least the required stars.
        /// </summary>
        private bool HasMaterial(int partnerId, int star, bool isCore)
        {
            var list = Proxy<PlayerProxy>.Instance.GetPartnerListByCfgId(partnerId, isCore);
            if (list.Count > 0)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i].star >= star)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 设置材料
        /// </summary>
        public void SetMaterial(long partnerId)
        {
            id = partnerId;

            var info = Proxy<PlayerProxy>.Instance.GetPartnerInfo(partnerId);
            int skinId = info.isAwake ? info.cfg.Wake_skin_id : info.cfg.Skin_id;
            var skinInfo = Singleton<PartnerSkinConfig>.instance.Get(skinId);
            GlobalFunction.ChangeRawImage(b_headRImg, String.Format("headicon/{0}.png", skinInfo.Icon), false);

            Utility.RemoveAllChild(b_star_grid);
            for (int i = 0; i < info.star; i++)
            {
                var item = Instantiate<star>(parent.b_t_star, b_star_grid.transform, false);
            }

            b_tipBtn.gameObject.SetActive(true);
        }

        /// <summary>
        /// Passes the chosen instance id, a long, once a material is set. Before that it passes the
        /// config id, an int, so the info panel receives different body types.
        /// </summary>
        private void OnShowPartnerTip()
        {
            if (id > 0)
            {
                GlobalFunction.OpenPanel("ui_partner_compose_info", null, false, id);
            }
            else
            {
                GlobalFunction.OpenPanel("ui_partner_compose_info", null, false, cfgId);
            }
        }
    }
    #endregion

    #region 技能类
    public class skill_item : MonoBehaviour
    {
        public TextMeshProUGUI b_skill_lv;
        public TextMeshProUGUI b_skilllv;
        public Button b_item_t;
        public Image b_empty;
        public YYRawImage b_skill_icon;
        public Image b_yi_pei_kuang;
        public Image b_skillkuang;
        public Image b_zhuangbei;
        public Image b_yi_pei;
        public Image b_red;
        public TextMeshProUGUI b_skill_name;
        public Image b_can_change;
        public TextMeshProUGUI b_fire_num;
        public Image b_skill_lock;

        private int id;
        public int Id
        {
            get { return id; }
            // Setting Id loads the skill config and fills in level, energy and icon right away.
            // OnPressSkill treats an Id of 0 as empty.
            set
            {
                id = value;
                var skill = Singleton<BattleSkillConfig>.instance.Get(id);
                b_skill_lv.text = skill.Skill_level_shoe.ToString();
                b_fire_num.text = skill.Energy.ToString();
                GlobalFunction.ChangeRawImage(b_skill_icon, string.Format("skill/{0}.png", skill.Icon));
            }
        }
    }
    #endregion

}
