// Part of the Unity engine stand-in: com.unity3d.player.UnityPlayer, the native side's entry (activity and UnitySendMessage).
namespace UnityEngine.StandIn
{
    public sealed class UnityPlayer
    {
        private static readonly object s_Activity = new Activity();

        // The Java activity; a plain object that stands in for the context passed to plugins.
        public object currentActivity { get { return s_Activity; } }

        // As the native UnityPlayer.UnitySendMessage: from any thread, on the main thread at the next frame,
        // finds the active GameObject named goName and sends it the method with the string argument.
        public static void UnitySendMessage(string goName, string method, string arg)
        {
            Player.Post(() =>
            {
                GameObject go = GameObject.Find(goName);
                if (go == null)
                {
                    Debug.LogWarning("UnitySendMessage: no GameObject named " + goName);
                    return;
                }
                go.SendMessage(method, arg ?? "");
            });
        }

        public sealed class Activity
        {
        }
    }
}
