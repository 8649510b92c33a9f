/*
 * Holds graphics and audio settings and pushes each change straight to Unity and AudioManager.
 * Each volume setter forwards its value to the audio channels it governs. The quality setter
 * applies LOD, antialiasing and a resolution scale only when the level actually changes.
 * Resolution scales are taken from the screen size captured on the first SetResolution call, so
 * going down and back up returns to the starting size rather than shrinking further. Init sets the
 * defaults: full volumes, unmuted and middle quality.
 */
using UnityEngine;

public class SettingProxy : Proxy<SettingProxy>
{
    /// <summary>
    /// Set by the quality setter when the new level differs and cleared after SetQuality runs, so
    /// assigning the same level again does nothing.
    /// </summary>
    private bool mIsChange;
    private QualityType mQualityType;
    private MobileType mMobileType;
    private float mMusicVolume;
    private float mSFVolume;
    private float mStoryVolume;
    private bool mIsMute;
    /// <summary>
    /// True until the first SetResolution call, which captures the starting screen size and
    /// fullscreen mode.
    /// </summary>
    private bool mIsFirst = true;
    private Vector2 mInitResolution;
    private bool mInitFullScreen;

    /// <summary>
    /// Width and height last passed to Screen.SetResolution, readable by others after the
    /// resolution change notice.
    /// </summary>
    public static int mHeight;
    public static int mWidth;
    public SettingProxy()
    {
    }

    public QualityType _QualityType
    {
        get
        {
            return this.mQualityType;
        }
        set
        {
            if (this.mQualityType != value)
            {
                this.mIsChange = true;
            }
           
            this.mQualityType = value;
            if (this.mIsChange)
            {
                this.SetQuality(value);
                this.mIsChange = false;
            }
        }
    }

    public MobileType _MobileType
    {
        get
        {
            // The field is not assigned anywhere else here, so this getter turns eNone into eLow
            // and returns eLow.
            if (this.mMobileType == MobileType.eNone)
            {
                this.mMobileType = MobileType.eLow;
            }
            return this.mMobileType;
        }
    }

    public float _MusicVolume
    {
        get
        {
            // Stored as 0.4 times the given value and scaled back by 2.5 on read. For example,
            // setting 1 stores 0.4, sends 0.4 to both music channels, and reads back as 1.
            return (this.mMusicVolume * 2.5f);
        }
        set
        {
            this.mMusicVolume = value * 0.4f;
            AudioManager.Instance.SetAudioVolume(AudioManager.AudioType.eBGMusic, this.mMusicVolume);
            AudioManager.Instance.SetAudioVolume(AudioManager.AudioType.eOtherMusic, this.mMusicVolume);
        }
    }

    public float _SFVolume
    {
        get
        {
            return this.mSFVolume;
        }
        set
        {
            this.mSFVolume = value;
            // The one effects value drives five channels.
            AudioManager.Instance.SetAudioVolume(AudioManager.AudioType.eBtnClick, this.mSFVolume);
            AudioManager.Instance.SetAudioVolume(AudioManager.AudioType.eSceneObj, this.mSFVolume);
            AudioManager.Instance.SetAudioVolume(AudioManager.AudioType.eFight, this.mSFVolume);
            AudioManager.Instance.SetAudioVolume(AudioManager.AudioType.eUiSF, this.mSFVolume);
            AudioManager.Instance.SetAudioVolume(AudioManager.AudioType.eCommon, this.mSFVolume);
        }
    }

    public float _StoryVolume
    {
        get
        {
            return this.mStoryVolume;
        }
        set
        {
            this.mStoryVolume = value;
            AudioManager.Instance.SetAudioVolume(AudioManager.AudioType.eStorySF, this.mStoryVolume);
            AudioManager.Instance.SetAudioVolume(AudioManager.AudioType.eTalk, this.mStoryVolume);
        }
    }

    public bool _IsMute
    {
        get
        {
            return this.mIsMute;
        }
        set
        {
            this.mIsMute = value;
            AudioManager.Instance.MuteAudioAll(this.mIsMute);
        }
    }

    public override void Init()
    {
        Proxy<SettingProxy>.Instance._MusicVolume = 1f;
        Proxy<SettingProxy>.Instance._SFVolume = 1f;
        Proxy<SettingProxy>.Instance._StoryVolume = 1f;
        Proxy<SettingProxy>.Instance._IsMute = false;
        // mQualityType starts at eNone, so assigning eMiddle counts as a change and applies middle
        // quality during Init.
        Proxy<SettingProxy>.Instance._QualityType = QualityType.eMiddle;
    }

    private void SetQuality(QualityType type)
    {
        // Low sends LOD off, with no antialiasing and half resolution. Middle and high keep full
        // resolution and differ only in antialiasing, 2 versus 4 samples. Any other value skips
        // all three, but the light effect notice is still sent.
        switch (type)
        {
            case QualityType.eLow:
                GlobalFunction.SendNotification(ENotificationIDs.switch_scene_lod, false);
                SetAntialiasing(0);
                SetResolution(0.5f); 
                break;
            case QualityType.eMiddle:
                GlobalFunction.SendNotification(ENotificationIDs.switch_scene_lod, true);
                SetAntialiasing(2);    
                SetResolution(1.0f); 
                break;
            case QualityType.eHigh:
                GlobalFunction.SendNotification(ENotificationIDs.switch_scene_lod, true);
                SetAntialiasing(4);
                SetResolution(1.0f);   
                break;
        }
        GlobalFunction.SendNotification(ENotificationIDs.switch_scene_light_effect,null);
    }

    /// <summary>
    /// 开启抗锯齿
    /// </summary>
    private void SetAntialiasing(int value)
    {
        QualitySettings.antiAliasing = value;
    }

    /// <summary>
    /// 调分辨率
    /// </summary>
    private void SetResolution(float scale = 1f)
    {
        if (mIsFirst)
        {
            mIsFirst = false;
            mInitFullScreen = Screen.fullScreen;
            mInitResolution = new Vector2(Screen.width, Screen.height);
        }
        // For example, a starting size of 1920x1080 at scale 0.5 gives 960x540; the int cast drops
        // fractions.
        mWidth = (int)(mInitResolution.x * scale);
        mHeight = (int)(mInitResolution.y * scale);
        Screen.SetResolution(mWidth, mHeight, mInitFullScreen);
        GlobalFunction.SendNotification(ENotificationIDs.ui_setting_resolution_change, null);
    }

    public enum MobileType
    {
        eNone,
        eLow,
        eMiddle,
        eHigh
    }

    public enum QualityType
    {
        eNone,
        eLow,
        eMiddle,
        eHigh
    }
}
