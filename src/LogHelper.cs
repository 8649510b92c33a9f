/*
 * Wraps Unity's Debug logging. Every call is dropped while GizmosHelper.IsDrawingGizmos is true.
 * Otherwise the message is stamped by ComposeLog and sent to Debug.Log, LogWarning or LogError.
 * Both NotImplemented overloads go through Log, so the gizmo flag is checked twice.
 */
using UnityEngine;

public class LogHelper
{
    private const bool SKIP_DRAW_GIZMOS = true;

    public static void Log(string p_log)
    {
        if (GizmosHelper.IsDrawingGizmos) { return; }

        string log = ComposeLog(p_log, string.Empty);
        Debug.Log(log);
    }

    public static void LogWarnning(string p_log)
    {
        if (GizmosHelper.IsDrawingGizmos) { return; }

        string _log = ComposeLog(p_log, "Warnning ==> ");
        Debug.LogWarning(_log);
    }

    public static void LogError(string p_log)
    {
        if (GizmosHelper.IsDrawingGizmos) { return; }

        string _log = ComposeLog(p_log, "Error ==> ");
        Debug.LogError(_log);
    }

    public static void NotImplemented()
    {
        if (GizmosHelper.IsDrawingGizmos) { return; }

        Log("Function NotImplemented.");
    }

    public static void NotImplemented(string p_desc)
    {
        if (GizmosHelper.IsDrawingGizmos) { return; }

        Log("Function NotImplemented ==> " + p_desc);
    }

    private static string ComposeLog(string p_log, string p_prefix = "")
    {
        // Frame count, seconds since the level loaded and the message, joined by " - "; e.g. frame
        // 120 at 2.5 s gives "120 - 2.5 - text".
        string _log = Time.frameCount + " - " + Time.timeSinceLevelLoad + " - " + p_log;
        return _log;
    }
}
