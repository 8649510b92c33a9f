/*
 * Renders the camera into an offscreen RenderTexture sized from the screen, and SetResolution can
 * scale that size. OnPreCull points the camera at rtx, and OnRenderObject clears the target again.
 * OnRenderImage blits the source to the destination, going through the shader's material only when
 * the camera clears to a solid color. Because curRes is static, the last instance to run Start or
 * SetResolution sets it for all.
 */
using UnityEngine;

public class resolution : MonoBehaviour {

    RenderTexture rtx;
    Camera c;
    public Shader ScreenUpDownShader;
    private Material ScreenUpDownMaterial;

    public static float[] curRes = new float[2];
    private int[] res = new int[2];
    void Start () {
        ScreenUpDownShader = ResourceManager.Instance.GetShader("yinwei/res_shader");
        if (ScreenUpDownShader != null)
        {
            ScreenUpDownMaterial = new Material(ScreenUpDownShader);
            res[0] = Screen.width;
            res[1] = Screen.height;

            curRes[0] = res[0];
            curRes[1] = res[1];

            c = this.gameObject.GetComponent<Camera>();
            if (c != null)
            {
                // The texture is created with a 24-bit depth buffer.
                rtx = new RenderTexture((int)curRes[0], (int)curRes[1], 24);
              
                c.ResetAspect();
            }
        }
    }

    void OnPreCull()
    {
        // c is set only when Start found both the shader and a Camera; otherwise the target is
        // never redirected.
        if(c!=null)  
        c.targetTexture = rtx;
    }   

    void OnRenderObject()
    {
        if (c != null)
            c.targetTexture = null;
    }
    void OnRenderImage(RenderTexture src, RenderTexture desc)
    {
        if (src != null)
        {
            if (c != null)
            {
                if (c.clearFlags == CameraClearFlags.SolidColor && ScreenUpDownMaterial != null)
                {
                    Graphics.Blit(src, desc, ScreenUpDownMaterial, 0);
                }
                else
                    Graphics.Blit(src, desc);
            }
            else
            {
                Graphics.Blit(src, desc);
            }
        }      
    }

    public void SetResolution(float s)
    {
        if (c != null)
        {
            // res keeps the size captured in Start, so scales do not compound; for example,
            // 1920x1080 with s of 0.5 gives 960x540, and the int casts drop fractions.
            curRes[0] = res[0] * s;
            curRes[1] = res[1] * s;
            if (rtx != null)
            {
                // The old texture is released and destroyed before its replacement is made.
                rtx.Release();
                Destroy(rtx);
            }
            rtx = new RenderTexture((int)curRes[0], (int)curRes[1], 24);           
        }
    }
}
