/*
 * Keeps a registry of managed cameras keyed by CameraIDS and routes camera notifications to them.
 * Init registers for create, shake and move notifications. A create message builds the subclass
 * for its id, binds it through Create and stores it. After that, shake and move messages with that
 * id reach the camera. Messages for ids not yet created are ignored.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Cameras
{
    /**
     *
     * 每个摄像机对应一个Unity的摄像机组件
     * 切换摄像机其实是切换激活的摄像机
     * 摄像机有自己的屏幕位置与宽高
     **/

    class CameraControl : Singleton<CameraControl>
    {
        private ICamera current;
        /// <summary>
        /// One camera per id: Dictionary.Add throws an ArgumentException if a second create arrives
        /// for an id already stored.
        /// </summary>
        private Dictionary<CameraIDS, ICamera> cameraDic = new Dictionary<CameraIDS, ICamera>();

        public CameraControl()
        {

        }

        public void Init()
        {
            GeneratesCameras();
            RegsNotifications();
        }

        private void GeneratesCameras()
        {

        }

        private void RegsNotifications()
        {
            Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.camera_create, OnCameraCreate);
            Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.camera_shake, OnCameraShake);
            Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.camera_move, OnCameraMove);
        }

        private void OnCameraShake(INotification noti)
        {
            VOCameraShake voCameraShake = (VOCameraShake)noti.Body;
            ICamera camera;
            // An unknown id leaves camera null, and the message is dropped.
            cameraDic.TryGetValue(voCameraShake.id, out camera);
            if (camera != null)
            {
                camera.ShakeCamera(voCameraShake);
            }
        }

        private void OnCameraMove(INotification noti)
        {
            VOCameraMove voCameraMove = (VOCameraMove)noti.Body;
            ICamera camera;
            cameraDic.TryGetValue(voCameraMove.id, out camera);
            if (camera != null)
            {
                camera.MoveCamera(voCameraMove);
            }
        }

        private void OnCameraCreate(INotification noti)
        {
            VOCameraCreate voCameraCreate = (VOCameraCreate)noti.Body;
            ICamera camera = CreateCamera(voCameraCreate.id);
            // Create runs before the entry is stored, so the camera is already bound when it is
            // first looked up.
            camera.Create(voCameraCreate);
            cameraDic.Add(voCameraCreate.id, camera);
        }



        private ICamera CreateCamera(CameraIDS cameraId)
        {
            switch (cameraId)
            {
                case CameraIDS.Battle:
                    return new CameraBattle();
                case CameraIDS.Scene:
                    return new CameraScene();
                // An unrecognized id logs an error and falls back to a battle camera, so creation
                // still succeeds.
                default:
                    Debug.LogError(CommonMsgConfig.instance.GetString(1075) + cameraId);
                    return new CameraBattle();
            }
        }


        //切换摄像机，你也可以理解为丢掉老摄像机，切换新摄像机。
        private void SwitchToCamera(ICamera toCamera)
        {
            // current must already be set. The old camera is disabled before the new one is
            // enabled.
            current.SetEnable(false);
            toCamera.SetEnable(true);
            current = toCamera;
        }

        private void HideCamera()
        {

        }

        private void ShowCamera()
        {

        }
    }
}
