/*
 * Drives an on-screen guide overlay that ui_guide_show activates and ui_guide_hide deactivates.
 * When the show notification carries a GuideSub, the panel positions and sizes a highlight box
 * over a target, shows tip text and shows or reloads a 3D guide model. The config type picks the
 * target's source: a PVE graph node, a UI transform found by path, a battle actor, or one of two
 * battle formation positions. Each source is converted from its own camera's screen space into
 * this panel's local space. While shown, the panel listens for two skill notifications and
 * re-sends its GraphicRaycaster one frame later.
 */
using UnityEngine.UI;
using TDStruct;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Video;
using Battle;
using System;
using TMPro;
using Game.Graph;
using Game.PVE;

class ui_guide : BaseUIPanel
{
    Image b_no_trans;

    Transform b_trans;
    Transform b_no_click;
    Mask b_hole;
    Image b_biankuang;

    Transform b_guide_tips;
    TextMeshProUGUI           b_words;                 /**	 <color=#ff0000>HUI描边文本</color>    */
    Transform b_partner_3d;
    Button            b_click_any;             /**	 <color=#ff0000>点击任意区域</color>    */

    Transform b_click_no_msg;

    /// <summary>
    /// Config of the step currently shown. It is set only when a show notification carries a
    /// GuideSub, and the box, words and model steps read it.
    /// </summary>
    GuideSub _cfg;
    const string _defult_guide_res = "c_lihui_wangwu";
    /// <summary>
    /// Resource name of the model last requested. It starts empty and becomes the default in
    /// LoadGuideModel. ShowGuidePerson compares it with each step's Guide_res to decide whether to
    /// reload.
    /// </summary>
    string _guide_model_res = string.Empty;

    public ui_guide()
    {

    }

    //界面绘制完成 (UI预设加载完成)
    public override void AddComponentEvents()
    {
        Utility.AddButtonEvent(b_click_any, OnBgClicked);
    }

    public override void RegNotifacationAndHandler()
    {
        this.RegNotifacationAndHandler(ENotificationIDs.ui_guide_show, OnShow);
        this.RegNotifacationAndHandler(ENotificationIDs.ui_guide_hide, OnHide);
        this.RegNotifacationAndHandler(ENotificationIDs.ui_guide_noclick_obj, OnNoClickObj);
        this.RegNotifacationAndHandler(ENotificationIDs.ui_guide_wait_click, OnwaitClick);
    }

    //窗口数据初始化修改 (UI刷新)
    public override void OnRefreshPanel(object obj)
    {
        CanvasScaler cs = this.transform.GetComponent<CanvasScaler>();
        // The shared width/height match factor applies only when this panel has a CanvasScaler.
        if (null != cs)
        {
            cs.screenMatchMode = CanvasScaler.ScreenMatchMode.MatchWidthOrHeight;
            cs.matchWidthOrHeight = Main.Instance.screenMatch;
        }
        // Starts the default model load on each refresh. Its callback parents the result without
        // the name check that load_call_back_again uses.
        LoadGuideModel();
    }

