/*
 * Makes a scene object react to clicks: it idles, plays a click clip when the player's traveller
 * is on the matching node, plays a back clip after a cooldown, then idles again. Start adds an
 * event handler that routes drags to the camera controller and clicks to OnClick, starts the idle
 * clip and loads an effect object from an asset bundle. PlayAnimation is the only place that sets
 * mAnimationType, and it shows the effect only while idle. Update moves from click to back by
 * timer, and from back to idle once the back clip stops.
 */
using UnityEngine;
using Game.Graph;
using Game.PVE;
using System;

public class SceneObjInteract : MonoBehaviour {

	public string mEffectName;
	public string mClickAnimationName;
	public string mIdleAnimationName;
	public string mBackAnimationName;
	public float mClickToBackCD;
	public Vector3 mEffectScale = Vector3.one;
	public Vector3 mEffectPos;
	/// <summary>
	/// Compared for exact equality with the traveller's NodeId in OnClick.
	/// </summary>
	public float mNodeID;

	private float mTotalDelta = 0;

	private Animation mAnimation;
	private GameObject mEffectObj;

	public enum AnimationType
	{
		eNone,
		eIdle,
		eClick,
		eBack
	}
	/// <summary>
	/// Stays eNone until PlayAnimation runs; with no Animation component it never changes, so
	/// clicks and Update do nothing.
	/// </summary>
	private AnimationType mAnimationType;
	void Start () {

		var handle = gameObject.AddComponent<Game.Graph.EventHandler>();
		if (GraphManager.CurGraphManager != null)
		{
			// Drag callbacks are bound only if a graph manager exists when Start runs.
			handle.SetDragCallback(GraphManager.CurGraphManager.CameraController.OnBeginDrag, GraphManager.CurGraphManager.CameraController.OnDrag, GraphManager.CurGraphManager.CameraController.OnEndDrag);
		}
		handle.SetClickedCallback(OnClick);

		mAnimation = gameObject.GetComponent<Animation>();
		if (mAnimation == null)
		{
			Debug.LogError("SceneObjInteract : Obj lose animation, please check");
		}
		else
		{
			PlayAnimation(AnimationType.eIdle);
		}

		UnityEngineHelper.LoadAssetBundleGo(mEffectName, (resName, Obj) =>
		{
			mEffectObj = Obj;
			Obj.transform.parent = transform;
			Obj.transform.localPosition = mEffectPos;
			Obj.transform.localScale = mEffectScale;
			
			// The effect's visibility follows the state at the moment the bundle arrives, matching
			// the rule in PlayAnimation.
			if (mAnimationType == AnimationType.eIdle)
			{
				Obj.SetActive(true);
			}
			else
			{
				Obj.SetActive(false);
			}
		});

	}

	private void PlayAnimation(AnimationType type)
	{
		if (mAnimation == null)
		{
			return;
		}
		mAnimationType = type;
		switch (type)
		{
			case AnimationType.eIdle:
				mAnimation.Play(mIdleAnimationName);
				if(mEffectObj != null)
				    mEffectObj.SetActive(true);
				break;
			case AnimationType.eClick:
				mAnimation.Play(mClickAnimationName);			
				if (mEffectObj != null)
				    mEffectObj.SetActive(false);
				break;
			case AnimationType.eBack:
				mAnimation.Play(mBackAnimationName);			
				if (mEffectObj != null)
				    mEffectObj.SetActive(false);
				break;
		}
	}

	private void OnClick(GameObject obj)
	{
		// Clicks during the click or back phases are ignored.
		if (PVEManager.Instance.PlayerTraveller.NodeId == mNodeID && mAnimationType == AnimationType.eIdle)
		{
			PlayAnimation(AnimationType.eClick);
			AudioManager.Instance.PlayAudio(AudioManager.AudioType.eCommon, "pvesound03", AudioManager.AudioSpaceType.e2D, AudioManager.AudioCreateType.eNew, false);
		}
	}

	void Update()
	{
		if (mAnimationType == AnimationType.eClick)
		{
			// For example, with a cooldown of 2, frame times accumulate until the total first
			// exceeds 2; the back clip then plays and the timer resets to 0.
			if (mTotalDelta > mClickToBackCD)
			{
				mTotalDelta = 0;
				PlayAnimation(AnimationType.eBack);

			}else
			{
				mTotalDelta += Time.deltaTime;
			}
		}

		if (mAnimationType == AnimationType.eBack)
		{
			if (mAnimation != null && !mAnimation.IsPlaying(mBackAnimationName))
			{
				PlayAnimation(AnimationType.eIdle);
			}
		}
	}
	
}
