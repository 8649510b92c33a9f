// Part of the Bugly crash-reporter stand-in: the agent, which reports nothing and only logs the calls.
using UnityEngine;

public static class BuglyAgent
{
    public static void InitWithAppId(string appId)
    {
        Debug.Log("BuglyAgent.InitWithAppId(" + appId + "): crash reporting is not part of this build");
    }

    public static void EnableExceptionHandler()
    {
        Debug.Log("BuglyAgent.EnableExceptionHandler(): exceptions stay with the engine's log");
    }
}
