using UnityEngine;

/// <summary>
/// Base of the camera image effects (CBloom). A subclass makes its materials through
/// CheckShaderAndCreateMaterial after CheckSupport, then reads isSupported.
/// </summary>
public class CPostProcess : MonoBehaviour
{
    protected bool isSupported = true;

    /// <summary>
    /// Starts a new check; a missing shader found afterwards clears isSupported.
    /// </summary>
    protected bool CheckSupport(bool needDepth)
    {
        isSupported = true;
        return isSupported;
    }

    /// <summary>
    /// Returns current when it already uses shader, else a new material of shader. A missing
    /// shader gives null and marks the effect unsupported.
    /// </summary>
    protected Material CheckShaderAndCreateMaterial(Shader shader, Material current)
    {
        if (shader == null)
        {
            Debug.Log("Missing shader in " + ToString());
            isSupported = false;
            return null;
        }
        if (current != null && current.shader == shader)
        {
            return current;
        }
        return new Material(shader);
    }

    protected void ReportAutoDisable()
    {
        Debug.LogWarning("The image effect " + ToString() + " has been disabled as it's not supported on the current platform.");
        enabled = false;
    }
}
