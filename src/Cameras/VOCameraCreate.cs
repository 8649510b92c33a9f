/*
 * Message bodies for CameraControl's create, move and shake notifications. Each carries the
 * CameraIDS that selects its target camera, and AbsCamera reads the duration fields as
 * milliseconds.
 */
using UnityEngine;
using DG.Tweening;

namespace Cameras
{
    class VOCameraCreate
    {
        public CameraIDS id;
        public string name;
        public Camera camera;
    }

    class VOCameraMove
    {
        public CameraIDS id;
        public Vector3 topos;
        public int duration;
        public int delay;
        public Ease ease = Ease.Linear;
    }

    class VOCameraShake
    {
        public CameraIDS id;
        public int delay;
        public int duration;
        public int vibrato = 10;
        public float strength = 1.0f;
    }
}
