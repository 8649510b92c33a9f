/*
 * Runs an in-game developer panel. Start routes every button to one dispatcher, `fun`, which finds
 * the pressed button by reference and runs its action: changing scenes, starting a battle or
 * story, running GM commands, or toggling bloom, cameras, render settings and battle debug flags.
 * The static `instance`, set in Awake, gives the dispatcher access to Show and Hide on `m_panel`.
 * After most actions the panel is hidden and the debug button's label is reset. The debug button
 * opens and closes the panel, and it can be dragged; the drag callbacks keep `m_is_draging` so a
 * press during a drag does nothing.
 */
using Battle;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class test : MonoBehaviour
{

    public Button m_gotopve;
    public Button m_gotologin;
    public Button m_gotomaincity;
    public Button m_delall;

    public Button m_openpanel;
    public Button m_closepanel;
    public Button m_sendmsg;
    public Button m_bloom;
    public Button m_sqlclear;
    public Button m_trial;
    public Button m_trial_win;
    public Button m_story;
    public Button m_debug_info;
    public Button m_battle_emeny;
    public Button m_battle_self;
    public Button m_Battle_all;
    public Button m_battle_linghuo;
    public Button m_battle_checkcfg;
    public Button m_Bloom_test;
    /// <summary>
    /// Value applied to every CBloom by `m_Bloom_test` before it flips. It starts false, so the
    /// first press turns bloom off and the next press turns it back on.
    /// </summary>
    bool m_BloomOpen;
    public Button m_antiAliasing_switch;

    /// <summary>
    /// Value applied to UI root children by `m_btnAllUIClose` before it flips. It starts false, so
    /// the first press hides those children and the second press shows them again.
    /// </summary>
    bool m_AllUIClose;
    public Button m_btnAllUIClose;
    public Button m_btnDisableRole;
    public Button m_btnDisableBG;
    public Button m_btnDisableBGCamera;
    public Button m_btnCloseUICamera;
    public Button m_btnCloseRoleCamera;
    public Button m_btnCloseUIAdaptCamera;
    public Button m_btnCloseCameraOption;
    public Button m_btnDestoryPVE;
    public Button m_btnStopBattleUpdate;
    public Button m_btnCloseSkinMeshOption;

    public InputField m_story_input;
    public Button m_gm;
    public InputField m_gm_input;
    public Button btn_debug;
    public Button btn_test_pvp;
    public Button m_btnTestCameraAdopter;
    public GameObject m_panel;
    /// <summary>
    /// Set in Awake and used inside `fun` to reach Show and Hide. With DontDestroyOnLoad in Start,
    /// this object outlives scene changes.
    /// </summary>
    public static test instance;

    /// <summary>
    /// These three are cached scene lookups. The toggle branches find them on first use and reuse
    /// the same reference afterwards.
    /// </summary>
    GameObject objRole;
    GameObject objbg;
    GameObject objBGCamera;
    /// <summary>
    /// True from the first drag move until drag end. While it is set, presses on `btn_debug` are
    /// ignored.
    /// </summary>
    bool m_is_draging = false;
    DragEventLister mDragEvent = null;
    private CanvasScaler m_debug_scaler;
    private void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    private void Start()
    {
        // All buttons share the single handler `fun`, which tells them apart by comparing the
        // passed Button reference against each field.
        Utility.SetButtonEvent(m_gotopve, fun);
        Utility.SetButtonEvent(m_gotologin, fun);
        Utility.SetButtonEvent(m_gotomaincity, fun);
        Utility.SetButtonEvent(m_delall, fun);
        Utility.SetButtonEvent(m_openpanel, fun);
        Utility.SetButtonEvent(m_closepanel, fun);
        Utility.SetButtonEvent(m_sendmsg, fun);
        Utility.SetButtonEvent(m_story, fun);
        Utility.SetButtonEvent(m_bloom, fun);
        Utility.SetButtonEvent(m_sqlclear, fun);
        Utility.SetButtonEvent(m_trial, fun);
        Utility.SetButtonEvent(m_trial_win, fun);
        Utility.SetButtonEvent(m_gm, fun);
        Utility.SetButtonEvent(btn_debug, fun);
        Utility.SetButtonEvent(m_debug_info, fun);
        Utility.SetButtonEvent(m_battle_emeny, fun);
        Utility.SetButtonEvent(m_battle_self, fun);
        Utility.SetButtonEvent(m_Battle_all, fun);
        Utility.SetButtonEvent(m_battle_linghuo, fun);
        Utility.SetButtonEvent(m_battle_checkcfg, fun);
        Utility.SetButtonEvent(m_Bloom_test, fun);
        Utility.SetButtonEvent(m_antiAliasing_switch, fun);

        Utility.SetButtonEvent(m_btnAllUIClose, fun);
        Utility.SetButtonEvent(m_btnDisableRole, fun);
        Utility.SetButtonEvent(m_btnDisableBG, fun);
        Utility.SetButtonEvent(m_btnDisableBGCamera, fun);
        Utility.SetButtonEvent(m_btnCloseUICamera, fun);
        Utility.SetButtonEvent(m_btnCloseRoleCamera, fun);
        Utility.SetButtonEvent(m_btnCloseUIAdaptCamera, fun);
        Utility.SetButtonEvent(m_btnCloseCameraOption, fun);
        Utility.SetButtonEvent(m_btnDestoryPVE, fun);
        Utility.SetButtonEvent(m_btnStopBattleUpdate, fun);
        Utility.SetButtonEvent(m_btnCloseSkinMeshOption, fun);


        Utility.SetButtonEvent(btn_test_pvp, fun);

        Utility.SetButtonEvent(m_btnTestCameraAdopter, fun);
        AddDragEvent();
        DontDestroyOnLoad(gameObject);

        // Registers a handler for the `s2c_mcity_tip` server message through NetDataMgr, keyed by
        // its service number.
        Singleton<NetDataMgr>.instance.RegisterNetMsg<NetProtocal.s2c_mcity_tip>(NetProtocal.serviceNo.s2c_mcity_tip, this.s2c_mcity_tip);
    }

    public void Hide()
    {
        m_panel.SetActive(false);
    }

    public void Show()
    {
        m_panel.SetActive(true);
    }

    /// <summary>
    /// Only one branch runs per press. After it, the code at the end resets the debug label and
    /// hides the panel. The exceptions are `btn_debug`, which returns on its own, and early returns
    /// in the story and GM branches, which skip that step and leave the panel as it was.
    /// </summary>
    public void fun(Button obj)
    {
        if (object.ReferenceEquals(m_gotopve, obj))
        {
            // Closes the menu, top bar and story panels, then sends the battle start notification
            // with the number typed in the story field. int.Parse requires that text to be a valid
            // integer.
            GlobalFunction.ClosePanel("ui_main_menu");
            GlobalFunction.ClosePanel("ui_common_top");
            GlobalFunction.ClosePanel("ui_story");
            int id = int.Parse(m_story_input.text);
            GlobalFunction.SendNotification(ENotificationIDs.battle_start, id);
            Debug.Log("GOTO Battle!");
        }
        else if (m_gotologin == obj)
        {
            // Requests a scene change to `s_login` with the login scene type through the
            // notification system, not by loading the scene directly.
            GlobalFunction.SendNotification(
                ENotificationIDs.CHANG_SCENE,
                new ChangeSceneMsg(
                "s_login",
                E_SceneType.E_LOGIN));
        }
        else if (m_gotomaincity == obj)
        {
            LogHelper.Log("Load ==> PVEScene");

            test.instance.Hide();
        }
        else if (m_delall == obj)
        {
            // Loads the scene at build index 0 directly through SceneManager.
            SceneManager.LoadScene(0);
        }
        else if (object.ReferenceEquals(obj, m_closepanel))
        {
            GlobalFunction.ClosePanel("ui_playerequip");
        }
        else if (object.ReferenceEquals(obj, m_sendmsg))
        {
            GlobalFunction.SendNotification(ENotificationIDs.ui_playerequip_changbg, null);
        }
        else if (object.ReferenceEquals(obj, m_openpanel))
        {
            GlobalFunction.OpenPanel("ui_playerequip");
        }
        else if (object.ReferenceEquals(obj, m_story))
        {
            Debug.Log("#### 点击剧情 ");
            // Empty text and a value of 0 both log the same invalid-ID message and stop. TryParse
            // leaves `storyid` at 0 for non-numeric text, so that case is caught by the second
            // check.
            if (string.IsNullOrEmpty(m_story_input.text))
            {
                Debug.Log("#### 剧情ID无效 !!!!!!!!!!");
                return;
            }

            int storyid = 0;
            int.TryParse(m_story_input.text, out storyid);
            if (storyid == 0)
            {
                Debug.Log("#### 剧情ID无效 !!!!!!!!!!");
                return;
            }


            Proxy<GameStoryProxy>.Instance.StartStory(storyid);
        }
        else if (object.ReferenceEquals(obj, btn_debug))
        {
            Debug.Log("######### OnDrag " + m_is_draging);
            // A drag ends with a pointer release, which can also count as a press. This check
            // keeps that press from toggling the panel.
            if (m_is_draging)
            {
                /// 如果处于拖拽状态不响应指令
                return;
            }
            string open_text_str = "打开调试";
            string close_text_str = "关闭调试";
            // The label is read from the button's first child. It decides the toggle: the open
            // label shows the panel and changes to the close label, and the close label does the
            // reverse. Any other text does nothing.
            Text txt = btn_debug.transform.GetChild(0).GetComponent<Text>();
            if (txt == null)
            {
                return;
            }

            if (txt.text == open_text_str)
            {
                test.instance.Show();
                txt.text = close_text_str;


            }
            else if (txt.text == close_text_str)
            {
                test.instance.Hide();
                txt.text = open_text_str;
            }
            // Returns early so the shared reset at the end cannot hide the panel that was just
            // shown.
            return;
        }
        else if (object.ReferenceEquals(obj, m_gm))
        {
            if (string.IsNullOrEmpty(m_gm_input.text))
            {
                return;
            }
            // The input is cleared only when Execute reports success, so a failed command stays in
            // the field to be edited.
            if (Singleton<CGMCommand>.instance.Execute(m_gm_input.text))
            {
                m_gm_input.text = string.Empty;
            }
        }
        else if (object.ReferenceEquals(m_bloom, obj))
        {
            if (Camera.main != null)
            {
                // Toggles only the CBloom on the main camera, and does nothing if there is no main
                // camera or no CBloom on it.
                CBloom bm = Camera.main.gameObject.GetComponent<CBloom>();
                if (bm != null)
                {
                    bm.enabled = !bm.enabled;
                }
            }
        }
        else if (object.ReferenceEquals(m_sqlclear, obj))
        {
            Proxy<SqliteProxy>.Instance.DeleteAllTable(true, true);
        }
        else if (object.ReferenceEquals(m_trial, obj) || object.ReferenceEquals(m_trial_win, obj))
        {

        }
        else if (object.ReferenceEquals(m_Battle_all, obj))
        {
            Battle.BasicEffectAttack.isDebugAll = !Battle.BasicEffectAttack.isDebugAll;
        }
        else if (object.ReferenceEquals(m_battle_self, obj))
        {
            Battle.BasicEffectAttack.isDebugSelf = !Battle.BasicEffectAttack.isDebugSelf;
        }
        else if (object.ReferenceEquals(m_battle_emeny, obj))
        {
            Battle.BasicEffectAttack.isDebugEmeny = !Battle.BasicEffectAttack.isDebugEmeny;
        }
        else if (object.ReferenceEquals(m_battle_linghuo, obj))
        {
            Singleton<BattleLinghControl>.instance.ChangeLinghuo(8);

        }
        else if (object.ReferenceEquals(m_battle_checkcfg, obj))
        {
            Singleton<BattleGM>.instance.CheckConfigs();

        }
        else if (object.ReferenceEquals(m_Bloom_test, obj))
        {
            // Unlike `m_bloom`, this sets every camera's CBloom to the same stored value instead
            // of flipping each one, so cameras that were out of step end up matching.
            Camera[] cs = Camera.allCameras;
            if (cs != null)
            {
                for (int i = 0; i < cs.Length; i++)
                {
                    CBloom bloom = cs[i].transform.GetComponent<CBloom>();
                    if (bloom != null)
                    {
                        bloom.enabled = m_BloomOpen;
                    }
                }
            }
            m_BloomOpen = !m_BloomOpen;
        }
        else if (object.ReferenceEquals(m_antiAliasing_switch, obj))
        {
            // Switches between no anti-aliasing and 2x. Any nonzero setting, such as 4 or 8, goes
            // to 0 first.
            if (QualitySettings.antiAliasing == 0)
                QualitySettings.antiAliasing = 2;
            else
                QualitySettings.antiAliasing = 0;
        }
        else if (object.ReferenceEquals(m_btnDisableRole, obj))
        {
            // Looked up once by name, then toggled active on each press using the cached
            // reference.
            if (objRole == null)
            {
                objRole = GameObject.Find("[BattleActors]");
            }
            objRole.SetActive(!objRole.activeSelf);
        }
        else if (object.ReferenceEquals(m_btnDisableBG, obj))
        {
            if (objbg == null)
            {
                objbg = GameObject.Find("UIRoot/CanvasAdapt");
            }
            objbg.SetActive(!objbg.activeSelf);
        }
        else if (object.ReferenceEquals(m_btnDisableBGCamera, obj))
        {
            if (objBGCamera == null)
            {
                // The path names a specific battle scene instance, so the lookup only succeeds
                // while that scene's clone is present.
                objBGCamera = GameObject.Find("scene_battle_wangjiacun(Clone)/dummy/CameraBattle/CameraBg");
            }
            objBGCamera.SetActive(!objBGCamera.activeSelf);
        }
        else if (object.ReferenceEquals(m_btnAllUIClose, obj))
        {
            Transform UIRoot = Main.GetUIRoot();
            if (UIRoot != null)
            {
                // Skips the children named `Canvas` and `Debug_Info`, so the panel holding these
                // buttons stays reachable while everything else is hidden.
                for (int i = 0; i < UIRoot.childCount; i++)
                {
                    Transform trans = UIRoot.GetChild(i);
                    if (trans.name != "Canvas" && trans.name != "Debug_Info")
                    {
                        trans.gameObject.SetActive(m_AllUIClose);
                    }
                }
                m_AllUIClose = !m_AllUIClose;
            }
        }
        else if (object.ReferenceEquals(m_btnCloseUICamera, obj))
        {
            Transform UIRoot = Main.GetUIRoot();
            if (UIRoot != null)
            {
                // Flips the Camera component on the UI root object, not a child of it.
                Camera cameraUI = UIRoot.GetComponent<Camera>();
                cameraUI.enabled = !cameraUI.enabled;
            }
        }
        else if (object.ReferenceEquals(m_btnCloseRoleCamera, obj))
        {
            GameObject obj2 = GameObject.Find("scene_battle_wangjiacun(Clone)/dummy/CameraBattle");
            if (obj2 != null)
            {
                Camera cameraRole = obj2.GetComponent<Camera>();
                cameraRole.enabled = !cameraRole.enabled;
            }
        }
        else if (object.ReferenceEquals(m_btnCloseUIAdaptCamera, obj))
        {
            // The adapt camera is found under Main's own transform, not through GameObject.Find.
            Transform CameraAdapt = Main.Instance.transform.Find("CanvasAdapt/CameraAdapt");
            Camera cameraAdapt = CameraAdapt.GetComponent<Camera>();
            cameraAdapt.enabled = !cameraAdapt.enabled;
        }
        else if (object.ReferenceEquals(m_btnCloseCameraOption, obj))
        {
            // Each of the three settings is flipped separately on every active camera. Cameras
            // that started with different values stay different.
            for (int i = 0; i < Camera.allCameras.Length; i++)
            {
                Camera cameraTemp = Camera.allCameras[i];
                cameraTemp.useOcclusionCulling = !cameraTemp.useOcclusionCulling;
                cameraTemp.allowHDR = !cameraTemp.allowHDR;
                cameraTemp.allowMSAA = !cameraTemp.allowMSAA;
            }
        }
        else if (object.ReferenceEquals(m_btnDestoryPVE, obj))
        {
            // Calls Dispose on the PVE manager singleton.
            Game.PVE.PVEManager.Instance.Dispose();
        }
        else if (object.ReferenceEquals(m_btnStopBattleUpdate, obj))
        {
            // Deactivating the `[BattleManager]` object stops its components' per-frame updates.
            // Pressing again reactivates it.
            GameObject battleManager = GameObject.Find("[BattleManager]");
            if (battleManager != null)
            {
                battleManager.SetActive(!battleManager.activeSelf);
            }
        }
        else if (object.ReferenceEquals(m_btnCloseSkinMeshOption, obj))
        {
            // Looks up `[BattleActors]` again here, replacing any cached reference. It then sets
            // every skinned mesh renderer under it to camera-only motion vectors and turns off
            // light probes, reflection probes, shadows and skinned motion vectors. There is no
            // toggle, so pressing again changes nothing.
            objRole = GameObject.Find("[BattleActors]");
            SkinnedMeshRenderer[] smrs = objRole.GetComponentsInChildren<SkinnedMeshRenderer>();
            for (int i = 0; i < smrs.Length; i++)
            {
                smrs[i].motionVectorGenerationMode = MotionVectorGenerationMode.Camera;
                smrs[i].lightProbeUsage = UnityEngine.Rendering.LightProbeUsage.Off;
                smrs[i].receiveShadows = false;
                smrs[i].shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
                smrs[i].skinnedMotionVectors = false;
                smrs[i].reflectionProbeUsage = UnityEngine.Rendering.ReflectionProbeUsage.Off;
            }
        }
        else if (btn_test_pvp == obj)
        {
            GlobalFunction.OpenPanel("ui_pvp_entry_choose");
        }
        else if (m_btnTestCameraAdopter == obj)
        {
            // Steps DEBUG_PC through 0, 1, 2 and back to 0 (for example, 2 + 1 = 3, and 3 % 3 =
            // 0), then calls CameraAdopter.Update to apply the new mode.
            CameraAdopter.DEBUG_PC++;
            CameraAdopter.DEBUG_PC = CameraAdopter.DEBUG_PC % 3;
            CameraAdopter.Update();
        }

        // Restores the open label so the next press on `btn_debug` shows the panel again, matching
        // the Hide call below.
        Text m_text = btn_debug.transform.GetChild(0).GetComponent<Text>();
        if (m_text != null)
        {
            m_text.text = "打开调试";
        }

        test.instance.Hide();
    }

    private void s2c_mcity_tip(NetProtocal.s2c_mcity_tip msg)
    {
    }


    private void AddDragEvent()
    {
        // The handlers are added only when this creates a new DragEventLister. If the button
        // already has one, none of the three callbacks are registered on it.
        m_debug_scaler = btn_debug.transform.parent.GetComponent<CanvasScaler>();

        mDragEvent = btn_debug.GetComponent<DragEventLister>();
        if (mDragEvent == null)
        {
            mDragEvent = btn_debug.gameObject.AddComponent<DragEventLister>();
            mDragEvent.AddDragAction(OnDrag);
            mDragEvent.AddStartDragAction(OnDragStart);
            mDragEvent.AddEndDragAction(OnDragEnd);
        }

    }



    private void OnDrag(GameObject p_obj, PointerEventData p_point)
    {
        m_is_draging = true;
        Vector2 temp_local_point = Vector2.zero;
        // Converts the pointer's screen position into the parent RectTransform's local space using
        // the UI root camera, then places the button there so it follows the pointer.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(p_obj.transform.parent as RectTransform, p_point.position, Main.UIRootCamera(), out temp_local_point);
        p_obj.transform.localPosition = temp_local_point;
    }

    void OnDragStart(GameObject p_obj, PointerEventData p_point)
    {
        // Start and end both clear the flag. Only OnDrag sets it, so a press with no movement is
        // never ignored.
        m_is_draging = false;
        Debug.Log("######### OnDrag " + m_is_draging);
    }

    void OnDragEnd(GameObject p_obj, PointerEventData p_point)
    {
        m_is_draging = false;
        Debug.Log("######### OnDrag " + m_is_draging);
    }
}
