/*
 * Moves every shared material on this object's renderer from a realtime-lit shader, through a
 * blending shader, to a lightmapped shader over a time window, unless quality is high and the
 * parent LightMapConfig does not force lightmaps. Start and each switch_scene_light_effect
 * notification run SwitchSceneLightEffect, which resets the materials to the realtime shader,
 * reads the quality setting and sets hard shadows on the scene light only at high quality. Update
 * then counts time and, once past mStartTime, swaps in the blend shader, drives _BlendFactor
 * across mStartTime..mEndTime and finishes on the lightmap shader. GetShader picks the cutout
 * variants when the first material already uses a cutout shader.
 */
using UnityEngine;

public class SceneObjLightSwitch : MonoBehaviour 
{
    public enum ShaderType
    {
        eRealtime = 0,
        eRLBlendLM = 1,
        eLightmap = 2,

    }
	public float mStartTime = 0.0f;
	public float mEndTime = 0.5f;
	private float mTotalTime = 0.0f;
	private bool mSwitchOver = false;
	private bool mIsLerpStart = false;

    /// <summary>
    /// Static, so one cached light is shared by every instance; the name lookup is retried on each
    /// access while nothing has been found.
    /// </summary>
    private static  Light mRealtimeLight;
    public static Light _RealtimeLight
    {
        get
        {
            if (mRealtimeLight == null)
            {
                GameObject realTimeGO = GameObject.Find("r_Light");
                if (realTimeGO != null)
                {
                    mRealtimeLight = realTimeGO.GetComponent<Light>();
                }
            }
            return mRealtimeLight;
        }
    }

    private Renderer mRenderer;
    public Renderer _Renderer
    {
        get
        {
            if (mRenderer == null)
            {
                mRenderer = GetComponent<Renderer>();
            }
            return mRenderer;
        }
    }
    private bool mIsCutShader = false;
	private SettingProxy.QualityType mQualityType = SettingProxy.QualityType.eLow;
    private LightMapConfig mLightMapConfig = null;

    void Start()
    {
        if (_Renderer == null)
        {
            Debug.LogError(this.name + " renderer is null");
        }
        else
        {
            // Only logs null slots; Update and Reset skip them individually.
            for (int i = 0; i < _Renderer.sharedMaterials.Length; i++)
            {
                if (_Renderer.sharedMaterials[i] == null)
                {
                    Debug.LogError(this.name + " renderer material is null");
                }
            }
        }

		NotificationCenter.instance.AddObserver(this, ENotificationIDs.switch_scene_light_effect, SwitchSceneLightEffect);
		// Runs once at start so shaders and shadows match the current quality before the first
		// Update.
		SwitchSceneLightEffect (null);
        mLightMapConfig = this.GetComponentInParent<LightMapConfig>();
    }

    void OnDestroy()
    {
        NotificationCenter.instance.RemoveObserver( this , ENotificationIDs.switch_scene_light_effect , SwitchSceneLightEffect );
    }

	void OnEnable()
	{
		Reset();
	}

	public void SetTime( float startTime  , float endTime )
	{
		mStartTime = startTime;
		mEndTime = endTime;
	}

    void Update()
    {
        if (_Renderer == null) return;
		// The blend runs only below high quality or when lightmaps are forced; at high quality the
		// realtime shader set by Reset stays.
		if(mQualityType != SettingProxy.QualityType.eHigh || (mLightMapConfig != null && mLightMapConfig.forceLightMap) )
        {
            if (mSwitchOver == false)
            {
                // Strictly greater, so with mStartTime 0 the first frame (mTotalTime 0) does
                // nothing and blending begins on the next frame.
                if ( mTotalTime >  mStartTime)
                {
                    for (int i = 0; i < _Renderer.sharedMaterials.Length; i++)
                    {
                        if (_Renderer.sharedMaterials[i] != null)
                        {
							// The blend shader is assigned only on the first blending frame, so
							// later frames just update _BlendFactor.
							if( mIsLerpStart == false )
							{
								_Renderer.sharedMaterials[i].shader = GetShader(ShaderType.eRLBlendLM);
							}
							// Mathf.Lerp clamps its t to 0..1, e.g. start 0, end 0.5, mTotalTime
							// 0.25 gives 0.5; equal start and end times give an infinite ratio
							// that clamps to 1.
							float blendFactor = Mathf.Lerp( 0 , 1 ,( mTotalTime - mStartTime ) / ( mEndTime - mStartTime ) );
							_Renderer.sharedMaterials[i].SetFloat( "_BlendFactor" , blendFactor );
							// The clamped factor reaches 1 once mEndTime passes, so this threshold
							// is always met and the lightmap shader is set for good.
							if (blendFactor >= 0.99f )
							{
								_Renderer.sharedMaterials[i].shader = GetShader(ShaderType.eLightmap);
								mSwitchOver = true;
							}
						}
                    }
					mIsLerpStart = true ;	
                }
				// Time is added after the check, so each frame's deltaTime only takes effect on
				// the following frame.
				mTotalTime += Time.deltaTime;
            }
        }
    }

