/*
 * Each frame, copies the current RenderSettings ambient light and fog values into public fields so
 * they can be read from this component. Nothing is written back to RenderSettings.
 */
using UnityEngine;

public class FogTrace : MonoBehaviour
{
    public Color m_ambient_light = Color.black;
    public bool m_fog = false;
    public Color m_fog_color = Color.black;
    public FogMode m_fog_mode = FogMode.Exponential;
    public float m_fog_start;
    public float m_fog_end;
    public float m_fog_density;

    void Start()
    {
    }

    void Update()
    {
        m_ambient_light = RenderSettings.ambientLight;
        m_fog = RenderSettings.fog;
        m_fog_color = RenderSettings.fogColor;
        m_fog_mode = RenderSettings.fogMode;
        m_fog_start = RenderSettings.fogStartDistance;
        m_fog_end = RenderSettings.fogEndDistance;
        m_fog_density = RenderSettings.fogDensity;
    }
}
