/*
 * Plays a battle-entry screen effect: when the battle_inited notification arrives, it captures the
 * UI camera into a render texture, loads an effect prefab, and shows it through a dedicated camera
 * over that capture, then plays a sound. Init must run first, because it registers the observer
 * and finds the UI camera. Each step has two calls that must come in order: CreateStepN fills the
 * camera and effect fields, then PlayStepN uses them. ScreenShot must run before either Play,
 * since both hand m_rtScreen to the effect. When the step 2 animation finishes, Release destroys
 * the texture and the camera objects.
 */
using System;
using UnityEngine;

public class CBattleEnterEffect : Singleton<CBattleEnterEffect>
{

    /// <summary>
    /// Capture shared by both steps. It is set by ScreenShot and destroyed and nulled by Release.
    /// </summary>
    private RenderTexture m_rtScreen;

    private GameObject m_goCameraStep1;
    private GameObject m_goEffectStep1;
    private CScreenShotEffect m_EffectStep1;
    private Camera m_CameraStep1;

    private GameObject m_goCameraStep2;
    private GameObject m_goEffectStep2;
    private CScreenShotEffect m_EffectStep2;
    private Camera m_CameraStep2;

    private Camera m_CameraUI;


    public CBattleEnterEffect()
    {
    }

    public void Init()
    {
        // Expects a scene object named UIRoot that carries a Camera, since the parameterless
        // ScreenShot captures through m_CameraUI.
        GameObject uiRoot = GameObject.Find("UIRoot");
        m_CameraUI = uiRoot.GetComponent<Camera>();

        Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.battle_inited, OnPlayBrokenScreen);
    }

    public void OnPlayBrokenScreen(INotification noti)
    {
        // The capture comes before CreateStep2, so the step 2 camera and effect do not exist yet
        // when the screen is read.
        Singleton<CBattleEnterEffect>.instance.ScreenShot();
        Singleton<CBattleEnterEffect>.instance.CreateStep2("screenshoteffect");
        Singleton<CBattleEnterEffect>.instance.PlayStep2();
    }

    public void ScreenShot()
    {
        m_rtScreen = CScreenShoter.ScreenShot(m_CameraUI);
    }
    public void ScreenShot(Camera camera)
    {
        m_rtScreen = CScreenShoter.ScreenShot(camera);
    }

    public void CreateStep1(string sName)
    {
        // The prefab is fetched synchronously, so the load callback runs right away, before
        // CreateStep1 returns.
        GameObject goEffect = ResourceManager.Instance.GetPrefabGO(sName, sName);
        CallbackLoadFinishStep1(sName, goEffect);
    }

    public void CreateStep2(string sName)
    {
        GameObject goEffect = ResourceManager.Instance.GetPrefabGO(sName, sName);
        CallbackLoadFinishStep2(sName, goEffect);
    }

    public void Release()
    {
        // Called from CallbackAnimFinish when the step 2 animation ends. Nulling every field makes
        // the next battle build fresh cameras through CreateStep1 and CreateStep2.
        if (m_rtScreen != null)
        {
            UnityEngine.Object.DestroyImmediate(m_rtScreen);
            m_rtScreen = null;
        }

        if (m_goCameraStep1 != null)
        {
            UnityEngine.Object.DestroyImmediate(m_goCameraStep1);
            m_goCameraStep1 = null;
        }

        m_EffectStep1 = null;
        m_CameraStep1 = null;

        UnityEngine.Object.DestroyImmediate(m_goCameraStep2);
        m_goCameraStep2 = null;

        m_EffectStep2 = null;
        m_CameraStep2 = null;
    }

    public void PlayStep1(Camera camera)
    {
        m_goCameraStep1.SetActive(true);
        m_goCameraStep2.SetActive(false);
        // CopyFrom takes the caller's camera settings first; the overrides after it win. Depth
        // 1000 draws above the other cameras, the mask limits rendering to GraphMask, and the rect
        // covers the full screen.
        m_CameraStep1.CopyFrom(camera);
        m_CameraStep1.depth = 1000;
        // If GraphMask were layer 8, the mask would be 1 << 8 = 256, so only objects on that one
        // layer are drawn.
        m_CameraStep1.cullingMask = 1 << LayerMask.NameToLayer("GraphMask");
        m_CameraStep1.rect = new Rect(0, 0, 1, 1);
        m_EffectStep1.Play(m_CameraStep1, m_rtScreen);
    }

    public void PlayStep2()
    {
        if (m_goCameraStep1 != null)
        {
            m_goCameraStep1.SetActive(false);
        }
        m_goCameraStep2.SetActive(true);
        // Clearing only depth leaves what earlier cameras drew, so the effect appears on top of
        // the scene.
        m_CameraStep2.clearFlags = CameraClearFlags.Depth;
        m_CameraStep2.depth = 1000;
        m_CameraStep2.cullingMask = 1 << LayerMask.NameToLayer("GraphMask");
        m_CameraStep2.rect = new Rect(0, 0, 1, 1);
        m_EffectStep2.Play(m_CameraStep2, m_rtScreen, CallbackAnimFinish);

        AudioManager.Instance.PlayAudio(AudioManager.AudioType.eCommon, "fightsound01", AudioManager.AudioSpaceType.e2D, AudioManager.AudioCreateType.eOnly);
    }


    /// <summary>
    /// Creates a new camera object on every call and leaves it inactive until PlayStep1. The effect
    /// prefab is moved onto GraphMask so that only this camera's mask renders it.
    /// </summary>
    private void CallbackLoadFinishStep1(string p_res_name, GameObject p_go)
    {
        m_goCameraStep1 = new GameObject("BattleEnterEffectStep1");
        m_CameraStep1 = m_goCameraStep1.AddComponent<Camera>();

        m_goEffectStep1 = p_go;
        SetLayer(m_goEffectStep1, LayerMask.NameToLayer("GraphMask"));

        // Takes the first CScreenShotEffect in the prefab hierarchy, which PlayStep1 drives.
        m_EffectStep1 = p_go.GetComponentInChildren<CScreenShotEffect>();
        m_goCameraStep1.SetActive(false);
    }

    private void CallbackLoadFinishStep2(string p_res_name, GameObject p_go)
    {
        m_goCameraStep2 = new GameObject("BattleEnterEffectStep2");
        m_CameraStep2 = m_goCameraStep2.AddComponent<Camera>();

        m_goEffectStep2 = p_go;
        SetLayer(m_goEffectStep2, LayerMask.NameToLayer("GraphMask"));

        m_EffectStep2 = p_go.GetComponentInChildren<CScreenShotEffect>();
        m_goCameraStep2.SetActive(false);
    }

    private void CallbackAnimFinish(GameObject go)
    {
        Release();
    }


    /// <summary>
    /// Recurses depth-first, so every descendant of go gets the layer, not just its direct
    /// children.
    /// </summary>
    private void SetLayer(GameObject go, int iLayer)
    {
        go.layer = iLayer;
        for (int i = 0; i < go.transform.childCount; i++)
        {
            SetLayer(go.transform.GetChild(i).gameObject, iLayer);
        }
    }
}
