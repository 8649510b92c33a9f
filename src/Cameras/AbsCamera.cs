/*
 * Base for the cameras managed by CameraControl. Create binds a Unity Camera: the one supplied, or
 * else the first enabled camera with a matching name. The id is read from the creation data. Move
 * and shake run as DOTween tweens on that camera, with durations given in milliseconds. Every step
 * is virtual, so subclasses may override it.
 */
using UnityEngine;
using DG.Tweening;



namespace Cameras
{
    abstract class AbsCamera : ICamera
    {
        protected VOCameraCreate voCameraCreate;

        protected AbsCamera()
        {
        
        }

        public Camera Camera
        {
            get;
           private set;
        }

        public CameraIDS Id
        {
            // Id reads the creation data, so it is usable only after Create.
            get { return voCameraCreate.id; }
        }

        public virtual void Create(VOCameraCreate voCameraCreate)
        {
            this.voCameraCreate = voCameraCreate;
            // An explicit camera wins over the name. With neither, Camera stays null, and the
            // move, shake and enable calls need a non-null Camera.
            if (null != voCameraCreate.camera)
            {
                Camera = voCameraCreate.camera;
            }
            else
            {
                if (voCameraCreate.name != null)
                {
                    Camera = FindCamera(voCameraCreate.name);
                }
            }
        }

       


        public virtual void destroy()
        {
            Camera = null;
        }

        public virtual void MoveCamera(VOCameraMove voCameraMove)
        {
            // A duration of 500 becomes 0.5 seconds; snapping is off.
            Camera.transform.DOMove(voCameraMove.topos, voCameraMove.duration * 0.001f, false).SetDelay(voCameraMove.delay).SetEase(voCameraMove.ease);
        }

        public virtual void Reset()
        {
            
        }

        public virtual void SetEnable(bool active)
        {
            Camera.enabled = active;
        }

        public virtual void ShakeCamera(VOCameraShake voCameraShake)
        {
            Camera.DOShakePosition(voCameraShake.duration * 0.001f, voCameraShake.strength, voCameraShake.vibrato).SetDelay(voCameraShake.delay);
        }

        

        public static Camera FindCamera(string name)
        {
            // Camera.allCameras lists only enabled cameras, so a disabled camera with the right
            // name is not found. The first name match wins, and no match returns null.
            for (int i = 0; i < Camera.allCamerasCount; i++)
            {
                if (Camera.allCameras[i].name == name)
                {
                    return Camera.allCameras[i];
                }
            }
            return null;
        }     
    }
}
