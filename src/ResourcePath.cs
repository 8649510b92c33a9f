using System.IO;
using UnityEngine;

/// <summary>
/// Where the packaged resources are: the bundles, config.bytes and lua/ sit in streamingAssetsPath.
/// </summary>
public static class ResourcePath
{
    public static string GetBaseURL()
    {
        return Application.streamingAssetsPath;
    }

    /// <summary>
    /// A file:// URL; ui_story strips the 7-character scheme to get the path.
    /// </summary>
    public static string GetVideoPath(string name)
    {
        return "file://" + Path.Combine(Application.streamingAssetsPath, name);
    }
}
