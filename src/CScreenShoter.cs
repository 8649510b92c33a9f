/*
 * Renders cameras into newly allocated ARGB32 render textures with a 16-bit depth buffer and
 * returns them to the caller. Each camera is pointed at the texture, rendered once, and then set
 * back to a null target so it draws to the screen again.
 */
using UnityEngine;


/*********************************************************
* 
* Description:  
* 			Save screenshot in memory only.
* 
*********************************************************/

public class CScreenShoter
{
    public static RenderTexture ScreenShot(Camera camera)
    {
        // save screenshot
        RenderTexture rtTemp = new RenderTexture(Screen.width, Screen.height, 16, RenderTextureFormat.ARGB32);

        camera.targetTexture = rtTemp;
        camera.Render();
        camera.targetTexture = null;

        return rtTemp;
    }
    public static RenderTexture ScreenShot(int width, int height,params Camera[] camera)
    {
        // Width and height of zero or less fall back to the screen size. Cameras render into one
        // texture in array order, so later ones draw over earlier ones.
        RenderTexture rtTemp = new RenderTexture(width > 0 ? width : Screen.width, height > 0 ? height : Screen.height, 16, RenderTextureFormat.ARGB32);
        for (int i = 0; i < camera.Length; i++)
        {
            camera[i].targetTexture = rtTemp;
            camera[i].Render();
            camera[i].targetTexture = null;
        }
       
        return rtTemp;
    }

    public static RenderTexture ScreenShot2(Camera camera)
    {
        // The viewport is forced to full size so the image fills the fixed 1136x640 texture, and
        // it is restored afterwards.
        Rect tempRect = camera.rect;
        camera.rect = new Rect(0, 0, 1, 1);
        // save screenshot
        RenderTexture rtTemp = new RenderTexture(1136, 640, 16, RenderTextureFormat.ARGB32);

        camera.targetTexture = rtTemp;
        camera.Render();
        camera.targetTexture = null;

        camera.rect = tempRect;
        return rtTemp;
    }
}
