using UnityEngine;

/// <summary>
/// Sits on a scene prefab that carries baked lightmaps. forceLightMap makes SceneObjLightSwitch
/// use the lightmaps at high quality too.
/// </summary>
public class LightMapConfig : MonoBehaviour
{
    public bool forceLightMap = false;

    /// <summary>
    /// Applies the scene's lightmaps once the scene is loaded. Lightmaps are rendering data, and
    /// this build renders nothing, so there is nothing to apply.
    /// </summary>
    public void SetUp()
    {
    }
}
