using AssetBundles;
using UnityEngine.UI;

/// <summary>
/// A RawImage that remembers the name of the texture asked for it and owns the texture loaded for
/// it: GlobalFunction.ChangeRawImage hands each loaded texture over, and the previous one is
/// released then, or when the image is destroyed.
/// </summary>
public class YYRawImage : RawImage
{
    private string m_textname;
    private string m_loaded_name;

    /// <summary>
    /// Name of the texture last asked for, set before its load finishes.
    /// </summary>
    public string Textname
    {
        get { return m_textname; }
        set { m_textname = value; }
    }

    /// <summary>
    /// Called when a load asked by GlobalFunction.ChangeRawImage ends: res is the loaded texture,
    /// or null when the load failed.
    /// </summary>
    public void ChangeTextureFinish(LoadedWWW res)
    {
        ReleaseLoaded();
        if (res != null)
        {
            m_loaded_name = res.m_name;
        }
    }

    void OnDestroy()
    {
        ReleaseLoaded();
    }

    private void ReleaseLoaded()
    {
        if (m_loaded_name != null)
        {
            AssetManager.UnloadNormalRes(m_loaded_name);
            m_loaded_name = null;
        }
    }
}
