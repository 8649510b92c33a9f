/*
 * Scene camera with all behavior inherited from AbsCamera; CameraControl creates it for
 * CameraIDS.Scene.
 */
using UnityEngine;

namespace Cameras
{
    class CameraScene: AbsCamera
    {
        public CameraScene()
        {
        
        }
    }
}