    void OnShow(INotification noti)
    {
        Proxy<GuideProxy>.Instance.Guide_ui_state = true;
        GlobalFunction.SendNotification(ENotificationIDs.battle_select_set_graphicraycaster, this.GetComponent<GraphicRaycaster>());

        // These observers are added here and removed in OnHide, so the delayed raycaster resend
        // only runs between a show and a hide.
        Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.ui_battlemain_cast_skill, this.OnUISwitchSkill);
        Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.battle_switch_skill, this.OnUISwitchSkill);
        this.gameObject.SetActive(true);
        // Every sub-element starts hidden so nothing from the previous step lingers, and the
        // branches below re-enable only what the new config needs.
        b_guide_tips.gameObject.SetActive(false);
        b_partner_3d.gameObject.SetActive(false);
        b_no_click.gameObject.SetActive(false);
        b_trans.gameObject.SetActive(false);
        b_click_no_msg.gameObject.SetActive(false);
        if(noti.Body is GuideSub)
        {
            _cfg = noti.Body as GuideSub;
            CalculateBox();
            ShowWords();
            ShowGuidePerson();
        }
        else
        {
            // Without a GuideSub body, only the no-message layer shows and _cfg keeps the previous
            // step's value.
            b_click_no_msg.gameObject.SetActive(true);
        }
    }

    void OnHide(INotification noti)
    {
        Proxy<GuideProxy>.Instance.Guide_ui_state = false;
        this.gameObject.SetActive(false);
        Singleton<NotificationCenter>.instance.RemoveObserver(this, ENotificationIDs.ui_battlemain_cast_skill, this.OnUISwitchSkill);
        Singleton<NotificationCenter>.instance.RemoveObserver(this, ENotificationIDs.battle_switch_skill, this.OnUISwitchSkill);
    }

    void OnNoClickObj(INotification noti)
    {
        // Body is unboxed as a bool that toggles the click-blocking layer.
        b_no_click.gameObject.SetActive((bool)noti.Body);
    }

    void OnwaitClick(INotification noti)
    {
        b_click_any.gameObject.SetActive((bool)noti.Body);
    }

    void OnUISwitchSkill(INotification noti)
    {
        // Defers the resend by one frame through the timer manager instead of sending it inside
        // the notification.
        Singleton<TimerManager>.instance.AddFrameTimerAction(1, (a)=> {
            GlobalFunction.SendNotification(ENotificationIDs.battle_select_set_graphicraycaster, this.GetComponent<GraphicRaycaster>());
        });
    }

    void OnBgClicked()
    {
        GlobalFunction.SendNotification(ENotificationIDs.guide_sub_click_any, null);
    }


    void LoadGuideModel()
    {
        // Resets the requested name to the default before loading, and ShowGuidePerson later
        // compares against that value.
        _guide_model_res = _defult_guide_res;
        Proxy < GameStoryProxy > .Instance.LoadGameObject(_guide_model_res, load_call_back);
    }

    void load_call_back(string p_name, GameObject p_obj)
    {
        // If the container is gone when the asynchronous load returns, the loaded object is
        // destroyed instead of being left unparented.
        if (b_partner_3d == null)
        {
            GameObject.DestroyImmediate(p_obj);
            return;
        }

        ui_story.set_layer(p_obj, b_partner_3d.gameObject.layer);
        p_obj.transform.SetParent(b_partner_3d, false);

        //修改容器的层级顺序
        Canvas cvs = this.gameObject.GetComponent<Canvas>();
        SortingGroup component_pic = b_partner_3d.GetComponent<SortingGroup>();
        // Draws the model container one sorting order above this panel's canvas, so a canvas at
        // order 10 puts the container at 11.
        component_pic.sortingOrder = cvs.sortingOrder + 1;
    }

    void CalculateBox()
    {
        // An empty Target means no highlight: the box is hidden, b_no_trans is shown, and the
        // offset and size adjustments below are skipped.
        if(string.IsNullOrEmpty(_cfg.Target))
        {
            b_trans.gameObject.SetActive(false);
            b_no_trans.gameObject.SetActive(true);
            return;
        }
        b_trans.gameObject.SetActive(true);
        b_no_trans.gameObject.SetActive(false);

        Vector2 final_pos = Vector2.zero;
        // Each case takes a world or UI position to screen space with the camera that renders it,
        // then to this panel's local rect space with the UI root camera.
        switch((GuideStruct.GuideSubStartType)_cfg.Type)
        {
            case GuideStruct.GuideSubStartType.e_pve_node:
                {
                    int _id = 0;
                    // A non-numeric or zero Target parses to 0, so the box stays where it was.
                    int.TryParse(_cfg.Target, out _id);
                    if(_id != 0)
                    {
                        Game.Graph.INode node = PVEManager.Instance.GetNode(_id);
                        Vector2 _screen = GraphManager.Camera.WorldToScreenPoint(node.Position);
                        RectTransformUtility.ScreenPointToLocalPointInRectangle(this.transform as RectTransform, _screen, Main.UIRootCamera(), out final_pos);
                        b_trans.localPosition = final_pos;

                        // The size is set here only when both Width and Height are non-zero, and
                        // the per-axis overrides after the switch apply again anyway.
                        if (_cfg.Width != 0 && _cfg.Height != 0)
                        {
                            (b_trans.transform as RectTransform).sizeDelta = new Vector2(_cfg.Width, _cfg.Height);
                        }
                    }
                }
                break;
            case GuideStruct.GuideSubStartType.e_guide:
                {
                    // Target is a child path under this panel's parent. A non-zero Clone_index
                    // picks child Clone_index-1, so 1 means the first child, and Append_path then
                    // descends further.
                    Transform _parent = this.transform.parent.Find(_cfg.Target);
                    if(_cfg.Clone_index != 0)
                    {
                        _parent = _parent.GetChild(_cfg.Clone_index - 1);
                    }
                    if(!string.IsNullOrEmpty(_cfg.Append_path))
                    {
                        _parent = _parent.Find(_cfg.Append_path);
                    }
                    Vector2 _screen = Main.UIRootCamera().WorldToScreenPoint(_parent.position);
                    RectTransformUtility.ScreenPointToLocalPointInRectangle(this.transform as RectTransform, _screen, Main.UIRootCamera(), out final_pos);
                    b_trans.localPosition = final_pos;

                    RectTransform parent_rt = _parent as RectTransform;
                    // The box copies the target rect's sizeDelta, which equals its full size only
                    // when the anchors don't stretch.
                    b_trans.transform.GetComponent<RectTransform>().sizeDelta = parent_rt.sizeDelta;
                }
                break;
            case GuideStruct.GuideSubStartType.e_battle_pos:
                {
                    // Target has the form "side,index": "1,2" picks the actor at index 2 on side
                    // 1. Any other number of comma parts skips positioning.
                    var arr = _cfg.Target.Split(',');
                    if(arr.Length == 2)
                    {
                        IBattleActor actor = Singleton<BattleActorControl>.instance.GetActorBySidePosIndex(
                            (BattleSideType)GlobalFunction.StringToInt2(arr[0]),
                            GlobalFunction.StringToInt2(arr[1]));
                        Vector2 _screen = Singleton<BattleCamerControl>.instance.MainCamera.WorldToScreenPoint(actor.gameobject.transform.position);
                        RectTransformUtility.ScreenPointToLocalPointInRectangle(this.transform as RectTransform, _screen, Main.UIRootCamera(), out final_pos);
                        b_trans.localPosition = final_pos;

                        if (_cfg.Width != 0 && _cfg.Height != 0)
                        {
                            (b_trans.transform as RectTransform).sizeDelta = new Vector2(_cfg.Width, _cfg.Height);
                        }
                    }
                }
                break;
            case GuideStruct.GuideSubStartType.e_battle_array_up:
                {
                    // Target is a single index into the pillar positions.
                    Vector3 worldpos = Singleton<BattleEmbatControl>.instance.GetPillorPosByIndex(GlobalFunction.StringToInt2(_cfg.Target));
                    Vector2 _screen = Singleton<BattleCamerControl>.instance.MainCamera.WorldToScreenPoint(worldpos);
                    RectTransformUtility.ScreenPointToLocalPointInRectangle(this.transform as RectTransform, _screen, Main.UIRootCamera(), out final_pos);
                    b_trans.localPosition = final_pos;

                    if (_cfg.Width != 0 && _cfg.Height != 0)
                    {
                        (b_trans.transform as RectTransform).sizeDelta = new Vector2(_cfg.Width, _cfg.Height);
                    }
                }
                break;
            case GuideStruct.GuideSubStartType.e_battle_array_down:
                {
                    Vector3 worldpos = Singleton<BattleEmbatControl>.instance.GetXiaZhenPosByIndex(GlobalFunction.StringToInt2(_cfg.Target));

                    GameObject zhen_obj = Singleton<BattleEmbatControl>.instance.GetXiaZhenObj(GlobalFunction.StringToInt2(_cfg.Target));
                    BoxCollider box = zhen_obj.GetComponent<BoxCollider>();
                    // Disables the slot's BoxCollider while it is highlighted, and this panel
                    // never re-enables it.
                    box.enabled = false;

                    Vector2 _screen = Singleton<BattleCamerControl>.instance.MainCamera.WorldToScreenPoint(worldpos);
                    RectTransformUtility.ScreenPointToLocalPointInRectangle(this.transform as RectTransform, _screen, Main.UIRootCamera(), out final_pos);
                    b_trans.localPosition = final_pos;

                    if (_cfg.Width != 0 && _cfg.Height != 0)
                    {
                        (b_trans.transform as RectTransform).sizeDelta = new Vector2(_cfg.Width, _cfg.Height);
                    }
                }
                break;
            default:
                break;
        }


        //在次计算 后台 配表 是 偏移
        float radio = 1;
        //位置修正
        Vector3 _pos = b_trans.transform.localPosition;
        // Configured offsets are added to the position that the case produced, with zero meaning
        // no offset; a local x of 120 with Box_pos_x -20 ends at 100.
        if (_cfg.Box_pos_x != 0)
        {
            _pos.x += _cfg.Box_pos_x * radio;
        }
        if (_cfg.Box_pos_y != 0)
        {
            _pos.y += _cfg.Box_pos_y * radio;
        }
        b_trans.transform.localPosition = _pos;

        RectTransform _rt = b_trans.transform as RectTransform;
        Vector2 _size = _rt.sizeDelta;
        // Each non-zero dimension replaces only its own axis, so Width 200 with Height 0 keeps the
        // height set above.
        if(_cfg.Width != 0)
        {
            _size.x = _cfg.Width * radio;
        }
        if(_cfg.Height != 0)
        {
            _size.y = _cfg.Height * radio;
        }
        _rt.sizeDelta = _size;
    }

    void ShowWords()
    {
        if(!string.IsNullOrEmpty(_cfg.Desc))
        {
            b_guide_tips.gameObject.SetActive(true);

            // The tip moves only when both coordinates are non-zero, so a tip wanted at x=0 keeps
            // its prefab position.
            if(_cfg.Tips_pos_x != 0 && _cfg.Tips_pos_y != 0)
            {
                b_guide_tips.transform.localPosition = new Vector3(_cfg.Tips_pos_x, _cfg.Tips_pos_y, 0);
            }

            b_words.text = _cfg.Desc;
        }
    }

    void ShowGuidePerson()
    {
        if(!string.IsNullOrEmpty(_cfg.Guide_res))
        {
            // When the step names a different model, the old one is destroyed and a reload starts,
            // and GuidePerson then runs from the callback instead of now.
            if(_guide_model_res != _cfg.Guide_res)
            {
                _guide_model_res = _cfg.Guide_res;
                LoadGuideModelAgain();
                return;
            }
            GuidePerson();
        }
        else
        {
            // Steps without Guide_res fall back to the default model, reloading only if a custom
            // one replaced it.
            if (_guide_model_res != _defult_guide_res)
            {
                _guide_model_res = _defult_guide_res;
                LoadGuideModelAgain();
                return;
            }
            GuidePerson();
        }
    }

    void LoadGuideModelAgain()
    {
        if (b_partner_3d != null && b_partner_3d.transform.childCount > 0)
        {
            // Destroys only child 0, the single model that the callbacks parent.
            GameObject.DestroyImmediate(b_partner_3d.transform.GetChild(0).gameObject);
        }

        Proxy<GameStoryProxy>.Instance.LoadGameObject(_guide_model_res, load_call_back_again);
    }

    void load_call_back_again(string p_name, GameObject p_obj)
    {
        // A callback whose name no longer matches the latest request belongs to an earlier load
        // and is discarded, so quick step changes keep only the newest model.
        if (p_name != _guide_model_res)
        {
            GameObject.DestroyImmediate(p_obj);
            return;
        }
        if (b_partner_3d == null)
        {
            GameObject.DestroyImmediate(p_obj);
            return;
        }

        ui_story.set_layer(p_obj, b_partner_3d.gameObject.layer);
        p_obj.transform.SetParent(b_partner_3d, false);

        //修改容器的层级顺序
        Canvas cvs = this.gameObject.GetComponent<Canvas>();
        SortingGroup component_pic = b_partner_3d.GetComponent<SortingGroup>();
        component_pic.sortingOrder = cvs.sortingOrder + 1;

        GuidePerson();
    }

    void GuidePerson()
    {
        // The model is visible only when Show_guide equals 1, and its position changes only when
        // both coordinates are non-zero.
        b_partner_3d.gameObject.SetActive(_cfg.Show_guide == 1);
        if (_cfg.Guide_pos_x != 0 && _cfg.Guide_pos_y != 0)
        {
            b_partner_3d.transform.localPosition = new Vector3(_cfg.Guide_pos_x, _cfg.Guide_pos_y, 0);
        }
    }
}
