/*
 * Camera wrapper keyed by CameraIDS that exposes a Unity Camera and takes create, move, shake,
 * enable, reset and destroy requests.
 */
using UnityEngine;

namespace Cameras
{
	internal interface ICamera
	{
		CameraIDS Id { get; }

		Camera Camera { get; }

		void SetEnable(bool active);

		void destroy();

		void Reset();

		void Create(VOCameraCreate voCameraCreate);

		void MoveCamera(VOCameraMove voCameraMove);

		void ShakeCamera(VOCameraShake voCameraShake);
	}
}
