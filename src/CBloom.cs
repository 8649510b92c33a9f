/*
 * Applies a bloom post-process to the attached camera's image. Each frame it thresholds the source
 * into a quarter-resolution texture, blurs that vertically then horizontally, and blends the
 * result back over the full source. When the quality setting is not high, or the resource check
 * fails, the source is copied to the destination unchanged. Start caches shader property IDs and
 * arms the one-time resource check, so it has to run before OnRenderImage.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent (typeof(Camera))]
[AddComponentMenu ("Post Process/Bloom")]
public class CBloom : CPostProcess
{
    public Shader m_BlendForBloom;
    public Shader m_BlurAndFlares;

    private int _Threshhold_id;
    private int _Offsets_id;
    private int _Intensity_id;
    private int _ColorBuffer_id;

    private RenderTextureFormat rtFormat;
    private int rtW4, rtH4;
    private float oneOverBaseSize;
    private float widthOverHeight;

    public float bloomIntensity = 0.5f;
    public float bloomThreshhold = 0.5f;
    int bloomBlurIterations = 1;
    public float sepBlurSpread = 2.5f;
    private bool bFirstRun;

    RenderTexture quarterRezColor;
    RenderTexture secondQuarterRezColor;
    Material BlendForBloom;
    Material BlurAndFlares;
    private void Start()
    {
        rtFormat = RenderTextureFormat.Default;
        // Blur offsets are scaled against a 512 base: with sepBlurSpread 2.5 the first vertical
        // offset is 2.5/512, about 0.0049 in UV units.
        oneOverBaseSize = 1.0f / 512.0f;

        _Threshhold_id = Shader.PropertyToID("_Threshhold");
        _Offsets_id = Shader.PropertyToID("_Offsets");
        _Intensity_id = Shader.PropertyToID("_Intensity");
        _ColorBuffer_id = Shader.PropertyToID("_ColorBuffer");

        bFirstRun = true;
    }
    bool CheckResources()
    {
        // Setup and material creation happen once; later calls just return the isSupported value
        // that stands at that time.
        if (bFirstRun)
        {
            CheckSupport(false);
            BlendForBloom = CheckShaderAndCreateMaterial(m_BlendForBloom, BlendForBloom);
            BlurAndFlares = CheckShaderAndCreateMaterial(m_BlurAndFlares, BlurAndFlares);

            if (!isSupported)
            {
                ReportAutoDisable();
            }
            bFirstRun = false;
        }

        return isSupported;
    }
    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        if (Proxy<SettingProxy>.Instance._QualityType != SettingProxy.QualityType.eHigh)
        {
            Graphics.Blit(source, destination);
            return;
        }

        if (!CheckResources())
        {
            Graphics.Blit(source, destination);
            return;
        }

        // Integer division, so 1920x1080 gives 480x270.
        rtW4 = source.width / 4;
        rtH4 = source.height / 4;
        // Dividing the horizontal offset by the aspect ratio keeps the spread even on both axes:
        // at 16:9 it becomes 2.5/1.778/512.
        widthOverHeight = (1.0f * source.width) / (1.0f * source.height);

        quarterRezColor = RenderTexture.GetTemporary(rtW4, rtH4, 0, rtFormat);
        secondQuarterRezColor = RenderTexture.GetTemporary(rtW4, rtH4, 0, rtFormat);

        BlendForBloom.SetFloat(_Threshhold_id, bloomThreshhold);
        Graphics.Blit(source, quarterRezColor, BlendForBloom, 0);
        // bloomBlurIterations is private and set to 1, so this loop makes a single pass; each
        // further pass would widen the offset by a quarter of the spread.
        for (int i = 0; i < bloomBlurIterations; i++)
        {
            float ofs = (1.0f + (i * 0.25f)) * sepBlurSpread;
            BlurAndFlares.SetVector(_Offsets_id, new Vector4(0.0f, ofs * oneOverBaseSize, 0.0f, 0.0f));
            Graphics.Blit(quarterRezColor, secondQuarterRezColor, BlurAndFlares, 0);

            BlurAndFlares.SetVector(_Offsets_id, new Vector4((ofs / widthOverHeight) * oneOverBaseSize, 0.0f, 0.0f, 0.0f));
            // The two blits ping-pong between the temporaries, so the blurred result always ends
            // in quarterRezColor.
            Graphics.Blit(secondQuarterRezColor, quarterRezColor, BlurAndFlares, 0);
        }
        BlendForBloom.SetFloat(_Intensity_id, bloomIntensity);
        // Pass 1 reads the original frame through _ColorBuffer to combine it with the blurred
        // bloom.
        BlendForBloom.SetTexture(_ColorBuffer_id, source);
        Graphics.Blit(quarterRezColor, destination, BlendForBloom, 1);

        // Temporaries are taken every frame, so each must be released here to avoid exhausting the
        // pool.
        RenderTexture.ReleaseTemporary(quarterRezColor);
        RenderTexture.ReleaseTemporary(secondQuarterRezColor);
    }
}
