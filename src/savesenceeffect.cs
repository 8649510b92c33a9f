/*
 * Stores a scene's ambient, fog and camera far-plane settings and copies them into Unity's global
 * RenderSettings when DoApply runs. PVEManager.SetRenderFog locates this component on a terrain
 * object. While the component is alive, it listens for the switch_scene_lod notification to show
 * or hide the lod object.
 */
using UnityEngine;

public class savesenceeffect : MonoBehaviour
{
    // gamobject && manual set .
    public		Color ambient_color;

    //  manual set 
    public		bool open_fog;
    public		Color fog_color;
    public		FogMode fog_mode;
    public		float linear_start;
    public		float linear_end;
    public		float density;

    //triger when  PVE.
    public		bool IsPve;
    public		float farClipPlane;

    // automatic set .
    public		GameObject lod;

    private	Camera mPVECamera = null;

    /// <summary>
    /// Found lazily through PVEManager.Instance's camera path on first use and then cached, so the
    /// PVE instance and camera must exist at that moment.
    /// </summary>
    private Camera _PVECamera
    {
        get
        {
            if(mPVECamera == null)
            {
                GameObject obj = GameObject.Find(Game.PVE.PVEManager.Instance.GetCameraPath());
                mPVECamera = obj.GetComponent<Camera>();
            }
            return mPVECamera;
        }
    }
	
    public void Awake()
    {
        Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.switch_scene_lod, SwitchSceneLod);
    }

    public void OnDestroy()
    {
        Singleton<NotificationCenter>.instance.RemoveObserver(this, ENotificationIDs.switch_scene_lod, SwitchSceneLod);
    }

    public void SwitchSceneLod(INotification noti)
    {
        if (lod != null && noti != null)
        {
            // The notification body must be a bool: true shows the lod object and false hides it.
            bool flag = (bool)(noti.Body);
            lod.gameObject.SetActive(flag);
        }
    }

    public void DoApply()
    {
        RenderSettings.ambientLight = ambient_color;
        @RenderSettings.fog = open_fog;
        @RenderSettings.fogColor = fog_color;
        @RenderSettings.fogMode = fog_mode;
        @RenderSettings.fogStartDistance = linear_start;
        @RenderSettings.fogEndDistance = linear_end;
        @RenderSettings.fogDensity = density;

        // Only IsPve touches _PVECamera, so non-PVE scenes never trigger the camera lookup.
        if (IsPve)
        {
            //exclude.
            _PVECamera.farClipPlane = farClipPlane;
        }
        // Low quality hides lod; every other quality level shows it.
        if (lod)
        {
            SettingProxy.QualityType qualityType = Proxy<SettingProxy>.Instance._QualityType;
            switch (qualityType)
            {
                case SettingProxy.QualityType.eLow:
                    lod.gameObject.SetActive(false);
                    break;
                default:
                    lod.gameObject.SetActive(true);
                    break;
            }
        }
    }
}