	/// <summary>
	/// Restarts the timer and flags and puts every non-null material back on the realtime shader;
	/// called on enable and on each quality notification.
	/// </summary>
	void Reset()
	{
		mTotalTime = 0.0f;
		mSwitchOver = false;
		mIsLerpStart = false;
		if ( _Renderer != null)
		{
			for (int i = 0; i < _Renderer.sharedMaterials.Length; i++)
			{
				if (_Renderer.sharedMaterials[i] != null)
				{
                    
					_Renderer.sharedMaterials[i].shader = GetShader(ShaderType.eRealtime);
				}
			}
		}
	}

	private void SwitchSceneLightEffect( INotification noti )
	{
		Reset ();
		mQualityType = Proxy<SettingProxy>.Instance._QualityType;
        if (_RealtimeLight != null)
        {
            if (mQualityType == SettingProxy.QualityType.eHigh)
            {
                _RealtimeLight.shadows = LightShadows.Hard;
            }
            else
            {
                _RealtimeLight.shadows = LightShadows.None;
            }
        }
    }

    /// <summary>
    /// Checks only the first material's shader, so that one decision sets the cutout choice for all
    /// materials; the cutout blend and lightmap names are included so the choice survives each
    /// swap.
    /// </summary>
    bool IsCutShader()
    {
        bool result = false;
        if (_Renderer != null && _Renderer.sharedMaterial!=null)
        {
            if (_Renderer.sharedMaterial.shader.name == "Custom/RealtimeLightCut"
               || _Renderer.sharedMaterial.shader.name == "Custom/RLBlendLMCut"
               || _Renderer.sharedMaterial.shader.name == "Custom/LightMapCut"
               || _Renderer.sharedMaterial.shader.name == "Custom/Legacy Shaders/Transparent/Cutout/Diffuse"
               || _Renderer.sharedMaterial.shader.name == "Legacy Shaders/Transparent/Cutout/Diffuse")
            {
                result = true;
            }
        }
        return result;
    }

	private Shader GetShader(ShaderType type)
    {
		Shader shader = null;
        string shaderName = string.Empty;
        // Recomputed on every call from the current shader, because each swap changes what the
        // first material uses.
        mIsCutShader = IsCutShader();
        if (mIsCutShader)
        {
            switch (type)
            {
                case ShaderType.eRealtime:
                    shaderName = "Custom/RealtimeLightCut";
                    break;
                case ShaderType.eRLBlendLM:
                    shaderName = "Custom/RLBlendLMCut";
                    break;
                case ShaderType.eLightmap:
                    shaderName = "Custom/LightMapCut";
                    break;
            }
        }
        else
        {
            switch (type)
            {
                case ShaderType.eRealtime:
                    shaderName = "Custom/RealtimeLight";
                    break;
                case ShaderType.eRLBlendLM:
                    shaderName = "Custom/RLBlendLM";
                    break;
                case ShaderType.eLightmap:
                    shaderName = "Custom/LightMap";
                    break;
            }
        }
        // The shader is resolved by name through ResourceManager; the chosen name depends only on
        // the type and the cutout flag.
        shader = ResourceManager.Instance.GetShader(shaderName);
        return shader;
    }
}
