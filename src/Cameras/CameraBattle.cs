/*
 * Battle camera with all behavior inherited from AbsCamera; CameraControl creates it for
 * CameraIDS.Battle and for unrecognized ids.
 */
using UnityEngine;

namespace Cameras
{
    class CameraBattle:AbsCamera
    {
        public CameraBattle()
        {
        
        }
    }
}
