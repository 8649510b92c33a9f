/*
 * Scales the field of view of the Camera on this GameObject once at start, to match the screen's
 * aspect ratio.
 */
using UnityEngine;

/// <summary>
/// 动态设置相机fieldOfView 匹配不同的屏幕分辨率
/// </summary>
public class YY3DSceneCamera : MonoBehaviour
{
    public Camera m_camera;

    //最好的示例参考尺寸
    public float height = 640;
    public float width = 1136;

    // Use this for initialization
    void Start()
    {
        float boardRatio = height / width;
        float screenRatio = (float)(Screen.height) / Screen.width;
        // For example, a 2048x1536 screen has a ratio of 0.75. Against the reference
        // 640/1136≈0.563, the field of view is multiplied by about 1.187.
        gameObject.GetComponent<Camera>().fieldOfView *= (1 + (screenRatio - boardRatio));
    }
}
