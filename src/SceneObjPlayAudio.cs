/*
 * Lets a scene object play and mute its configured sound in response to global notifications.
 * Start subscribes to the play and mute notifications only when the audio type is eSceneObj.
 * OnDestroy unsubscribes under the same check, so the two calls stay paired. Play creates a new 3D
 * sound on this GameObject with the configured delay and maximum range.
 */
using System;
using UnityEngine;

public class SceneObjPlayAudio : MonoBehaviour
{
	public AudioManager.AudioType mAudioType;

	public string mAudioName;

	public float mDelayTime;

	public float mMaxRange;

	public void Start()
	{
		if (this.mAudioType == AudioManager.AudioType.eSceneObj)
		{
			Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.play_scene_obj_audio, new Action<INotification>(this.PlaySceneObjAudio), null);
			Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.mute_scene_obj_auido, new Action<INotification>(this.MuteSceneObjAudio), null);
		}
	}

	public void PlaySceneObjAudio(INotification noti)
	{
		AudioManager.Instance.PlayAudio(AudioManager.AudioType.eSceneObj, this.mAudioName, AudioManager.AudioSpaceType.e3D, AudioManager.AudioCreateType.eNew, true, this.mDelayTime, base.gameObject, this.mMaxRange);
	}

	public void MuteSceneObjAudio(INotification noti)
	{
		// The notification body must be a boxed bool, or this cast throws.
		bool isMute = (bool)noti.Body;
		// Only the audio type is passed, so muting acts on that whole type rather than on this
		// object alone.
		AudioManager.Instance.MuteAudio(AudioManager.AudioType.eSceneObj, isMute);
	}

	public void OnDestroy()
	{
		if (this.mAudioType == AudioManager.AudioType.eSceneObj)
		{
			Singleton<NotificationCenter>.instance.RemoveObserver(this, ENotificationIDs.play_scene_obj_audio, new Action<INotification>(this.PlaySceneObjAudio));
			Singleton<NotificationCenter>.instance.RemoveObserver(this, ENotificationIDs.mute_scene_obj_auido, new Action<INotification>(this.MuteSceneObjAudio));
		}
	}
}
