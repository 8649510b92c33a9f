/*
 * Letterboxes cameras so that the 1136x640 design aspect fits the current screen. AdoptCamera
 * computes a viewport rect from Screen.width and Screen.height and assigns it to the camera. It
 * then records the camera in a static list after dropping destroyed entries. Start and Update are
 * empty.
 */
using UnityEngine;
using System.Collections.Generic;


public class CameraAdopter
{
	#region stretch project to adopt or reset to default design size
	public static readonly float DEFAULT_SCEEN_WIDTH = 1136;
	public static readonly float DEFAULT_SCEEN_HEIGH = 640;

	private static List<Camera> cameraList = new List<Camera>();

	public static int DEBUG_PC = -1;
	private static DeviceOrientation cacheOrientation = DeviceOrientation.LandscapeLeft;

	public static void Start()
	{
	}

	private static Rect GetAdoptViewPortRect()
	{
		int screenWidth = Screen.width;
		int screenHeight = Screen.height;

		float scaleAcrossWidth = DEFAULT_SCEEN_WIDTH / screenWidth;
		float scaleAcrossHeight = DEFAULT_SCEEN_HEIGH / screenHeight;

		Rect viewportRect = new Rect( 0.0f, 0.0f, 1.0f, 1.0f );

		// Only screens narrower than 1136:640 get bars, at top and bottom; wider screens keep the
		// full rect. Example, 2048x1536: scaleW 0.5547 > scaleH 0.4167, so height = 0.7512 and y =
		// (1 - 0.7512) / 2 = 0.1244.
		if( scaleAcrossWidth > scaleAcrossHeight )
		{
			viewportRect.height = scaleAcrossHeight / scaleAcrossWidth;
			viewportRect.y = ( 1.0f - viewportRect.height ) * 0.5f;
		}

		return viewportRect;
	}

	public static void AdoptCamera(Camera camera)
	{
		if( camera == null )
		{
			return;
		}

		camera.rect = GetAdoptViewPortRect();

		// Destroyed cameras compare equal to null in Unity, so they are pruned before the
		// duplicate check.
		cameraList.RemoveAll( delegate( Camera item ) {
			return item == null;
		} );

		// 存Camera已存在
		int index = cameraList.FindIndex( delegate( Camera item ) {
			return item == camera;
		} );
		
		// The list holds each camera at most once, even when AdoptCamera is called repeatedly.
		if( index == -1 )
		{
			cameraList.Add( camera );
		}
	}

	public static void Update()
	{
	}	
	#endregion
}
