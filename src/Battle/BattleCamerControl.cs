/*
 * Drives the battle camera with DOTween. It finds the active camera named "CameraBattle" and
 * remembers the starting pose of both that camera and its parent, the dummy. MainCamera and
 * MainCameraDummy look the camera up on first access, so the original pose is captured again after
 * Clear or SwitchCamera. Reset clones the main camera into a child background camera that renders
 * the background and shadow layers, and the main camera then clears depth only and draws above it.
 * Zoom-ins project the target onto a plane through the camera's starting position and move in
 * front of it. Zoom-backs tween to the stored pose.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Battle
{
	class BattleCamerControl : Singleton<BattleCamerControl>
	{
		Camera mainCamera;//主摄像机
		GameObject dummy;//能控制摄像机的角度
		GameObject tmp;

		Vector3 orgPos;//原始位置
		Quaternion orgRotation;//原始角度

		Vector3 orgPosDummy;//原始位置
		Quaternion orgRotationDummy;//原始角度

		/// <summary>
		/// Built in FindMainCamera from the camera's forward direction and position at lookup time,
		/// so it faces the camera's original view.
		/// </summary>
		Plane cameraMovePlane;//摄像机移动拉远的平面

		/// <summary>
		/// Seconds, used by the parameterless ZooBack.
		/// </summary>
		float zooDefaultTime = 0.3f;

		Camera cameraBg;

		public Camera MainCamera {
			get {
				if (null == mainCamera) {
					FindMainCamera ();
				}
				return mainCamera;
			}
		}

		public GameObject MainCameraDummy {
			get {
				if (dummy == null) {
					FindMainCamera ();
				}
				return dummy;
			}
		}

		Camera FindCamera (string name)
		{
			// The first camera in Camera.allCameras whose name matches and that is active both in
			// hierarchy and by itself wins.
			foreach (var item in Camera.allCameras) {
				//不能根据名字去搜索摄像机，因为已经找了马场景的摄像机了
				if (item.name == name && item.gameObject.activeInHierarchy && item.gameObject.activeSelf) {
					return item;
				}
			}

			return null;
		}

		/// <summary>
		/// 找到战斗的摄像机
		/// </summary>
		/// <returns></returns>
		private void FindMainCamera ()
		{
			mainCamera = FindCamera ("CameraBattle");
			// With no camera found, mainCamera stays null and the next MainCamera access searches
			// again.
			if (mainCamera == null) {
				return;
			}
			orgPos = mainCamera.transform.position;
			orgRotation = mainCamera.transform.rotation;
			// The camera's parent is taken as the dummy. The camera animation methods read the
			// Animation component from this same parent.
			dummy = mainCamera.gameObject.transform.parent.gameObject;
			orgPosDummy = dummy.transform.position;
			orgRotationDummy = dummy.transform.rotation;

			cameraMovePlane = new Plane (MainCamera.transform.forward, MainCamera.transform.position);
		}

		public void Reset ()
		{
			// Instantiate copies the main camera with its components, so the copy's audio
			// listener, flare layer and CBloom are switched off below.
			cameraBg = GameObject.Instantiate (MainCamera);
			cameraBg.GetComponent<AudioListener> ().enabled = false;
			cameraBg.GetComponent<FlareLayer> ().enabled = false;
			cameraBg.name = "CameraBg";
			cameraBg.clearFlags = CameraClearFlags.SolidColor;
			cameraBg.allowHDR = false;
			cameraBg.useOcclusionCulling = false;
            
			// Shadow和BattleBg的layer是用于BG摄像机的，所以如果是构成全局高光的话，可以把Shadow的Layer暂时移除
			BattleHelper.SetCullMask (new List<LayerType> { LayerType.BattleBg, LayerType.BattleShadow }, cameraBg);
			cameraBg.transform.position = MainCamera.transform.position;
			cameraBg.transform.rotation = MainCamera.transform.rotation;
			cameraBg.GetComponent<CBloom> ().enabled = false;
			// Parented with its world pose kept, so the background camera follows every tween
			// applied to the main camera.
			cameraBg.transform.SetParent (MainCamera.transform, true);

			// Clearing only depth at depth 1 lets the main camera draw roles and shadows over the
			// background camera's solid-colour image.
			MainCamera.clearFlags = CameraClearFlags.Depth;
			MainCamera.depth = 1;
			MainCamera.allowHDR = false;
			MainCamera.useOcclusionCulling = false;

			BattleHelper.SetCullMask (new List<LayerType> { LayerType.Default, LayerType.BattleRoles, LayerType.BattleShadow }, MainCamera);

			ResetViewPort ();
			ResetAudioCamera ();
		}

	    private void ResetViewPort()
	    {
	        CameraAdopter.AdoptCamera(MainCamera);
	        CameraAdopter.AdoptCamera(cameraBg);
	    }

		public void ForceResetDummy ()
		{
			dummy.transform.position = orgPosDummy;
			dummy.transform.rotation = orgRotationDummy;
		}

		/// <summary>
		/// Re-runs the lookup so the currently active CameraBattle replaces the cached one and its
		/// pose becomes the new original. The viewports are then adapted again and the audio
		/// listener follows the new camera.
		/// </summary>
		public void SwitchCamera ()
		{
			FindMainCamera ();
			ResetViewPort ();
			ResetAudioCamera ();
		}

		private void ResetAudioCamera ()
		{
			AudioManager.Instance.SetListenerFollow (MainCamera.gameObject);
		}

		//摄像机近距离观察
		public void ZooInImmediately (TDStruct.BattleCamera cfgCamera, Vector3 pos, BattleSideType side)
		{
			// Uses the same offset and scale as ZooIn, but with a zoom time of 1 ms (0.001 s) and
			// no delay, so the move is nearly instant. Target types other than Self and Enemy do
			// nothing.
			CameraTargetType type = (CameraTargetType)cfgCamera.Target_type;
			pos += BattleHelper.GetOffset (cfgCamera.Zooin_offset, side);

			switch (type) {
			case CameraTargetType.Self:
				ZooIn (pos, cfgCamera.Zooin_scale, 1, 0);
				break;
			case CameraTargetType.Enemy:
				ZooIn (pos, cfgCamera.Zooin_scale, 1, 0);
				break;
			}
		}

		public void ZooIn (TDStruct.BattleCamera cfgCamera, Vector3 pos, BattleSideType side)
		{
			CameraTargetType type = (CameraTargetType)cfgCamera.Target_type;
			pos += BattleHelper.GetOffset (cfgCamera.Zooin_offset, side);

			switch (type) {
			case CameraTargetType.Self:
				ZooIn (pos, cfgCamera.Zooin_scale, cfgCamera.Zooout_duration, cfgCamera.Zooin_delay);
				break;
			case CameraTargetType.Enemy:
				ZooIn (pos, cfgCamera.Zooin_scale, cfgCamera.Zooout_duration, cfgCamera.Zooin_delay);
				break;
			}
		}

		//挪动摄像机
		public void ZooIn (Vector3 pos, float scaleZoo, int zooTime, int delay)
		{ 
			// A zero or negative scale means no zoom at all.
			if (scaleZoo <= 0) {
				return;
			}
			// Example: target (2,0,5) is raised to y=1 and projected onto the camera plane. With
			// scaleZoo 4 it is then moved 2 units along the camera's forward direction.
			pos.y += 1;

			pos = cameraMovePlane.ClosestPointOnPlane (pos);
			Vector3 orgScaleDirection = MainCamera.transform.forward * scaleZoo;
			orgScaleDirection *= 0.5f;
			Vector3 zooInPos = pos + orgScaleDirection;

			MoveCamera (zooInPos, zooTime, delay);
		}

		//摄像机返回原位
		public void ZooBack (TDStruct.BattleCamera cfgCamera)
		{
			// Config durations and delays are in milliseconds and are converted by the int
			// overloads.
			MoveCamera (orgPos, cfgCamera.Zooout_duration, cfgCamera.Zooout_delay);
			RotateCamera (orgRotation, cfgCamera.Zooout_duration, cfgCamera.Zooout_delay);
		}

		public void ZooBack ()
		{
			MoveCamera (orgPos, zooDefaultTime, 0);
			RotateCamera (orgRotation, zooDefaultTime, 0);
		}

		public void ZooBackForce ()
		{
			// DOKill stops any running move or rotate tween so it cannot pull the camera away
			// after the snap.
			MainCamera.transform.DOKill ();
			MainCamera.transform.position = orgPos;
			MainCamera.transform.rotation = orgRotation;
		}

		//使用动画使得摄像机移动
		public void RotateCamera (Quaternion rotation, int duration, int delay)
		{
			// Milliseconds to seconds, e.g. 300 becomes 0.3.
			RotateCamera (rotation, duration * 0.001f, delay * 0.001f);
		}

		public void RotateCamera (Quaternion rotation, float duration, float delay)
		{
			MainCamera.transform.DORotateQuaternion (rotation, duration).SetDelay (delay);
		}

		public void MoveCamera (Vector3 pos, int duration, int delay)
		{
			MoveCamera (pos, duration * 0.001f, delay * 0.001f);
		}

		public void MoveCamera (Vector3 pos, float duration, float delay)
		{
			// DOKill removes every tween on the transform, including rotations. ZooBack therefore
			// starts its rotation after the move, so the rotation survives.
			MainCamera.transform.DOKill ();
			MainCamera.transform.DOMove (pos, duration).SetDelay (delay);
		}

		//测试代码
		private void DebugCamera ()
		{
			Singleton<BattleCoroutControl>.instance.Start (DrawLine ());
		}

		public float GetCameraAnimationTime (string animName)
		{
			// The Animation component is read from the dummy parent, not from the camera.
			var anim = MainCamera.gameObject.transform.parent.GetComponent<Animation> ();
			return BattleHelper.GetAnimationTime (anim, animName);
		}
		//播放摄像机动画
		public void CameraPlayAnim (string animName)
		{
			Animation anim = MainCamera.gameObject.transform.parent.GetComponent<Animation> ();
			anim.Play (animName, PlayMode.StopAll);
		}

		IEnumerator DrawLine ()
		{
			while (true) {
				tmp.transform.position = mainCamera.transform.position;
				Debug.DrawRay (MainCamera.transform.position, mainCamera.transform.forward * 40, Color.red);
				yield return null;
			}
		}

		public void Clear ()
		{
			// Only the camera reference is cleared, so the next MainCamera access searches again
			// and captures a new original pose.
			mainCamera = null;
		}
	}
}
